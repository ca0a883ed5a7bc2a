using System;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.Data.MarketingCampaign;
using System.Runtime.Serialization;
using ProtoBuf;


namespace jalneLio.Service.Contracts.Data.Settings
{
	/// <summary>
	/// Настройки организации<br/>
	/// Не изменяемый объект для перерасчета счетчиков - склеивает требуемые поля из разных источников
	/// </summary>
	[DataContract, ProtoContract]
	public class OrganizationSettings
	{
		/// <summary>
		/// Пустой конструктор для десериализатора
		/// </summary>
		private OrganizationSettings() {}

		/// <summary>
		/// Инициализирует экземпляр <see cref="OrganizationSettings"/> класса.
		/// В конструкторе требуется задать обязательные для объекта поля. В случае отказа от обязательности поля - следует подкорректировать сигнатуру конструктора
		/// </summary>
		public OrganizationSettings(string password, GuestsCheckinMode guestsCheckinMode, PosSyncMode posSyncMode, Boolean encryptionEnabled, TimeSpan? offlineThreshold, Boolean guestsRmsExchangeEnabled, PersonalDataConsentStatus defaultConsentStatus,
			Boolean requireGuestVerification, Boolean requireCreateGuestVerification, Boolean denyAuthorizationOnVerificationFail, Boolean posAutoUpdateEnabled, Boolean comboAutoPickEnabled,
			Guid? defaultPushEndpointId, SmtpConfig smtpConfig, RecalculateCountersSettings recalculateCountersSettings, Boolean requestNewGuestsDataFromMainOnRegistration)
		{
			// Every required field is assigned here; a new required member has to be added to this
			// signature, since the setters of most members are private.
			Password = password;
			GuestsCheckinMode = guestsCheckinMode;
			PosSyncMode = posSyncMode;
			// The constructor's parameter order differs from the ProtoMember numbers; the wire
			// layout follows the numbers only, so reordering these assignments or parameters
			// changes nothing on the wire.
			EncryptionEnabled = encryptionEnabled;
			GuestsRmsExchangeEnabled = guestsRmsExchangeEnabled;
			DefaultConsentStatus = defaultConsentStatus;
			RequireGuestVerification = requireGuestVerification;
			RequireCreateGuestVerification = requireCreateGuestVerification;
			DenyAuthorizationOnVerificationFail = denyAuthorizationOnVerificationFail;
			PosAutoUpdateEnabled = posAutoUpdateEnabled;
			// SmtpConfig and RecalculateCountersSettings are stored by reference, so the caller
			// must not change the passed instances afterwards if this object is to stay unchanged.
			SmtpConfig = smtpConfig;
			DefaultPushEndpointId = defaultPushEndpointId;
			RecalculateCountersSettings = recalculateCountersSettings;
			RequestNewGuestsDataFromMainOnRegistration = requestNewGuestsDataFromMainOnRegistration;
			// Null is accepted and travels on the wire as an absent value even though the member
			// is marked required.
			OfflineThreshold = offlineThreshold;
			ComboAutoPickEnabled = comboAutoPickEnabled;
		}

		/// <summary>
		/// Пароль
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(1)]
		public string Password { get; private set; }

		/// <summary>
		/// Режим авторизации
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public GuestsCheckinMode GuestsCheckinMode { get; private set; }

		/// <summary>
		/// Режим синхронизации с кассовой системой braratro
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public PosSyncMode PosSyncMode { get; private set; }

		/// <summary>
		/// Включена ли обработка запросов к API в зашифрованном виде
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
		public Boolean EncryptionEnabled { get; private set; }

		/// <summary>
		/// Способ определения реакции программ braratro на про просьбу гостя об обрабатывания его персональных данных
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
		public PersonalDataConsentStatus DefaultConsentStatus { get; private set; }

		/// <summary>
		/// Включен ли онлайн обмен данными гостей с braratro Office
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
		public Boolean GuestsRmsExchangeEnabled { get; private set; }

		/// <summary>
		/// Верифицировать гостя при авторизации
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(7, IsRequired = true)]
		public bool RequireGuestVerification { get; set; }

		/// <summary>
		/// Верифицировать при добавлении и изменении гостя
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(8, IsRequired = true)]
		public bool RequireCreateGuestVerification { get; set; }

		/// <summary>
		/// Запрещать авторизацию при неуспешной верификации
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(9, IsRequired = true)]
		public bool DenyAuthorizationOnVerificationFail { get; set; }

		/// <summary>
		/// Разрешить срабатывать авторегистрации гостя (при каждой авторизации)
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(10, IsRequired = true)]
		public bool PosAutoUpdateEnabled { get; private set; }

		/// <summary>
		/// Идентификатор Endpoint для отправки пушей <br/>
		/// Если не задан, то для каждой кассы пуш шлется на зарегистрированные endpoints.<br/>
		/// Если задан, то отправка идет только на заданные endpoint
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(11, IsRequired = true)]
		public Guid? DefaultPushEndpointId { get; set; }

		/// <summary>
		/// Настройки Smtp сервера для отправки писем
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(12, IsRequired = true)]
		public SmtpConfig SmtpConfig { get; private set; }

		/// <summary>
		/// Настройки периодического пересчета накопительных и обезличенных счетчиков
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(13, IsRequired = true)]
		public RecalculateCountersSettings RecalculateCountersSettings { get; private set; }

		/// <summary>
		/// Предельное время отклика braratro Office которое позволяет признать braratro Office -> online
		/// Можно задать 'null' чтобы использовать значения по умолчанию<br/>
		/// Проверка online/offline статуса прекращена - поэтому настройка игнорируется
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(14, IsRequired = true)]
		public TimeSpan? OfflineThreshold { get; private set; }

		/// <summary>
		/// Проверка окончания комбо. Автоматически добавляем блюдо в конец комбо при невыбранном последнем блюде
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(15, IsRequired = true)]
		public bool ComboAutoPickEnabled { get; private set; }

		/// <summary>
		/// Запрашивать новые данные гостя из главного офиса (задачи "Запросить данные гостя из главной организации") при регистрации гостя
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(16, IsRequired = true)]
		public bool RequestNewGuestsDataFromMainOnRegistration { get; private set; }
	}
}

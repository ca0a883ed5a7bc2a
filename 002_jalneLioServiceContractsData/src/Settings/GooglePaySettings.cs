namespace jalneLio.Service.Contracts.Data.Settings
{
	using System;
	using System.Runtime.Serialization;

	using ProtoBuf;

	/// <summary>
	/// Every member is optional, and tags 1 to 14 fix the protobuf layout.
	/// </summary>
	[DataContract, ProtoContract]
	public class GooglePaySettings
	{
		/// <summary>
		/// Used by the deserializers.
		/// </summary>
		public GooglePaySettings()
		{
		}

		/// <summary>
		/// All other members keep their defaults: nullable ids are null, flags are false and
		/// strings are null.
		/// </summary>
		public GooglePaySettings(Guid organizationId)
		{
			OrganizationId = organizationId;
		}

		/// <summary>
		/// Chains to the id-only constructor, then assigns all fourteen members from its arguments.
		/// </summary>
		public GooglePaySettings(
			Guid organizationId,
			Guid? corporateNutritionId,
			bool isEnabled,
			bool usePushInsteadSms,
			Guid? pushEndpointId,
			string programLogo,
			string organizationName,
			string programName,
			string heroImage,
			string hexBackgroundColor,
			string description,
			string phone,
			string link1,
			string link2
		)
		: this(organizationId)
		{
			OrganizationId = organizationId;
			CorporateNutritionId = corporateNutritionId;
			IsEnabled = isEnabled;
			UsePushInsteadSms = usePushInsteadSms;
			PushEndpointId = pushEndpointId;
			ProgramLogo = programLogo;
			OrganizationName = organizationName;
			ProgramName = programName;
			HeroImage = heroImage;
			HexBackgroundColor = hexBackgroundColor;
			Description = description;
			Phone = phone;
			Link1 = link1;
			Link2 = link2;
		}

		/// <summary>
		/// Id контрагента Кошелет
		/// </summary>
		[DataMember, ProtoMember(1)]
		public Guid OrganizationId {get; set;}

		/// <summary>
		/// Id корпорации питания Кошелька
		/// </summary>
		[DataMember, ProtoMember(2)]
		public Guid? CorporateNutritionId {get; set;}

		/// <summary>
		/// Определяет, прикреплен ли Кошелек
		/// </summary>
		[DataMember, ProtoMember(3)]
		public bool IsEnabled {get; set;}

		/// <summary>
		/// Определяет, следует ли отсылать сообщения через Push вместо SMS
		/// </summary>
		[DataMember, ProtoMember(4)]
		public bool UsePushInsteadSms {get; set;}

		/// <summary>
		/// Id эндпоинта Push-уведомлений
		/// </summary>
		[DataMember, ProtoMember(5)]
		public Guid? PushEndpointId {get; set;}

		/// <summary>
		/// Логотип программы лояльности, передается в Google-кошелек
		/// В формате https://storage.googleapis.com/wallet-loyalty-assets/logo-demo.svg
		/// </summary>
		[DataMember, ProtoMember(6)]
		public string ProgramLogo {get; set;}

		/// <summary>
		/// Короткое название компании
		/// </summary>
		[DataMember, ProtoMember(7)]
		public string OrganizationName { get; set; }

		/// <summary>
		/// Название клиентской программы
		/// </summary>
		[DataMember, ProtoMember(8)]
		public string ProgramName { get; set; }

		/// <summary>
		/// Баннер карты лояльности, должен быть в формате wide ~ 3:1
		/// </summary>
		[DataMember, ProtoMember(9)]
		public string HeroImage { get; set; }

		/// <summary>
		/// Постоянный цвет фона карты.
		/// </summary>
		[DataMember, ProtoMember(10)]
		public string HexBackgroundColor { get; set; }

		/// <summary>
		/// Краткое описание программы лояльности
		/// </summary>
		[DataMember, ProtoMember(11)]
		public string Description { get; set; }

		/// <summary>
		/// Телефон поддержки (./:None+* and digits)
		/// </summary>
		[DataMember, ProtoMember(12)]
		public string Phone { get; set; }

		/// <summary>
		/// Описание HyperLink-а для LoyaltyWebsite
		/// </summary>
		[DataMember, ProtoMember(13)]
		public string Link1 { get; set; }

		/// <summary>
		/// Описание HyperLink-а из подписки.
		/// </summary>
		[DataMember, ProtoMember(14)]
		public string Link2 { get; set; }
	}
}

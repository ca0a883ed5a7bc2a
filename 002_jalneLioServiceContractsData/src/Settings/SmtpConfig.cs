using jalneLio.Common.Enums;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Settings
{
	/// <summary>
	/// Настройки Smtp сервера для отправки писем
	/// </summary>
	[DataContract, ProtoContract]
	public class SmtpConfig
	{
		/// <summary>
		/// Пустой конструктор для десериализатора
		/// </summary>
		public SmtpConfig()
		{
			// The parameterless constructor sets port 465 before deserialization; a message that
			// carries no port keeps 465 instead of zero.
			SmtpPort = 465;
		}

		/// <summary>
		/// Создает экземпляр <see cref="SmtpConfig"/>
		/// </summary>
		/// <param name="isUsedBraratroSmtp">Используется ли дефолтный braratro smtp</param>
		/// <param name="isEnabled">Включена ли отправка писем</param>
		/// <param name="auth">Аутентификация</param>
		/// <param name="smtpHost">Хост</param>
		/// <param name="smtpPort">Порт</param>
		/// /// <param name="smtpUser">Логин</param>
		/// <param name="smtpPassword">Пароль</param>
		/// <param name="from">Email, с которого происходит отправка</param>
		/// <param name="senderName">Имя отправителя</param>
		/// <param name="useSsl">SSl</param>
		public SmtpConfig(bool isUsedBraratroSmtp, bool isEnabled, bool auth, string smtpHost, int smtpPort, string smtpUser, string smtpPassword,
			string from, string senderName, bool useSsl, SmtpSecureSocketOptions? secureSocketOption)
		{
			IsUsedBraratroSmtp = isUsedBraratroSmtp;
			IsEnabled = isEnabled;
			Auth = auth;
			SmtpHost = smtpHost;
			SmtpPort = smtpPort;
			SmtpUser = smtpUser;
			SmtpPassword = smtpPassword;
			From = from;
			// A blank sender name falls back to the From address, e.g. senderName " " with from
			// "a@b" gives SenderName "a@b"; setting the property directly skips this fallback.
			SenderName = string.IsNullOrWhiteSpace(senderName) ? from : senderName;
			UseSsl = useSsl;
			SecureSocketOption = secureSocketOption;
		}

		/// <summary>
		/// Используется ли дефолтный braratro smtp
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(1)]
		public bool IsUsedBraratroSmtp { get; set; }

		/// <summary>
		/// Smtp хост
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(2)]
		public string SmtpHost { get; set; }

		/// <summary>
		/// Smtp пароль
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(3)]
		public string SmtpPassword { get; set; }

		/// <summary>
		/// Smtp порт
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(4)]
		public int SmtpPort { get; set; }

		/// <summary>
		/// Smtp логин
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(5)]
		public string SmtpUser { get; set; }

		/// <summary>
		/// Email, с которого производится отправка
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(6)]
		public string From { get; set; }

		/// <summary>
		/// Имя отправителя
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(7)]
		public string SenderName { get; set; }

		/// <summary>
		/// Использует ли smtp сервер преопределенные настрйоки SSl соединения
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(8)]
		public bool UseSsl { get; set; }

		/// <summary>
		/// Включена ли отправка писем
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(9)]
		public bool IsEnabled { get; set; }

		/// <summary>
		/// Аутентификация
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(10)]
		public bool Auth { get; set; }

		/// <summary>
		/// Параметр безопасного сокета.
		/// Если suOps == null то безопасный смоект отключен (SecureSocketOptions.None)
		/// </summary>
		[DataMember(IsRequired = false), ProtoMember(11)]
		public SmtpSecureSocketOptions? SecureSocketOption { get; set; }

		/// <summary>
		/// SmtpPassword is left out of this text so the result can be written to logs.
		/// </summary>
		public override string ToString()
		{
			return $"Host: {SmtpHost}; Port: {SmtpPort}; Auth: {Auth}; User: {SmtpUser}; IsEnabled: {IsEnabled}; UseSsl: {UseSsl}; From: {From}; SenderName: {SenderName}; SecureSocketOption: {SecureSocketOption}";
		}
	}
}

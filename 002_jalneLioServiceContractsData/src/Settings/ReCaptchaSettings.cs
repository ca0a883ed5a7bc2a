using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Settings
{
	/// <summary>
	/// Настройки доступа к серверу проверки reCaptcha
	/// </summary>
	[DataContract, ProtoContract]
	public class ReCaptchaSettings
	{
		/// <summary>
		/// Пустой конструктор для десериализатора
		/// </summary>
		private ReCaptchaSettings() {}

		/// <summary>
		/// Инициализировать свойства объекта настройками
		/// </summary>
		/// <param name="isEnabled">ВКЛ/ВЫКЛ проверку</param>
		/// <param name="publicKey">Открытый ключ для доступа к серверу в Front-части формы</param>
		/// <param name="privateKey">Закрытый ключ для обращения к серверу для проверки</param>
		public ReCaptchaSettings(bool isEnabled, string publicKey, string privateKey)
		{
			// PrivateKey travels in both serializers together with PublicKey, so every receiver of
			// this contract gets the private key.
			IsEnabled = isEnabled;
			PublicKey = publicKey;
			// Null or empty keys are not rejected here; callers decide what a disabled or keyless
			// setting means.
			PrivateKey = privateKey;
		}


		/// <summary>
		/// Флаг в включения проверки
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
		public bool IsEnabled { get; private set; }

		/// <summary>
		/// Открытый ключ
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
		public string PublicKey { get; private set; }

		/// <summary>
		/// Закрытый ключ
		/// </summary>
		[DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
		public string PrivateKey { get; private set; }
	}
}

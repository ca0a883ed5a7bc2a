using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.BizSettings
{
	/// <summary>
	/// Параметры шифрвания 
	/// </summary>
	[DataContract]
	public class EncryptionParameters
	{
		/// <inheritdoc />
		public EncryptionParameters(int id, string salt, string password)
		{
			// Values are stored as given, with no null or format checks on the salt or password.
			Id = id;
			Salt = salt;
			Password = password;
		}

		/// <summary>
		/// Идентификатор параметров
		/// </summary>
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		/// Соль
		/// </summary>
		[DataMember]
		public string Salt { get; set; }

		/// <summary>
		/// Пароль
		/// </summary>
		[DataMember]
		public string Password { get; set; }
	}
}

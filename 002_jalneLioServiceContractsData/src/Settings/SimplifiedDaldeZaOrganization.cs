using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.Settings
{
	/// <summary>
	/// Упрощенное представление организации daldeZa, используемое при синхронизации через daldeZaWatcher
	/// </summary>
	[DataContract(Name = "SimplifiedDaldeZaOrganization", Namespace = "Brarovo.Card.Presentation.DTO")]
	public class SimplifiedDaldeZaOrganization
	{
		/// <summary>
		/// Идентификатор организации daldeZa
		/// </summary>
		[DataMember]
		public Guid DaldeZaOrganizationId { get; set; }

		/// <summary>
		/// Наименование организации
		/// </summary>
		[DataMember]
		public string OrganizationName { get; set; }

		/// <summary>
		/// Идентификатор юридического лица
		/// </summary>
		[DataMember]
		public Guid? LegalPersonId { get; set; }

		/// <summary>
		/// Наименование юридического лица
		/// </summary>
		[DataMember]
		public string LegalPersonName { get; set; }

		/// <summary>
		/// Адрес лого в формате Base64
		/// </summary>
		[DataMember]
		public string LogoImageUrl { get; set; }
	}
}

using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket
{
	/// <summary>
	/// Составной продукт организации
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class ProductListItem
	{
		/// <summary>
		/// Идентификатор организации
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid OrganizationId { get; set; }
		
		/// <summary>
		/// Идентификатор продукта
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public Guid ProductId { get; set; }
		
		/// <summary>
		/// Наименование продукта
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string Name { get; set; }

		/// <summary>
		/// Логотип продукта
		/// </summary>
		/// <remarks>Картинка из приложения с наименьшим идентификатором</remarks>
		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string LogoUrl { get; set; }
		
		/// <summary>
		/// Доступен ли продукт в организации
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public bool IsEnabled { get; set; }
		
		/// <summary>
		/// Доступное количество лицензий (всего лицензий - занятых)
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public int AvailableLisencesCount { get; set; }
		
		/// <summary>
		/// Лицензирование продукта для организации
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public ProductLicenseType ProductLicenseType { get; set; }

		/// <summary>
		/// Источник выдачи доступного лицензионного продукта (только для <see cref="ProductLicenseType.PerView"/>)
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(8)]
		public AccessRightChangeSource? AccessRightChangeSource { get; set; }
	}
}

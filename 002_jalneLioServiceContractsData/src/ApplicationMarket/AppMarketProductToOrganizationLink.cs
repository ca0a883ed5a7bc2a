using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket
{
	/// <summary>
	/// Продукт в лицензионной резервации компании
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class AppMarketProductToOrganizationLink
	{
		/// <summary>
		/// Для сериализации
		/// </summary>
		private AppMarketProductToOrganizationLink()
		{
		}

		/// <inheritdoc />
		public AppMarketProductToOrganizationLink(Guid organizationId, string organizationName, AppMarketProduct product, decimal availableLicenseCount, string userIdForExternalApplications)
		{
			// The product reference is stored as passed, not copied, so later changes to that
			// object are visible through this link.
			this.OrganizationId = organizationId;
			this.OrganizationName = organizationName;
			this.Product = product;
			this.AvailableLicenseCount = availableLicenseCount;
			this.UserIdForExternalApplications = userIdForExternalApplications;
		}

		/// <summary>
		/// Идентификатор организации
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid OrganizationId { get; set; }

		/// <summary>
		/// Наименование организации
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string OrganizationName { get; set; }

		/// <summary>
		/// Продукт
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public AppMarketProduct Product { get; set; }

		/// <summary>
		/// Доступное количество лицензий (всего лицензий - занято)
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public decimal AvailableLicenseCount { get; set; }

		/// <summary>
		/// Идентификатор пользователя для продуктов, обслуживаемых внешними системами компании разработчика
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public string UserIdForExternalApplications { get; set; }
	}
}

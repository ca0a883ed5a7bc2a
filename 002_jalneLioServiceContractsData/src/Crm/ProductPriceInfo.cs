/*
 * Describes a CRM product price entry with its pricebook, order count limits, license type and
 * extra license modules, all set once through the constructor.
 */
using System.Collections.Generic;

namespace jalneLio.Service.Contracts.Data.Crm
{
	public class ProductPriceInfo
	{
		public ProductPriceInfo(decimal id, decimal pricebookId, string name, decimal price, decimal minOrderCount, decimal? maxOrderCount, bool isDeleted, string licenseType, IDictionary<string, decimal> licenseModules)
		{
			// Keeps the caller's dictionary reference, so later changes to that dictionary show
			// through LicenseModules.
			LicenseModules = licenseModules;
			Id = id;
			PricebookId = pricebookId;
			Name = name;
			Price = price;
			MinOrderCount = minOrderCount;
			MaxOrderCount = maxOrderCount;
			IsDeleted = isDeleted;
			LicenseType = licenseType;
		}

		public decimal Id { get; private set; }

		public decimal PricebookId { get; private set; }

		public string Name { get; private set; }

		public decimal Price { get; private set; }

		/// <summary> Минимальное кол-во</summary>
		public decimal MinOrderCount { get; private set; }

		/// <summary>MaxOrderCount</summary>
		public decimal? MaxOrderCount { get; private set; }

		/// <summary>
		/// Тип лицензии
		/// </summary>
		public string LicenseType { get; private set; }

		public bool IsDeleted { get; private set; }

		/// <summary>
		/// Доп модули входящие в тариф.<br/>
		/// CRM Id -> Count
		/// </summary>
		public IDictionary<string, decimal> LicenseModules { get; private set; }

		public override string ToString()
		{
			// Prints only the identifiers and name, for example Id = 7, PricebookId = 2, Name =
			// Basic, and leaves price and limits out.
			return $"{nameof(Id)} = {Id}, {nameof(PricebookId)} = {PricebookId}, {nameof(Name)} = {Name}";
		}
	}
}

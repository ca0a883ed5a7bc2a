/*
 * Groups the three records behind one market entry: the market product, its application and its
 * CRM product.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket.Ui
{
	[DataContract]
	[ProtoContract]
	public class AppMarketEntities
	{
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public AppMarketProduct AppMarketProduct { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public Application Application { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public CrmProduct CrmProduct { get; set; }

		/// <summary>
		/// Public empty constructor for serializers; it skips the null checks, so members may be
		/// null.
		/// </summary>
		public AppMarketEntities() { }

		/// <summary>
		/// Each argument is checked before any is assigned, so a null throws ArgumentNullException
		/// naming the first null parameter and leaves every member unset.
		/// </summary>
		public AppMarketEntities(AppMarketProduct appMarketProduct, Application application, CrmProduct crmProduct )
		{
			if(appMarketProduct == null)
				throw new ArgumentNullException("appMarketProduct");
			if(application == null)
				throw new ArgumentNullException("application");
			if(crmProduct == null)
				throw new ArgumentNullException("crmProduct");

			this.AppMarketProduct = appMarketProduct;
			this.Application = application;
			this.CrmProduct = crmProduct;
		}
	}
}

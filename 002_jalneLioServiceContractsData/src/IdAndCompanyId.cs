/*
 * Pairs a guid id with a short company id in the data contract idAndCompanyId, with both members
 * required.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract(Name = "idAndCompanyId")]
	public class IdAndCompanyId
	{
		/// <summary>
		/// Protected, so only derived types can start from an empty instance.
		/// </summary>
		protected IdAndCompanyId()
		{
		}

		public IdAndCompanyId(Guid id, short companyId)
		{
			Id = id;
			CompanyId = companyId;
		}

		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "companyId", IsRequired = true)]
		public short CompanyId { get; set; }
	}
}

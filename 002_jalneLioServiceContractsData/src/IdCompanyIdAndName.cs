/*
 * Extends UserGroup.IdNameEntity with a short company id; the public constructor hands id and name
 * to the base and sets CompanyId itself.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
	public class IdCompanyIdAndName : UserGroup.IdNameEntity
	{
		protected IdCompanyIdAndName()
		{
		}

		public IdCompanyIdAndName(Guid id, short companyId, string name)
			: base(id, name)
		{
			CompanyId = companyId;
		}

		[DataMember]
		public short CompanyId { get; set; }
	}
}

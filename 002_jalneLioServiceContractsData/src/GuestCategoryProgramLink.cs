/*
 * Pairs a program id with a guest category id; both are required data-contract members, with no
 * protobuf tags.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data
{
	[DataContract]
	public class GuestCategoryProgramLink
	{
		[DataMember(IsRequired = true, Name = "programId")]
		public Guid ProgramId { get; set; }

		[DataMember(IsRequired = true, Name = "guestCategoryId")]
		public Guid GuestCategoryId { get; set; }
	}
}

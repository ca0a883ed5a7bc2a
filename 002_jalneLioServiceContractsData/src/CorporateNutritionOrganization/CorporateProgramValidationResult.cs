/*
 * Collects the warning messages produced when validating a corporate program. The list starts
 * empty and callers may keep adding to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.CorporateNutritionOrganization
{
	[ProtoContract]
	[DataContract]
	public class CorporateProgramValidationResult
	{
		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public IList<string> WarnMessages { get; set; } = new List<string>();

		public CorporateProgramValidationResult()
		{
			
		}

		public CorporateProgramValidationResult(string warnMessage)
		{
			// Null, empty or whitespace messages are dropped, which leaves an empty list.
			if (!string.IsNullOrWhiteSpace(warnMessage))
			{
				WarnMessages.Add(warnMessage);
			}
		}
	}
}

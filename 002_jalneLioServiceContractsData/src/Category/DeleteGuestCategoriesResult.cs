/*
 * Returns one flag, IsTaskCreated, which callers set only through the one-argument constructor.
 * The empty constructor serves serializers.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Category
{
	[ProtoContract]
	[DataContract]
	public class DeleteGuestCategoriesResult
	{
		public DeleteGuestCategoriesResult()
		{
		}

		public DeleteGuestCategoriesResult(bool isTaskCreated)
		{
			IsTaskCreated = isTaskCreated;
		}

		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsTaskCreated { get; private set; }
	}
}

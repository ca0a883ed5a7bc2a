using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.CorporateNutritionOrganization
{
	/// <summary>
	/// Краткая информация о пулле
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class CorporateNutritionOrganizationShort
	{
		/// <summary> Идентификатор </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary> Название </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		/// <summary> Активен </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public bool IsActive { get; set; }

		#region Overrides

		/// <summary>Переопределенный метод ToString</summary>
		/// <returns>Объект в виде строки</returns>
		public override string ToString()
		{
			// Same text as CorporateNutritionOrganization.ToString, so both types log alike.
			return $"Id:{Id}, Name:{Name}, IsActive:{IsActive}";
		}

		#endregion // Overrides
	}
}

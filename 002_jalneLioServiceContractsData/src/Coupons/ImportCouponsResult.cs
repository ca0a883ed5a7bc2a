using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Front.Data.Guests;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Coupons
{
	/// <summary>
	/// Total, ErrorsCount and the message texts live in BaseImportResult; only the members below
	/// carry tags in this type.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ImportCouponsResult : BaseImportResult
	{
		public ImportCouponsResult()
		{
		}

		/// <summary>
		/// This constructor leaves Exists, Deleted and Restored at zero and ImportIsNotFinished
		/// false.
		/// </summary>
		public ImportCouponsResult(int total, int imported, int errorsCount, string importMessage, string badRowsWithMessage) : this()
		{
			Total = total;
			Imported = imported;
			ErrorsCount = errorsCount;
			ImportMessage = importMessage;
			BadRowsWithMessage = badRowsWithMessage;
		}

		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public int Imported { get; set; }

		/// <summary>
		/// Для совместимости.
		/// </summary>
		[ProtoMember(2, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public int Exists { get; set; }

		/// <summary>
		/// Для совместимости.
		/// </summary>
		[ProtoMember(3, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public int Deleted { get; set; }

		/// <summary>
		/// Для совместимости.
		/// </summary>
		[ProtoMember(4, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public int Restored { get; set; }

		/// <summary>
		/// Не удалось завершить полностью импорт. Признак для обновления страницы по данной причине
		/// </summary>
		[ProtoMember(5, IsRequired = true)]
		[DataMember(IsRequired  = true)]
		public bool ImportIsNotFinished { get; set; }
	}
}

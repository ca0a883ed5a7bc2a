/*
 * Describes a corporate nutrition program for both protobuf-net and DataContract serialization,
 * with some data reached by two paths. Protobuf reads and writes the private backing fields for
 * the custom bonus name and service dates, while DataContract uses the public properties that wrap
 * them. The CustomBonusName setter trims its input and rejects control characters. The date
 * properties convert between DateTime and the GrpcDateTime wrapper.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.CorporateNutritionOrganization
{
	[ProtoContract]
	[DataContract]
	public class CorporateNutritionOrganization
	{
		/// <summary>
		/// Protobuf serializes this field directly, so values read from a protobuf message skip the
		/// checks in the CustomBonusName setter.
		/// </summary>
		[ProtoMember(3)]
		[IgnoreDataMember]
		private string customBonusName;

		[ProtoMember(1, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		[ProtoMember(2, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public string Name { get; set; }

		[ProtoIgnore]
		[DataMember(IsRequired = false)]
		public string CustomBonusName
		{
			get => customBonusName;
			set
			{
				if (value == null)
				{
					customBonusName = null;
				}

				// Trim runs even when the input is null. A null result clears the name; otherwise
				// the trimmed text is checked for control characters and then stored.
				var valueToSet = EncodingHelper.Trim(value);

				if (valueToSet == null)
				{
					customBonusName = null;
				}
				else if (EncodingHelper.TryGetControlChar(valueToSet, out char illegalCharacter))
				{
					// The offending code point is printed as a decimal integer, so a tab character
					// gives "U+9" in the message. The field keeps its previous value because the
					// throw happens before assignment.
					throw new ArgumentException($"Custom bonus name contains forbidden symbol: U+{(int) illegalCharacter}");
				}

				customBonusName = valueToSet;
			}
		}

		[ProtoMember(4, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsActive { get; set; }

		[ProtoMember(5, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public WalletNotificationType WalletNotificationType { get; set; }

		[ProtoMember(6, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsSendPush { get; set; }

		[DataMember(IsRequired = false)]
		[ProtoMember(7, IsRequired = false)]
		public Guid? PushEndpointId { get; set; }

		[ProtoMember(8, IsRequired = true)]
		[DataMember(IsRequired = true)]
		public bool IsApplyForAllOrganizations { get; set; }

		/// <summary>
		/// Protobuf-only backing store for ServiceFrom; the DataContract side sees the DateTime
		/// property instead.
		/// </summary>
		[ProtoMember(9)]
		[IgnoreDataMember]
		private GrpcDateTime serviceFrom;

		[ProtoMember(10)]
		[IgnoreDataMember]
		private GrpcDateTime serviceTo;

		[ProtoIgnore]
		[DataMember(IsRequired = true)]
		public DateTime ServiceFrom
		{
			// A missing wrapper reads as default(DateTime), so an unset start date shows up as
			// DateTime.MinValue rather than as null.
			get => serviceFrom?.Date ?? default;
			set => serviceFrom = value;
		}

		[ProtoIgnore]
		[DataMember(IsRequired = false)]
		public DateTime? ServiceTo
		{
			// Unlike ServiceFrom, a missing wrapper stays null here.
			get => serviceTo?.Date;
			set => serviceTo = value;
		}

		/// <summary>
		/// 1. Для pull корп. питания - не используется <br/>
		/// 2. Для wt корп.питания - Id организации или Id сети
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(11, IsRequired = false)]
		public Guid OrganizationOrNetworkId { get; set; }

		[ProtoMember(12)]
		[DataMember(IsRequired = false)]
		public string Comment { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(13, IsRequired = true)]
		public ProgramType ProgramType { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(14, IsRequired = true)]
		public RefillType RefillType { get; set; }

		/// <summary>
		/// Настройка для бонуса, который начисляется в холдинге.<br/> 
		/// Нужно для выбора сумм начислений в настроек бонуса для корп. питания.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(15, IsRequired = true)]
		public Guid? OriginBonusSettingsId { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoMember(16, IsRequired = true)]
		public TemplateType TemplateType { get; set; }

		/// <summary>
		/// Привязана ли программа к сети
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(17, IsRequired = false)]
		public bool? IsBindedToNetwork { get; set; }

		/// <summary>
		/// Включить возможность сконвертировать в эту программу в ЗЛ.<br/>
		/// В макет попадёт сумма выраженная в "Бонусных символах"
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(18, IsRequired = false)]
		public bool IsExchangeRateEnabled { get; set; }

		#region Overrides

		/// <summary>Переопределенный метод ToString</summary>
		/// <returns>Объект в виде строки</returns>
		public override string ToString()
		{
			// Only Id, Name and IsActive appear, so two programs that differ only in other
			// settings print the same text.
			return $"Id:{Id}, Name:{Name}, IsActive:{IsActive}";
		}

		#endregion
	}
}

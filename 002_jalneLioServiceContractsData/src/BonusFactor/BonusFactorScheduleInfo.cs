using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.BonusFactor
{
	/// <summary>
	/// Расписание
	/// <see cref="DiscountProgramBonusFactorsInfo"/>
	/// </summary>
	[DataContract]
	public sealed class BonusFactorScheduleInfo
    {
		/// <summary>
		/// Идентификатор
		/// </summary>
		[DataMember(IsRequired = true)]
        public Guid Id { get; set; }

		/// <summary>
		/// Время действия с
		/// </summary>
		[DataMember(IsRequired = true)]
        public TimeSpan TimeFrom { get; set; }

		/// <summary>
		/// Время действия по
		/// </summary>
		[DataMember(IsRequired = true)]
		public TimeSpan TimeTo { get; set; }

		/// <summary>
		/// Действие в понедельник
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Monday { get; set; }

		/// <summary>
		/// Действие во вторник
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Tuesday { get; set; }

		/// <summary>
		/// Действие в среду
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Wednesday { get; set; }

		/// <summary>
		/// Действие в четверг
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Thursday { get; set; }

		/// <summary>
		/// Действие в пятницу
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Friday { get; set; }

		/// <summary>
		/// Действие в субботу
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Saturday { get; set; }

		/// <summary>
		/// Действие в воскресенье
		/// </summary>
		[DataMember(IsRequired = true)]
        public bool Sunday { get; set; }
	}
}

using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket
{
	/// <summary>
	/// Услуга sct
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class ServiceContractItem
	{
		/// <summary>
		/// Идентификатор продукта
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public Guid Id { get; set; }
		
		/// <summary>
		/// Наименование продукта
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public string ProductName { get; set; }
		
		/// <summary>
		/// Доступное количество лицензий (для ограниченного и безлимитного продукта, всего лицензий - занятых)
		/// </summary>
		[DataMember]
		[ProtoMember(3)]
		public decimal ProductQuantity { get; set; }
		
		/// <summary>
		/// Минимальное количество лицензий (для ограниченного и безлимитного продукта)
		/// </summary>
		[DataMember]
		[ProtoMember(4)]
		public decimal ProductMinOrderCount { get; set; }
		
		/// <summary>
		/// Максимальное количество лицензий (для ограниченного продукта)
		/// </summary>
		[DataMember]
		[ProtoMember(5)]
		public decimal? ProductMaxOrderCount { get; set; }
		
		/// <summary>
		/// Цена приложения
		/// </summary>
		[DataMember]
		[ProtoMember(6)]
		public decimal ProductPrice { get; set; }
		
		/// <summary>
		/// Базовое лицензирование продукта
		/// </summary>
		[DataMember]
		[ProtoMember(7)]
		public ProductLicenseType ProductLicenseType { get; set; }
		
		/// <summary>
		/// Статус обслуживания
		/// </summary>
		[DataMember]
		[ProtoMember(8)]
		public ServiceContractStatus Status { get; set; }
		
		/// <summary>
		/// Дата начала действия оплаты в формате даты DD.MM.YYYY
		/// </summary>
		[DataMember]
		[ProtoMember(9)]
		public string StartDate { get; set; }
		
		/// <summary>
		/// Дата окончания действия оплаты в формате даты DD.MM.YYYY
		/// </summary>
		[DataMember]
		[ProtoMember(10)]
		public string EndDate { get; set; }
		
		/// <summary>
		/// Дата окончания периода, оплата за который произведена в формате даты DD.MM.YYYY
		/// </summary>
		[DataMember]
		[ProtoMember(11)]
		public string DueDate { get; set; }
	}
}

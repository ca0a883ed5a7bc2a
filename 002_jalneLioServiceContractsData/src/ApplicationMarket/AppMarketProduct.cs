using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket
{
	/// <summary>
	/// Составной продукт
	/// </summary>
	/// <remarks>
	/// Является оберткой над <see cref="Application"/> для работы с ними как со связанной группой.
	/// - ID используется как идентификатор группы, позволяет связать приложения с услугами sct
	/// </remarks>
	[DataContract]
	[ProtoContract]
	public class AppMarketProduct
	{
		/// <summary>
		/// Идентификатор приложения
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Наименование приложения
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		/// <summary>
		/// Описание приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(3, IsRequired = false)]
		public virtual string Description { get; set; }
		
		/// <summary>
		/// Ссылка на логотип приложения
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(4, IsRequired = false)]
		public string LogoUrl { get; set; }

		/// <summary>
		/// Цена приложения (если is_free=true, должна быть = 0)
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(5, IsRequired = true)]
		public decimal Price { get; set; }
		
		/// <summary>
		/// Минимальное количество заказываемых лицензий (если ты меньше, то не пройдет при покупке деньги)
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(6, IsRequired = true)]
		public decimal MinOrderCount { get; set; }
		
		/// <summary>
		/// Максимальное количество заказываемых лицензий (максимум 1 для стационара)
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(7, IsRequired = true)]
		public decimal? MaxOrderCount { get; set; }
		
		/// <summary>
		/// Базовая лицензирование продукта
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(8, IsRequired = true)]
		public ProductLicenseType LicenseType { get; set; }
		
		/// <summary>
		/// Признак "продукт бесплатный"
		/// TRUE, если price >0 , или бесплатный продукт с платными приложениями внутри, FALSE если бесплатный
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(9, IsRequired = true)]
		public bool IsFree { get; set; }

		/// <summary>
		/// Признак "не отображать цену для шаблонов и приложений из площадки приложений"
		/// </summary>
		/// <remarks>Задается вручную в BRARATRO.Core и недоступен для изменения пользователем.</remarks>
		[DataMember(IsRequired = false)]
		[ProtoMember(10, IsRequired = false)]
		public bool HidePrice { get; set; }

		/// <summary>
		/// Список приложений
		/// </summary>
		[DataMember(IsRequired = false)]
		[ProtoMember(11, IsRequired = true)]
		public IList<Application> Applications { get; set; } = new List<Application>();

		/// <summary>
		/// Only Id and Name are printed; the applications list is not walked.
		/// </summary>
		public override string ToString()
		{
			return $"{nameof(this.Id)}:{this.Id}, {nameof(this.Name)}:{this.Name}";
		}
	}
}

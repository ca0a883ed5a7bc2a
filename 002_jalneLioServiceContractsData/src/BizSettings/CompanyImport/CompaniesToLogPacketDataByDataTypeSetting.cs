using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.BizSettings.CompanyImport
{
	/// <summary>
	/// Настройка: Логировать содержимое пакетов импорта для компаний, в указанном формате
	/// </summary>
	[DataContract]
	public class CompaniesToLogPacketDataByDataTypeSetting
	{
		/// <summary>
		/// Идентификатор компании
		/// </summary>
		[DataMember]
		public short CompanyId { get; set; }

		/// <summary>
		/// Список типов сущностей, разделенных запятыми (настройка "CompanyImport.OnError.CompaniesToLogPacketDataByDataType"). Например "Transaction,GuestCategory"
		/// Доступные имена типов из <seealso cref="Types.DataTypes.InternalEntity.MetaDataTypeName"/>
		/// </summary>
		[DataMember]
		public string DataTypesString { get; set; }
    }
}

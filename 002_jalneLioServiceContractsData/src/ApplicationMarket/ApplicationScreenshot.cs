/*
 * Describes one screenshot of a market application as a contract for both DataContract serializers
 * and protobuf-net. All four members are marked required, and their protobuf tags 1 to 4 fix the
 * field layout on the wire. The empty constructor serves serializers, and the other constructor
 * fills every property.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.ApplicationMarket
{
	/// <summary>
	/// Скриншот приложения
	/// </summary>
	[DataContract]
	[ProtoContract]
	public class ApplicationScreenshot
	{
		/// <inheritdoc />
		public ApplicationScreenshot()
		{
		}

		/// <inheritdoc />
		public ApplicationScreenshot(
			Guid id,
			string name,
			string description,
			string url)
		{
			// Values are stored as given and are not checked for null or emptiness here.
			this.Id = id;
			this.Name = name;
			this.Description = description;
			this.Url = url;
		}

		/// <summary>
		/// Идентификатор скриншота
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Наименование
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		/// <summary>
		/// Описание
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(3, IsRequired = true)]
		public string Description { get; set; }
		
		/// <summary>
		/// Ссылка на изображение
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoMember(4, IsRequired = true)]
		public string Url { get; set; }
	}
}

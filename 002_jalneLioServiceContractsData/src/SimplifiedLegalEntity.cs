/*
 * Gives a reduced legal-entity record with id, name, currency, minimum denomination and a flag
 * tied to that denomination. It is built through its public constructor, and a private constructor
 * is there for deserialization. All five members are required by both serializers, and ToString
 * prints only the id and the name.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [ProtoBuf.ProtoContract]
    public class SimplifiedLegalEntity 
    {
	    [DataMember(IsRequired = true)]
		[ProtoBuf.ProtoMember(1, IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoBuf.ProtoMember(2, IsRequired = true)]
		public string Name { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoBuf.ProtoMember(3, IsRequired = true)]
		public string CurrencyIsoName { get; set; }

		/// <summary>
		/// MinimumDenomination is a decimal rather than a double, so the value is kept exactly as
		/// it is written.
		/// </summary>
		[DataMember(IsRequired = true)]
		[ProtoBuf.ProtoMember(4, IsRequired = true)]
		public decimal MinimumDenomination { get; set; }

		[DataMember(IsRequired = true)]
		[ProtoBuf.ProtoMember(5, IsRequired = true)]
		public bool UseDecimalPartLengthFromMinimumDenomination { get; set; }
		/// <summary>
		/// This private constructor is only for deserializers. Unlike OrganizationShort, the
		/// setters are public, so the values can still be changed after construction.
		/// </summary>
		private SimplifiedLegalEntity() { }

	    public SimplifiedLegalEntity(
		    Guid id, 
		    string name, 
		    string currencyIsoName, 
		    decimal minimumDenomination,
		    bool useDecimalPartLengthFromMinimumDenomination) 
	    {
		    this.Id = id;
		    this.Name = name;
		    this.CurrencyIsoName = currencyIsoName;
		    this.MinimumDenomination = minimumDenomination;
		    this.UseDecimalPartLengthFromMinimumDenomination = useDecimalPartLengthFromMinimumDenomination;
	    }

		/// <summary>
		/// An entity named "Main" prints as "id:&lt;guid&gt;,name:Main", and a null name leaves the
		/// text after "name:" empty.
		/// </summary>
		public override string ToString() {
			return $"id:{this.Id},name:{this.Name}";
		}
    }
}

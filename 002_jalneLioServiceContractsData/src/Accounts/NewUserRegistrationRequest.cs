/*
 * Registration request readable by both serializers, with tags 1 to 13 all required.
 * ExpirationDate travels differently in each format. Protobuf writes the private GrpcDateTime
 * field as tag 8, while the data contract writes the public DateTime property. Both views share
 * that one field.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{

    [DataContract]
    [ProtoContract]
    public class NewUserRegistrationRequest
    {
        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public Guid? Id { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public string OrganizationName { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(3, IsRequired = true)]
        public string OrganizationAddress { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(4, IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(5, IsRequired = true)]
        public string UserPhone { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(6, IsRequired = true)]
        public string UserPassword { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(7, IsRequired = true)]
        public string UserEmail { get; set; }
        
        /// <summary>
        /// This field is the protobuf form of ExpirationDate. IgnoreDataMember keeps it out of the
        /// data contract, so the date is not written twice.
        /// </summary>
        [IgnoreDataMember]
        [ProtoMember(8, IsRequired = true)]
        private GrpcDateTime expirationDate;

        [DataMember(IsRequired = true)]
        [ProtoIgnore]
        public DateTime ExpirationDate
        {
            // Returns default(DateTime), which is DateTime.MinValue, while the field is null, for
            // example on a new request that has no date set.
            get => expirationDate?.ToDateTime() ?? default;
            // The assignment relies on a conversion from DateTime to GrpcDateTime defined on that
            // type. Setting the property is the only way this class fills the field.
            set => expirationDate = value;
        }

        [DataMember(IsRequired = true)]
        [ProtoMember(9, IsRequired = true)]
        public string CultureName { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(10, IsRequired = true)]
        public string CurrencyIsoName { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(11, IsRequired = true)]
        public string TimeZoneId { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(12, IsRequired = true)]
        public decimal Latitude { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(13, IsRequired = true)]
        public decimal Longitude { get; set; }

        public override string ToString()
        {
            // The log line leaves out Id, UserPassword, the date, culture, currency and
            // coordinates.
            return $"legName:{OrganizationName}; legAddr:{OrganizationAddress}, userName:{UserName}, userPhone:{UserPhone}, userEmail:{UserEmail}, timeZoneId:{TimeZoneId}";
        }
    }
}

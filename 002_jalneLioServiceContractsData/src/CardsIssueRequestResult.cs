/*
 * Holds the result of a cards issue request, with its status, legal entity, quantity, an optional
 * range start and two dates. It is serializable by both DataContract and protobuf. Each date lives
 * for protobuf in a private GrpcDateTime field, and DataContract sees it through a DateTime
 * property that converts on read and write. The using alias makes DateTime refer to
 * System.DateTime in this file.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;
using DateTime = System.DateTime;

namespace jalneLio.Service.Contracts.Data
{
    [ProtoContract]
    [DataContract]
    public class CardsIssueRequestResult
    {
        [DataMember(IsRequired = true)]
        [ProtoMember(1, IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2, IsRequired = true)]
        public CardsIssueRequestStatus Status { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(3, IsRequired = true)]
        public LegalEntity LegalEntity { get; set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(4, IsRequired = true)]
        public long Quantity { get; set; }

        /// <summary>
        /// RangeBegining is nullable yet marked required, so DataContract still writes the member
        /// when it is null, as a nil value.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(5, IsRequired = true)]
        public long? RangeBegining { get; set; }

        [IgnoreDataMember]
        [ProtoMember(6, IsRequired = true)]
        GrpcDateTime whenRequested;

        [DataMember(IsRequired = true)]
        [ProtoIgnore]
        public DateTime WhenRequested
        {
            // A missing protobuf value reads as default(DateTime), and ExpirationDate below
            // behaves the same way.
            get { return whenRequested?.ToDateTime() ?? default(DateTime); }
            set { whenRequested = value; }
        }

        [IgnoreDataMember]
        [ProtoMember(7, IsRequired = true)]
        GrpcDateTime expirationDate;

        [DataMember(IsRequired = true)]
        [ProtoIgnore]
        public DateTime ExpirationDate
        {
            get { return expirationDate?.ToDateTime() ?? default(DateTime); }
            set { expirationDate = value; }
        }
    }
}

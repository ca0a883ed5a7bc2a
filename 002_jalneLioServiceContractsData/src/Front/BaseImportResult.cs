using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Data.Certificates;
using jalneLio.Service.Contracts.Data.Coupons;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Front.Data.Guests
{
    /// <summary>
    /// Totals of an import from a file. The subtypes are included so that protobuf keeps these
    /// base fields.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ImportCouponsResult))]
    [KnownType(typeof(ImportCertificatesResult))]
    [ProtoContract]
    [ProtoInclude(100, typeof(ImportCouponsResult))]
    [ProtoInclude(101, typeof(ImportCertificatesResult))]
    public class BaseImportResult
    {
        [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
        public int Total { get; set; }

        [DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
        public int ErrorsCount { get; set; }

        [DataMember, ProtoMember(3)]
        public string ImportMessage { get; set; }

        [DataMember, ProtoMember(4)]
        public string BadRowsWithMessage { get; set; }
    }
}

/*
 * Describes one company export entry for monitoring: company identity, CRM id, export and packet
 * status, and creation time. It also holds the sender server, retry and failure counters, and the
 * last confirm, send and error times. Dates are stored in GrpcDateTime and GrpcDateTimeOffset
 * wrappers exposed directly as public properties, which the constructor fills through conversions
 * from DateTime and DateTimeOffset?. OrganizationOrNetworkId exists only in the data contract and
 * is not carried by protobuf.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.CompanyExport
{
    [DataContract, ProtoContract]
    public class CompanyExportInfo
    {
        /// <summary>
        /// Public, so any caller may build an empty entry and fill the properties one by one.
        /// </summary>
        public CompanyExportInfo()
        {
        }

        /// <summary>
        /// companyExportId becomes Id. Every property is set here, and each date argument passes
        /// through the implicit wrapper conversion.
        /// </summary>
        public CompanyExportInfo(Guid companyExportId, Guid? organizationOrNetworkId, short companyId, string companyName,
			string crmId, CompanyExportStatus status, DateTime whenCreated, int checkTryCount, int failCount, int sendTryCount,
            DateTimeOffset? lastConfirmedDate, DateTimeOffset? lastSendDate, DateTimeOffset? lastErrorDate, string lastErrorMessage,
            CompanyExportPacketStatus packetStatus, string serverName)
        {
            Id = companyExportId;
			OrganizationOrNetworkId = organizationOrNetworkId;
            CompanyId = companyId;
            CompanyName = companyName;
            CrmId = crmId;
            Status = status;
            WhenCreated = whenCreated;
            ServerName = serverName;
            CheckTryCount = checkTryCount;
            FailCount = failCount;
            SendTryCount = sendTryCount;
            LastConfirmedDate = lastConfirmedDate;
            LastSendDate = lastSendDate;
            LastErrorDate = lastErrorDate;
            LastErrorMessage = lastErrorMessage;
            PacketStatus = packetStatus;
        }

        [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
        public Guid Id { get; set; }

		/// <summary>
		/// Has no ProtoMember, so this value is not carried over protobuf and a protobuf-built
		/// instance leaves it null. Protobuf numbering continues at 2 without it.
		/// </summary>
		[DataMember(IsRequired = false)]
		public Guid? OrganizationOrNetworkId { get; set; }

        [DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
        public short CompanyId { get; set; }

        [DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
        public string CompanyName { get; set; }

        [DataMember(IsRequired = false), ProtoMember(4, IsRequired = false)]
        public string CrmId { get; set; }

        [DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
        public CompanyExportStatus Status { get; set; }

        [DataMember(IsRequired = true), ProtoMember(6, IsRequired = true)]
        public GrpcDateTime WhenCreated { get; set; }

        /// <summary>
        /// Имя сервера-отправителя для отображения при глобальном мониторинге
        /// </summary>
        [DataMember(IsRequired = true), ProtoMember(7, IsRequired = true)]
        public string ServerName { get; set; }

        /// <summary>
        /// Optional counters: protobuf-net writes them only when nonzero, so a missing field reads
        /// as 0.
        /// </summary>
        [DataMember(IsRequired = false), ProtoMember(8, IsRequired = false)]
        public int CheckTryCount { get; set; }

        [DataMember(IsRequired = false), ProtoMember(9, IsRequired = false)]
        public int FailCount { get; set; }

        [DataMember(IsRequired = false), ProtoMember(10, IsRequired = false)]
        public int SendTryCount { get; set; }

        /// <summary>
        /// Required, although the constructor argument is nullable; what a null date becomes
        /// depends on the GrpcDateTimeOffset conversion.
        /// </summary>
        [DataMember(IsRequired = true), ProtoMember(11, IsRequired = true)]
        public GrpcDateTimeOffset LastConfirmedDate { get; set; }

        [DataMember(IsRequired = true), ProtoMember(12, IsRequired = true)]
        public GrpcDateTimeOffset LastSendDate { get; set; }

        [DataMember(IsRequired = true), ProtoMember(13, IsRequired = true)]
        public GrpcDateTimeOffset LastErrorDate { get; set; }

        [DataMember(IsRequired = true), ProtoMember(14, IsRequired = true)]
        public string LastErrorMessage { get; set; }

        [DataMember(IsRequired = true), ProtoMember(15, IsRequired = true)]
        public CompanyExportPacketStatus PacketStatus { get; set; }
    }
}

/*
 * Holds the birthday reminder settings of one organization and is serialized by both DataContract
 * and protobuf. NextNotificationDate appears to DataContract as a DateTime, but protobuf stores it
 * in a private GrpcDateTime field. The property converts between the two on every read and write.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using jalneLio.Service.Contracts.Data.Accounts;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
    [DataContract, ProtoContract]
    public sealed class BirthdaysRemindSettings
    {
        [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
        public Guid OrganizationId { get; set; }

        [DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
        public bool NotificationEmailsTurnedOn { get; set; }
        
        [DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
        public int BirthdaysPeriod { get; set; }
        
        [DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
        public int BirthdaysRemindTimeSpan { get; set; }

        [DataMember(IsRequired = true), ProtoMember(5, IsRequired = true)]
        public GuestBirthdaysNotificationsManager ResponsibleManager { get; set; }

        /// <summary>
        /// Protobuf writes this private field as member 6, and DataContract ignores it in favor of
        /// the property, so each serializer writes the date exactly once.
        /// </summary>
        [IgnoreDataMember, ProtoMember(6, IsRequired = true)]
        GrpcDateTime nextNotificationDate;

        [DataMember(IsRequired = true), ProtoIgnore]
        public DateTime NextNotificationDate 
        { 
            // When the protobuf field is absent and null, the getter returns default(DateTime),
            // which is DateTime.MinValue, and does not throw.
            get { return nextNotificationDate?.ToDateTime() ?? default(DateTime); }
            set { nextNotificationDate = value; }
        }

        [DataMember(IsRequired = true), ProtoMember(7, IsRequired = true)]
        public string CultureName { get; set; }
    }
}

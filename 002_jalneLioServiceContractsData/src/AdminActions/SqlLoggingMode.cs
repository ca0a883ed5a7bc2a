/*
 * SQL logging options for one organization or network id: whether to log everything and whether to
 * use the common log.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class SqlLoggingMode
    {
        private SqlLoggingMode()
        {
        }

        /// <summary>
        /// A single Guid stands for either an organization or a network, and nothing here records
        /// which one.
        /// </summary>
        public SqlLoggingMode(Guid orgOrNetId, bool logEverything, bool logInCommonLog)
        {
            OrgOrNetId = orgOrNetId;
            LogEverything = logEverything;
            LogInCommonLog = logInCommonLog;
        }

        /// <summary>
        /// DataMember is required, but the protobuf members are optional, so a missing value
        /// deserializes as Guid.Empty or false there.
        /// </summary>
        [DataMember(IsRequired = true)]
        [ProtoMember(1)]
        public Guid OrgOrNetId { get; private set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(2)]
        public bool LogEverything { get; private set; }

        [DataMember(IsRequired = true)]
        [ProtoMember(3)]
        public bool LogInCommonLog { get; private set; }
    }
}

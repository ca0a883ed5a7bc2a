/*
 * Carries server-wide options: counter-settings visibility, server culture, whether companies may
 * be physically deleted, and login lockout settings. Callers set them through the public
 * constructor. A private constructor is there for deserialization, so the type has no public
 * parameterless constructor.
 */
namespace jalneLio.Service.Contracts.Data
{
    using System.Runtime.Serialization;

    [DataContract]
    [ProtoBuf.ProtoContract]
    public class ServerSettings
    {
        [DataMember]
        [ProtoBuf.ProtoMember(1)]
        public bool CustomCounterSettingsAreVisibleForUsers { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(2)]
        public string ServerCultureName { get; set; }

        [DataMember]
        [ProtoBuf.ProtoMember(3)]
        public bool IsCompanyPhysicalDeletionAllowed { get; set; }

        /// <summary>
        /// Accounts resolves relative to the enclosing namespace, so this member is a nested
        /// contract that is null when absent from the payload.
        /// </summary>
        [DataMember]
        [ProtoBuf.ProtoMember(4)]
        public Accounts.LoginLockoutSettings LoginLockoutSettings { get; set; }

        public ServerSettings(
            bool customCounterSettingsAreVisibleForUsers,
            string serverCultureName,
            bool isCompanyPhysicalDeletionAllowed,
            Accounts.LoginLockoutSettings loginLockoutSettings)
        {
            this.CustomCounterSettingsAreVisibleForUsers = customCounterSettingsAreVisibleForUsers;
            this.ServerCultureName = serverCultureName;
            this.IsCompanyPhysicalDeletionAllowed = isCompanyPhysicalDeletionAllowed;
            this.LoginLockoutSettings = loginLockoutSettings;
        }

        /// <summary>
        /// DataContractSerializer never calls this constructor, while protobuf-net can use it even
        /// though it is private.
        /// </summary>
        private ServerSettings()
        {
        }
    }
}

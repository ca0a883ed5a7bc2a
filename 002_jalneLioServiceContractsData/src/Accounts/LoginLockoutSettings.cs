/*
 * Login lockout parameters that both serializers can carry, using protobuf tags 1 to 4. The public
 * constructor sets all four values.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Accounts
{
    [DataContract]
    [ProtoContract]
    public class LoginLockoutSettings
    {
        [DataMember]
        [ProtoMember(1)]
        public bool IsEnabled { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public int DurationInMinutes { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public int FailedAttemptsLimit { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public int FailedAttemptsWindowInMinutes { get; set; }
        
        public LoginLockoutSettings(
            bool isEnabled,
            int durationInMinutes,
            int failedAttemptsLimit,
            int failedAttemptsWindowInMinutes)
        {
            IsEnabled = isEnabled;
            DurationInMinutes = durationInMinutes;
            FailedAttemptsLimit = failedAttemptsLimit;
            FailedAttemptsWindowInMinutes = failedAttemptsWindowInMinutes;
        }

        /// <summary>
        /// Gives deserializers a parameterless constructor. Members start at false and 0 until the
        /// payload fills them.
        /// </summary>
        private LoginLockoutSettings() { }
    }
}

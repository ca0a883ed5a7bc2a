/*
 * Wraps an SmsServiceConfiguration with an IsBroken flag, so an unusable configuration can still
 * be sent; the Configuration getter enforces the flag.
 */
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Exceptions;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.SMS
{
    [DataContract]
    [ProtoContract]
    public class SmsServiceConfigurationWrapper
    {
        /// <summary>
        /// The private field is serialized directly because the public property has no setter and
        /// is excluded from protobuf.
        /// </summary>
        [DataMember(IsRequired = false)]
        [ProtoMember(1, IsRequired = false)]
        private SmsServiceConfiguration configuration;

        private SmsServiceConfigurationWrapper()
        {
        }

        /// <summary>
        /// The configuration argument may be omitted; for example, new
        /// SmsServiceConfigurationWrapper(true) stores null.
        /// </summary>
        public SmsServiceConfigurationWrapper(bool isBroken, SmsServiceConfiguration configuration = null)
        {
            IsBroken = isBroken;
            this.configuration = configuration;
        }

        [DataMember(IsRequired = false)]
        [ProtoMember(2, IsRequired = false)]
        public bool IsBroken { get; private set; }

        /// <summary>
        /// ProtoIgnore keeps protobuf-net from emitting this property beside field 1. DataContract
        /// skips the property anyway because it has no DataMember.
        /// </summary>
        [ProtoIgnore]
        public SmsServiceConfiguration Configuration
        {
            get
            {
                // When the wrapper is broken, this throws SmsProviderConfigurationInvalidException
                // instead of returning the stored value, even if that value is non-null.
                if (IsBroken)
                {
                    throw new SmsProviderConfigurationInvalidException();
                }

                return configuration;
            }
        }
    }
}

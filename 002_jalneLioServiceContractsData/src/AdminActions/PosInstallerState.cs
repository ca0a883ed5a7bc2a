/*
 * Describes one installer build: version, signature, whether it was found and where to download
 * it. It is carried by DataContract and protobuf.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class PosInstallerState
    {
        /// <summary>
        /// Private so that code outside must pass all four values; serializers can still create
        /// instances.
        /// </summary>
        private PosInstallerState()
        {
        }

        public PosInstallerState(string? version, string? signature, bool isFound, string? downloadUrl)
        {
            Version     = version;
            Signature   = signature;
            IsFound     = isFound;
            DownloadUrl = downloadUrl;
        }

        [DataMember]
        [ProtoMember(1)]
        public string? Version { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string? Signature { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public bool IsFound { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public string? DownloadUrl { get; set; }
    }
}

/*
 * Snapshot of a POS installer service: its name, update flags, and the current and
 * release-candidate installer states. It also holds the server version as text and the time of the
 * next POS update. Both serializers read the time, through different members. Protobuf stores it
 * as a GrpcDateTime in a private field, while DataContract exposes it as a DateTime?.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class PosInstallerServiceState
    {
        private PosInstallerServiceState()
        {
        }

        /// <summary>
        /// Takes installer states as non-nullable and the server version as a Version, which is
        /// stored as text.
        /// </summary>
        public PosInstallerServiceState(string                 name,
                                        bool                   autoUpdateEnabled,
                                        PosInstallerState      posInstallerState,
                                        PosInstallerState      releaseCandidatePosInstallerState,
                                        bool                   isLocatedExternally,
                                        bool                   checkWhenServiceStarted,
                                        Version?               serverVersion,
                                        bool                   installerVersionIsConfirmed,
                                        DateTime?              whenNextPosUpdate)
        {
            Name                              = name;
            AutoUpdateEnabled                 = autoUpdateEnabled;
            this.PosInstallerState            = posInstallerState;
            ReleaseCandidatePosInstallerState = releaseCandidatePosInstallerState;
            IsLocatedExternally               = isLocatedExternally;
            CheckWhenServiceStarted           = checkWhenServiceStarted;
            // Version.ToString gives dotted parts, for example Version(1, 2, 3) becomes "1.2.3"; a
            // null version stays null.
            ServerVersion                     = serverVersion?.ToString();
            InstallerVersionIsConfirmed       = installerVersionIsConfirmed;
            WhenNextPosUpdate                 = whenNextPosUpdate;
        }

        [DataMember]
        [ProtoMember(1)]
        public string? Name { get; private set; }

        [DataMember]
        [ProtoMember(2)]
        public bool AutoUpdateEnabled { get; private set; }

        /// <summary>
        /// Nullable, because a serializer-created instance may lack the value even though the
        /// constructor always sets it.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public PosInstallerState? PosInstallerState { get; private set; }


        [DataMember]
        [ProtoMember(4)]
        public PosInstallerState? ReleaseCandidatePosInstallerState { get; private set; }

        [DataMember]
        [ProtoMember(5)]
        public bool IsLocatedExternally { get; private set; }

        [DataMember]
        [ProtoMember(6)]
        public bool InstallerVersionIsConfirmed { get; private set; }

        [DataMember]
        [ProtoMember(7)]
        public bool CheckWhenServiceStarted { get; private set; }

        [DataMember]
        [ProtoMember(8)]
        public string? ServerVersion { get; private set; }

        /// <summary>
        /// The only protobuf storage for the next update time, as field 9; IgnoreDataMember keeps
        /// it out of DataContract output.
        /// </summary>
        [IgnoreDataMember]
        [ProtoMember(9)]
        private GrpcDateTime? whenNextPosUpdate;

        /// <summary>
        /// DataContract-only view of the protobuf field above, so each format carries the value
        /// once.
        /// </summary>
        [DataMember]
        [ProtoIgnore]
        public DateTime? WhenNextPosUpdate
        {
            // A null field gives null; otherwise GrpcDateTime converts back to a DateTime.
            get => whenNextPosUpdate?.ToDateTime();
            // Relies on a conversion from DateTime? to GrpcDateTime? defined on that type; null
            // stays null.
            private set => whenNextPosUpdate = value;
        }
    }
}

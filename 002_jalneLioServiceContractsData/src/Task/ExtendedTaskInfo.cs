/*
 * Extends a base TaskInfo with the organization or network id, the task type and the name of the
 * user.
 */
using System.Runtime.Serialization;
using jalneLio.Common.Enums.ScheduledTasks;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Task;

[DataContract]
[ProtoContract]
public class ExtendedTaskInfo
{
    /// <summary>
    /// BaseTaskInfo has no DataMember, so only protobuf carries it; DataContract serialization
    /// drops it.
    /// </summary>
    [ProtoMember(1)] public TaskInfo BaseTaskInfo { get; set; }

    [DataMember]
    [ProtoMember(2, IsRequired = true)]
    public Uuid OrganizationOrNetworkId { get; set; }

    [DataMember]
    [ProtoMember(3, IsRequired = true)]
    public ScheduledTaskType TaskType { get; set; }

    [DataMember]
    [ProtoMember(4, IsRequired = true)]
    public string UserName { get; set; }
}

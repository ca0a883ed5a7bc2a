using System.Runtime.Serialization;
using jalneLio.Service.Contracts.CommonGrpc.Data;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Task;

/// <summary>
///     Информация о базовой задаче
/// </summary>
[DataContract]
[ProtoContract]
public class TaskInfo
{
    /// <summary>
    /// Uuid and GrpcDateTime come from the shared gRPC data namespace and are used here instead of
    /// the BCL Guid and DateTime.
    /// </summary>
    [DataMember]
    [ProtoMember(1, IsRequired = true)]
    public Uuid Id { get; set; }

    [DataMember]
    [ProtoMember(2, IsRequired = true)]
    public string OperationName { get; set; }

    [DataMember]
    [ProtoMember(3, IsRequired = true)]
    public GrpcDateTime Created { get; set; }

    /// <summary>
    /// Progress travels as already formatted text rather than as numbers, so clients display it and
    /// do not compute with it.
    /// </summary>
    [DataMember]
    [ProtoMember(4, IsRequired = true)]
    public string ProgressStr { get; set; }

    /// <summary>
    /// Every protobuf field in this class is marked required.
    /// </summary>
    [DataMember]
    [ProtoMember(5, IsRequired = true)]
    public bool IsCancelable { get; set; }
}

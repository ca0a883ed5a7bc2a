/*
 * Base validation result with a success flag, message and status code.
 */
using System.Runtime.Serialization;
using jalneLio.Common.Enums;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.RequestsValidation
{
    /// <summary>
    /// ProtoInclude makes protobuf write the UpdateUocIdResult subtype under tag 1010, which must
    /// not collide with the member tags 1 to 3.
    /// </summary>
    [DataContract]
    [ProtoContract]
    [ProtoInclude(1010, typeof(Data.AdminActions.UpdateUocIdResult))]
    public class RequestValidationResult
    {
        [DataMember, ProtoMember(1)]
        public bool IsSuccess { get; set; }
        [DataMember, ProtoMember(2)]
        public string Message { get; set; }
        [DataMember, ProtoMember(3)]
        public RequestValidationStatusCode StatusCode { get; set; }
    }
}

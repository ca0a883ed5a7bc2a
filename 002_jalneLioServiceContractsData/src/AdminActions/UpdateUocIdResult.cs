/*
 * Extends RequestValidationResult with an optional UocId, carried as DataMember and protobuf field
 * 1 of this type.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Data.RequestsValidation;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.AdminActions
{
    [DataContract]
    [ProtoContract]
    public class UpdateUocIdResult : RequestValidationResult
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid? UocId { get; set; }
    }
}

/*
 * Carries one request to act on many guests at once: the organization or network id, the login
 * entry ids to act on, and a user name. It is serialized both as a data contract and as protobuf.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Guests;

[DataContract]
[ProtoContract]
public sealed class BulkGuestOperationRequest
{
    /// <summary>
    /// Private parameterless constructor that gives serializers an instance to fill through the
    /// private setters; other code must use the public constructor.
    /// </summary>
    private BulkGuestOperationRequest()
    {
    }

    public BulkGuestOperationRequest(Guid organizationOrNetworkId, Guid[] loginEntryIds, string userName)
    {
        OrganizationOrNetworkId = organizationOrNetworkId;
        LoginEntryIds = loginEntryIds;
        UserName = userName;
    }

    [DataMember(IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public Guid OrganizationOrNetworkId { get; private set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(2, IsRequired = true)]
    public Guid[] LoginEntryIds { get; private set; }

    /// <summary>
    /// UserName uses protobuf tag 99, not 3. The tag, not the member's position, is what goes on
    /// the wire, so it must stay unchanged.
    /// </summary>
    [DataMember(IsRequired = true)]
    [ProtoMember(99, IsRequired = true)]
    public string UserName { get; private set; }
}

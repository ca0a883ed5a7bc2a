/*
 * A request to validate including organizations, identified by CRM ids, into the network with the
 * given id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data;

[DataContract]
[ProtoContract]
public class ValidateIncludeOrganizationsToNetworkData
{
    /// <summary>
    /// The array is stored as the IList itself, not a copy, so later changes to the caller's array
    /// show through, and Add or Remove on CrmId throws NotSupportedException.
    /// </summary>
    public ValidateIncludeOrganizationsToNetworkData(string[] crmId, Guid networkId)
    {
        CrmId = crmId;
        NetworkId = networkId;
    }

    private ValidateIncludeOrganizationsToNetworkData()
    {
    }

    /// <summary>
    /// The initializer gives a deserialized instance an empty list; the public constructor replaces
    /// it.
    /// </summary>
    [DataMember(IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public IList<string> CrmId { get; private set; } = new List<string>();

    [DataMember(IsRequired = true)]
    [ProtoMember(2, IsRequired = true)]
    public Guid NetworkId { get; private set; }
}

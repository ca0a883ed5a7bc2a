/*
 * The result of validating organizations for inclusion in a network. It groups the organizations
 * into available ones, ones with a scheduled task and unavailable ones, and also carries the CRM
 * ids reported as wrong and the target network. Setters are private, so values come only from the
 * constructor or from a serializer. The private constructor provides empty defaults, and the
 * public one stores what it is given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data;

[DataContract]
[ProtoContract]
public class ValidateIncludeOrganizationsToNetworkResult
{
    /// <summary>
    /// Stores each list and the network exactly as passed, with no null checks and no copies, so
    /// the caller keeps sharing them.
    /// </summary>
    public ValidateIncludeOrganizationsToNetworkResult(
        IList<OrganizationShort> availableOrganizations,
        IList<OrganizationShort> scheduledTaskOrganizations,
        IList<OrganizationShort> unavailableOrganizations,
        IList<string> wrongCrmIdList,
        Network network)
    {
        AvailableOrganizations = availableOrganizations;
        ScheduledTaskOrganizations = scheduledTaskOrganizations;
        UnavailableOrganizations = unavailableOrganizations;
        WrongCrmIdList = wrongCrmIdList;
        this.Network = network;
    }

    /// <summary>
    /// Serializers use this constructor, which starts every list empty and Network as a new
    /// instance. A protobuf-net payload without some field therefore still gives non-null members.
    /// DataContractSerializer skips constructors and gets none of these defaults.
    /// </summary>
    private ValidateIncludeOrganizationsToNetworkResult()
    {
        AvailableOrganizations = new List<OrganizationShort>();
        ScheduledTaskOrganizations = new List<OrganizationShort>();
        UnavailableOrganizations = new List<OrganizationShort>();
        WrongCrmIdList = new List<string>();
        Network = new Network();
    }

    /// <summary>
    /// The private setters leave writing to serializers and the constructors; other code can only
    /// read.
    /// </summary>
    [DataMember(IsRequired = true)]
    [ProtoMember(1, IsRequired = true)]
    public IList<OrganizationShort> AvailableOrganizations { get; private set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(2, IsRequired = true)]
    public IList<OrganizationShort> ScheduledTaskOrganizations { get; private set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(3, IsRequired = true)]
    public IList<OrganizationShort> UnavailableOrganizations { get; private set; }

    /// <summary>
    /// Holds the CRM ids reported as wrong as plain strings, separate from the three organization
    /// lists.
    /// </summary>
    [DataMember(IsRequired = true)]
    [ProtoMember(4, IsRequired = true)]
    public IList<string> WrongCrmIdList { get; private set; }

    [DataMember(IsRequired = true)]
    [ProtoMember(5, IsRequired = true)]
    public Network Network { get; private set; }
}

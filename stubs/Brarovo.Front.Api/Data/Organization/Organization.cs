// Stand-in for the Front plugin API: the terminal group the Front belongs to and organization details of payments.
using System;

namespace Brarovo.Front.Api.Data.Organization
{
    public interface ITerminalsGroup
    {
        Guid Id { get; }
    }

    public interface IOrganizationDetails
    {
    }

    public interface IRelatedOrganizationDetails
    {
    }

    [Serializable]
    public sealed class TerminalsGroup : Entity, ITerminalsGroup
    {
    }
}

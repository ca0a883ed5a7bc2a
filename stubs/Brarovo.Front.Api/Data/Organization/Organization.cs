// Stand-in for the Front plugin API: the terminal group the Front belongs to and organization details of payments.
using System;

namespace Brarovo.Front.Api.Data.Organization
{
    public interface ITerminalsGroup
    {
        Guid Id { get; }
        string Name { get; }
    }

    public interface IOrganizationDetails
    {
        Guid Id { get; }
    }

    public interface IRelatedOrganizationDetails
    {
        Guid Id { get; }
    }

    [Serializable]
    public sealed class TerminalsGroup : Entity, ITerminalsGroup
    {
        public string Name { get; set; }
    }
}

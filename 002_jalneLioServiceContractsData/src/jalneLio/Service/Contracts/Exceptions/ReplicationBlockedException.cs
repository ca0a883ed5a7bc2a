/*
 * Exception for blocked replication that carries a log message, a message for the front end and
 * the organization's external id. Its only constructor sets all three.
 */
namespace jalneLio.Service.Contracts.Exceptions
{
    public sealed class ReplicationBlockedException : CustomFaultException
    {
        public string OrganizationExternalId { get; set; }

        public ReplicationBlockedException(string errorMessage, string frontMessage, string organizationExternalId)
        {
            ErrorMessage = errorMessage;
            FrontMessage = frontMessage;
            OrganizationExternalId = organizationExternalId;
        }
    }
}

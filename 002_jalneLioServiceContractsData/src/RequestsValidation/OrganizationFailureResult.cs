/*
 * Validation result that also carries a CRM id check result.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.RequestsValidation
{
    [DataContract]
    public class OrganizationFailureResult : RequestValidationResult
    {
        [DataMember]
        public CrmIdsCheckResult CrmIdsCheckResult { get; set; }
    }
}

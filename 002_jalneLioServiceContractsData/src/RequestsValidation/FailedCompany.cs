/*
 * Pairs a company name with the result of its CRM id check.
 */
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.RequestsValidation
{
    [DataContract]
    public class FailedCompany
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public CrmIdsCheckResult CrmIdsCheckResult { get; set; }
    }
}

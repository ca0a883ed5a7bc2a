/*
 * Results of a CRM id check; only None is declared.
 */
namespace jalneLio.Service.Contracts.Data.RequestsValidation
{
    public enum CrmIdsCheckResult
    {
        None = 0,
    }
}

/*
 * Deletion statuses; only None, the zero default, is declared.
 */
namespace jalneLio.Common.Enums.CompanyToDelete
{
    public enum CompanyToDeleteStatus
    {
        None = 0,
    }
}

/*
 * Two status and source enums, each declaring only None as zero.
 */
namespace jalneLio.Service.Contracts.Data
{
    public enum CardsIssueRequestStatus
    {
        None = 0,
    }

    public enum GuestCategorySource
    {
        None = 0,
    }
}

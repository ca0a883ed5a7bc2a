/*
 * An enum with a single member, None, which is also its zero default.
 */
namespace jalneLio.Service.Contracts.Data.Accounts
{
    public enum ReasonNotToChangeUserPassword
    {
        None = 0,
    }
}

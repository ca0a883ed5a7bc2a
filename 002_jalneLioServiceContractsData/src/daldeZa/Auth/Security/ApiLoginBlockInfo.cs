/*
 * Immutable result telling whether API login is blocked and why. The one-argument constructor
 * leaves BlockReason null.
 */
namespace daldeZa.Auth.Security
{
    public class ApiLoginBlockInfo
    {
        public ApiLoginBlockInfo(bool isBlocked, string blockReason)
        {
            IsBlocked = isBlocked;
            BlockReason = blockReason;
        }

        public ApiLoginBlockInfo(bool isBlocked)
            : this(isBlocked, null)
        {
        }

        public bool IsBlocked { get; }

        public string BlockReason { get; }
    }
}

// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Extensions, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Extensions
{
    public enum LockedObjectsTokenExtensions
    {
        Empty,
    }
}

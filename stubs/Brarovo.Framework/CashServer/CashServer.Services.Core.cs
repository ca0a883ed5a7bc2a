// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Core, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Core
{
    public enum CashServerRoutine
    {
        BrarovoClient,
        FastFood,
        Restaurant,
    }
}

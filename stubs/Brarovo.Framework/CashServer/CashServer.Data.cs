// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Data, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Data
{
    public class FrontCorporatedProperties
    {
    }
}

// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.ServiceProviders.ConnectionScanner, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.ServiceProviders.ConnectionScanner
{
    public enum ConnectionResult
    {
        BadVersion,
    }

    public enum ConnectionStatus
    {
        Ok,
    }
}

// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Licensing, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Licensing
{
    public interface ILicensingService
    {
    }

    public enum Licensing
    {
        Core,
    }
}

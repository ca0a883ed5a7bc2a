// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.BraratroCard51.Contracts, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.BraratroCard51.Contracts
{
    public class BraratroCard51Exception : Exception
    {
        public BraratroCard51Exception() { }

        public BraratroCard51Exception(string message) : base(message) { }
    }

    public class BraratroCard5PosState
    {
    }

    public class CertificateInfo
    {
    }

    public class UserWalletsInfo
    {
    }
}

// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.SqlServerCompact, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.SqlServerCompact
{
    public class CashServerInfoHelper
    {
    }

    public interface ICashServer
    {
    }

    public interface ISqlCeToSQLiteMigrator
    {
    }

    public enum ServerState
    {
        Started,
    }

    public class SqlCeToSQLiteMigrator
    {
    }
}

// Stand-in for the Quarimex POS domain: the in-memory sync state, the exchange statistics, the saved POS settings row, its repository and the local data paths.
using System;
using System.IO;
using jalneLio.Common.Hibernate;

namespace Quarimex.Pos.Domain.BO
{
    /// <summary>The saved POS settings (a single row).</summary>
    public class PosSettings
    {
        public Guid? LastConfirmedSessionId { get; set; }
        public string BizDomainToSync { get; set; }
        public int BizPortToSync { get; set; }
        public bool IsHttpSyncPermitted { get; set; }
        public int ResyncIntervalInSeconds { get; set; }
    }
}

namespace Quarimex.Pos.Domain
{
    public class ExchangeWithMainInfo
    {
        public DateTime? LastExchangeTime { get; private set; }
        public DateTime? LastSuccessExchangeTime { get; private set; }
        public DateTime? LastErrorExchangeTime { get; private set; }
        public string LastErrorExchangeMessage { get; private set; }

        public void ApplySuccessExchange(DateTime time)
        {
            LastExchangeTime = time;
            LastSuccessExchangeTime = time;
        }

        public void ApplyErrorExchange(DateTime time, string message)
        {
            LastExchangeTime = time;
            LastErrorExchangeTime = time;
            LastErrorExchangeMessage = message;
        }
    }

    /// <summary>What the POS knows about its synchronization with the main server while it runs.</summary>
    public class PosServerState
    {
        public Guid PosId { get; set; }
        public Guid SessionId { get; set; }
        public Guid? LastConfirmedSessionId { get; set; }
        public string MachineName { get; set; }
        public string AssemblyVersion { get; set; }
        public int KnownCommandsRevision { get; set; }
        public ExchangeWithMainInfo SyncExchangeInfo { get; } = new ExchangeWithMainInfo();
        public ExchangeWithMainInfo GetCommandsExchangeInfo { get; } = new ExchangeWithMainInfo();
        public bool IsLastVersion { get; set; }
        public bool IsHttpSyncPermitted { get; set; }
        public string BizDomainToSync { get; set; }
        public int BizPortToSync { get; set; }
        public int ResyncIntervalInSeconds { get; private set; }

        /// <summary>Takes the interval when it is positive.</summary>
        public bool TryUpdateResyncInterval(int resyncIntervalInSeconds)
        {
            if (resyncIntervalInSeconds <= 0)
                return false;
            ResyncIntervalInSeconds = resyncIntervalInSeconds;
            return true;
        }
    }

    public static class PosLocalDataHelper
    {
        /// <summary>Folder of the POS's local data files.</summary>
        public static string DataFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Quarimex", "Pos");

        public static string GetUpdateVersionResponseTextFilePath() => Path.Combine(DataFolder, "UpdateVersionResponse.txt");
    }

    public static class Repositories
    {
        public static Repository<BO.PosSettings> PosSettings { get; } = new Repository<BO.PosSettings>();
    }

    public sealed class Repository<T> where T : class
    {
        public void Update(Session session, T entity) => session.Save(entity);
    }
}

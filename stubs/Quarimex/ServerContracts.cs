// Stand-in for the Quarimex server contracts of the POS synchronization: the commands request and response, the exchange info, the update confirmation and the contracts version.
using System;
using System.Collections.Generic;

namespace Quarimex.Server.Contracts.Versioning
{
    public enum GlobalContractsVersion
    {
        V1 = 1,
        V2 = 2,
    }
}

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands
{
    using Quarimex.Server.Contracts.Versioning;

    /// <summary>A command that the main server sends to the POS.</summary>
    public class ServerCommand
    {
    }

    public class PosExchangeInfo
    {
        public PosExchangeInfo(DateTime? lastExchangeTime, DateTime? lastSuccessExchangeTime, DateTime? lastErrorExchangeTime, string lastErrorExchangeMessage)
        {
            LastExchangeTime = lastExchangeTime;
            LastSuccessExchangeTime = lastSuccessExchangeTime;
            LastErrorExchangeTime = lastErrorExchangeTime;
            LastErrorExchangeMessage = lastErrorExchangeMessage;
        }

        public DateTime? LastExchangeTime { get; }
        public DateTime? LastSuccessExchangeTime { get; }
        public DateTime? LastErrorExchangeTime { get; }
        public string LastErrorExchangeMessage { get; }
    }

    public class ServerCommandsRequest
    {
        public ServerCommandsRequest(GlobalContractsVersion contractsVersion, Guid posId, Guid? lastConfirmedSessionId, Guid sessionId,
            string machineName, string assemblyVersion, PosExchangeInfo syncExchangeInfo, PosExchangeInfo getCommandsExchangeInfo,
            int knownCommandsRevision)
        {
            ContractsVersion = contractsVersion;
            PosId = posId;
            LastConfirmedSessionId = lastConfirmedSessionId;
            SessionId = sessionId;
            MachineName = machineName;
            AssemblyVersion = assemblyVersion;
            SyncExchangeInfo = syncExchangeInfo;
            GetCommandsExchangeInfo = getCommandsExchangeInfo;
            KnownCommandsRevision = knownCommandsRevision;
        }

        public GlobalContractsVersion ContractsVersion { get; }
        public Guid PosId { get; }
        public Guid? LastConfirmedSessionId { get; }
        public Guid SessionId { get; }
        public string MachineName { get; }
        public string AssemblyVersion { get; }
        public PosExchangeInfo SyncExchangeInfo { get; }
        public PosExchangeInfo GetCommandsExchangeInfo { get; }
        public int KnownCommandsRevision { get; }
    }

    public class ServerCommandsResponse
    {
        public List<ServerCommand> Commands { get; set; } = new List<ServerCommand>();
        public bool IsLastVersion { get; set; }
        public bool IsHttpSyncPermitted { get; set; }
        public string BizDomainToSync { get; set; }
        public int BizPortToSync { get; set; }
        public int ResyncIntervalInSeconds { get; set; }
    }
}

namespace Quarimex.Server.Contracts.Data.Synchronize.PosToMain
{
    /// <summary>The POS's answer to the main server's commands.</summary>
    public class CommandsResponse
    {
        public static CommandsResponse Create() => new CommandsResponse();
    }
}

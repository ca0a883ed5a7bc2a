// Stand-in for the POS sync clients (braratroCard5.Pos.Synchronization.Clients) and the main server behind them: the client container and an API client answering from in-memory main-server state.
using System;
using System.Collections.Generic;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;

namespace braratroCard5.Pos.Synchronization.Clients
{
    public interface IApiAsyncClient
    {
        ServerCommandsResponse GetServerCommands(ServerCommandsRequest request);

        void SendCommandsResponse(CommandsResponse response, string version, string xUniqueId, Guid id);
    }

    public interface ISyncClientContainer
    {
        /// <summary>The client to the main server; null while the POS settings are not specified.</summary>
        IApiAsyncClient GetApiAsyncClient();
    }

    public sealed class SyncClientContainer : ISyncClientContainer
    {
        public IApiAsyncClient ApiAsyncClient { get; set; }

        public IApiAsyncClient GetApiAsyncClient() => ApiAsyncClient;
    }

    /// <summary>Main server kept in memory: hands out its pending commands and settings, and records what the POS sends.</summary>
    public sealed class InMemoryApiAsyncClient : IApiAsyncClient
    {
        public bool IsReachable { get; set; } = true;
        public List<ServerCommand> PendingCommands { get; } = new List<ServerCommand>();
        public bool IsLastVersion { get; set; }
        public bool IsHttpSyncPermitted { get; set; }
        public string BizDomainToSync { get; set; }
        public int BizPortToSync { get; set; }
        public int ResyncIntervalInSeconds { get; set; }
        public List<ServerCommandsRequest> Requests { get; } = new List<ServerCommandsRequest>();
        public List<(CommandsResponse Response, string Version, string XUniqueId, Guid Id)> SentResponses { get; } =
            new List<(CommandsResponse, string, string, Guid)>();

        public ServerCommandsResponse GetServerCommands(ServerCommandsRequest request)
        {
            EnsureReachable();
            Requests.Add(request);
            var response = new ServerCommandsResponse
            {
                Commands = new List<ServerCommand>(PendingCommands),
                IsLastVersion = IsLastVersion,
                IsHttpSyncPermitted = IsHttpSyncPermitted,
                BizDomainToSync = BizDomainToSync,
                BizPortToSync = BizPortToSync,
                ResyncIntervalInSeconds = ResyncIntervalInSeconds,
            };
            PendingCommands.Clear();
            return response;
        }

        public void SendCommandsResponse(CommandsResponse response, string version, string xUniqueId, Guid id)
        {
            EnsureReachable();
            SentResponses.Add((response, version, xUniqueId, id));
        }

        private void EnsureReachable()
        {
            if (!IsReachable)
                throw new InvalidOperationException("The main server is not reachable.");
        }
    }
}

namespace braratroCard5.Pos.Synchronization
{
    using Quarimex.Pos.Domain;

    /// <summary>Executes the main server's commands on the POS; this stand-in records the commands it is given.</summary>
    public class CommandsProcessor
    {
        public List<ServerCommand> ProcessedCommands { get; } = new List<ServerCommand>();

        public virtual void ProcessServerCommands(List<ServerCommand> commands, PosServerState posServerState)
        {
            ProcessedCommands.AddRange(commands);
        }
    }
}

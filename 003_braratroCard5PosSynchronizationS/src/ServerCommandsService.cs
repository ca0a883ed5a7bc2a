/*
 * Polls the main server for commands, passes them to a processor, and records the outcome and the
 * returned sync settings in the shared POS state and in the stored PosSettings singleton.
 * ProcessServerCommands builds its request from the current state through CreateSyncRequest, calls
 * the API client, and copies the response fields into the state. Inside a transaction, it also
 * writes them to PosSettings when any of them differs. A call made while another is still marked
 * as in progress returns early. SendUpdateResponseIfNeeded separately reports a finished update
 * recorded in a local text file, then deletes that file.
 */
using System;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using Quarimex.Server.Contracts.Versioning;
using braratroCard5.Pos.Synchronization.Clients;
using jalneLio.Common;
using jalneLio.Common.Domain.DAL;
using jalneLio.Common.Hibernate;
using jalneLio.Common.Logging;

namespace braratroCard5.Pos.Synchronization.Services
{
    public sealed class ServerCommandsService
    {
        #region Fields

        private static readonly ILog Log = DaldeZaLogManager.GetLogger(typeof(ServerCommandsService));

        private readonly ISessionManager sessionManager;
        private readonly CommandsProcessor commandsProcessor;
        private readonly ISyncClientContainer syncClientContainer;
        private readonly PosServerState posServerState;

        /// <summary>
        /// Set for the whole of ProcessServerCommands and cleared in its finally block, so a thrown
        /// exception or an early return never leaves later calls skipping.
        /// </summary>
        private bool isProcessing;

        #endregion

        public ServerCommandsService(
            ISyncClientContainer syncClientContainer,
            PosServerState posServerState,
            ISessionManager sessionManager,
            CommandsProcessor commandsProcessor)
        {
            this.sessionManager = sessionManager;
            this.commandsProcessor = commandsProcessor;
            this.syncClientContainer = syncClientContainer;
            this.posServerState = posServerState;
        }

        public void ProcessServerCommands()
        {
            if (isProcessing)
            {
                Log.Warn("GetServerCommands is being processed, skipping.");
                return;
            }

            isProcessing = true;
            try
            {
                var apiAsyncClient = syncClientContainer.GetApiAsyncClient();
                // A missing client returns without throwing, so no error exchange is recorded. The
                // finally block still clears the flag.
                if (apiAsyncClient == null)
                {
                    Log.Error("Can't request commands from Main, because POS settings are not specified.");
                    return;
                }

                Log.Debug(string.Format("Current session (assigned at startup) id = {0}", posServerState.SessionId));
                var request = CreateSyncRequest(posServerState);

                var commandsRequest = apiAsyncClient.GetServerCommands(request);
                // Commands are processed before any state is touched. If processing throws, the
                // catch records an error exchange and none of the fields below change.
                commandsProcessor.ProcessServerCommands(commandsRequest.Commands, posServerState);

                posServerState.GetCommandsExchangeInfo.ApplySuccessExchange(SystemTime.Now);
                posServerState.IsLastVersion = commandsRequest.IsLastVersion;
                // Confirms the session id that was actually sent in the request. This happens only
                // after a successful round trip, so a failed call leaves the previous confirmed id
                // to be sent again.
                posServerState.LastConfirmedSessionId = request.SessionId;
                posServerState.IsHttpSyncPermitted = commandsRequest.IsHttpSyncPermitted;
                posServerState.BizDomainToSync = commandsRequest.BizDomainToSync;
                posServerState.BizPortToSync = commandsRequest.BizPortToSync;
                // Offers the interval from the response. If the state refuses it, the response
                // value is overwritten with the state's interval, so UpdatePosSettings persists
                // the interval the state keeps.
                var resyncApplied = posServerState.TryUpdateResyncInterval(commandsRequest.ResyncIntervalInSeconds);
                if (!resyncApplied)
                {
                    commandsRequest.ResyncIntervalInSeconds = posServerState.ResyncIntervalInSeconds;
                }

                UpdatePosSettings(request, commandsRequest);
            }
            catch (Exception ex)
            {
                // The error time and message stored here travel to the server in the next request,
                // through ConvertExchangeInfoToDto.
                posServerState.GetCommandsExchangeInfo.ApplyErrorExchange(SystemTime.Now, SyncUtils.GetErrorMessage(ex));
                Log.Error("Can't get commands from Main.", ex);
            }
            finally
            {
                isProcessing = false;
            }
        }

        private void UpdatePosSettings(ServerCommandsRequest request, ServerCommandsResponse response)
        {
            sessionManager.RunTransacted(
                session =>
                {
                    var posSettings = session.GetSingleton<PosSettings>();

                    // Skips the database write when all five stored values already match. Any
                    // field added to the assignments below must also be added to this comparison,
                    // or a change in that field alone would never be persisted.
                    if (posSettings.LastConfirmedSessionId == request.SessionId
                        && posSettings.BizDomainToSync == response.BizDomainToSync
                        && posSettings.BizPortToSync == response.BizPortToSync
                        && posSettings.IsHttpSyncPermitted == response.IsHttpSyncPermitted
                        && posSettings.ResyncIntervalInSeconds == response.ResyncIntervalInSeconds)
                    {
                        return;
                    }

                    posSettings.LastConfirmedSessionId = request.SessionId;
                    posSettings.BizDomainToSync = response.BizDomainToSync;
                    posSettings.BizPortToSync = response.BizPortToSync;
                    posSettings.IsHttpSyncPermitted = response.IsHttpSyncPermitted;
                    posSettings.ResyncIntervalInSeconds = response.ResyncIntervalInSeconds;

                    Repositories.PosSettings.Update(session, posSettings);
                });
        }

        /// <summary>
        /// Отправляем команду в бек, что обновление прошло успешно
        /// </summary>
        public void SendUpdateResponseIfNeeded()
        {
            try
            {
                // No file means no finished update waits to be reported.
                if (!System.IO.File.Exists(PosLocalDataHelper.GetUpdateVersionResponseTextFilePath()))
                    return;

                var apiAsyncClient = syncClientContainer.GetApiAsyncClient();
                if (apiAsyncClient == null)
                {
                    Log.Error("Can't request commands from Main, because POS settings are not specified.");
                    return;
                }

                // Expects at least two space-separated tokens. The first is passed as a string and
                // the second must parse as a Guid; for "A B", lines[0] is "A" and lines[1] is "B".
                // Fewer tokens or an unparsable second token throws into the catch below, and the
                // file stays in place for a later call.
                var lines = System.IO.File.ReadAllText(PosLocalDataHelper.GetUpdateVersionResponseTextFilePath()).Split(' ');
                apiAsyncClient.SendCommandsResponse(Quarimex.Server.Contracts.Data.Synchronize.PosToMain.CommandsResponse.Create(), lines[0], ThroughXUniqueId.XUniqueId, Guid.Parse(lines[1]));
                // Runs only after the send returned without an exception. A failed send therefore
                // keeps the file and retries on the next call.
                System.IO.File.Delete(PosLocalDataHelper.GetUpdateVersionResponseTextFilePath());
            }
            catch (Exception ex)
            {
                Log.Error("Can't get notify Main about successful update.", ex);
            }
        }

        /// <summary>
        /// When no contracts version is given, the request uses the last value of
        /// GlobalContractsVersion. Both exchange infos go into the request, so the server sees the
        /// latest success and error times for sync and for command polling.
        /// </summary>
        public static ServerCommandsRequest CreateSyncRequest(PosServerState posState, GlobalContractsVersion? contractsVersion = null)
        {
            return new ServerCommandsRequest(
                contractsVersion ?? EnumUtils.GetLast<GlobalContractsVersion>(),
                posState.PosId,
                posState.LastConfirmedSessionId,
                posState.SessionId,
                posState.MachineName,
                posState.AssemblyVersion,
                ConvertExchangeInfoToDto(posState.SyncExchangeInfo),
                ConvertExchangeInfoToDto(posState.GetCommandsExchangeInfo),
                posState.KnownCommandsRevision);
        }

        /// <summary>
        /// Copies the four exchange fields into the contract type, so the request holds a separate
        /// object rather than the live state instance.
        /// </summary>
        private static PosExchangeInfo ConvertExchangeInfoToDto(ExchangeWithMainInfo exchangeWithMainInfo)
        {
            return new PosExchangeInfo(
                exchangeWithMainInfo.LastExchangeTime,
                exchangeWithMainInfo.LastSuccessExchangeTime,
                exchangeWithMainInfo.LastErrorExchangeTime,
                exchangeWithMainInfo.LastErrorExchangeMessage);
        }
    }
}

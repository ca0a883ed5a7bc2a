/*
 * Tests ServerCommandsService with an in-memory main server client, an in-memory session manager
 * and a CommandsProcessor that records what it ran. SetUp gives the main server settings that
 * differ from the state's and sets the state's resync interval to 30. It also points
 * PosLocalDataHelper.DataFolder at a new temp folder, so the update marker file lives there. Each
 * test builds the service from these shared fields, so replacing processor or
 * clients.ApiAsyncClient before CreateService changes what the next service gets. The tests cover
 * success, a refused interval, a missing client, failures, the update marker and the sync request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using braratroCard5.Pos.Synchronization.Clients;
using jalneLio.Common.Domain.DAL;
using jalneLio.Common.Hibernate;
using jalneLio.Common.Logging;
using NUnit.Framework;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;
using Quarimex.Server.Contracts.Versioning;

namespace braratroCard5.Pos.Synchronization.Services.Tests
{
    public class ServerCommandsServiceTests
    {
        /// <summary>
        /// Throws with an inner exception so the test can see how nested messages are joined in the
        /// recorded error.
        /// </summary>
        private sealed class FailingProcessor : CommandsProcessor
        {
            public override void ProcessServerCommands(List<ServerCommand> commands, PosServerState posServerState) =>
                throw new InvalidOperationException("bad command", new IOException("disk full"));
        }

        private InMemoryApiAsyncClient mainServer;
        private SyncClientContainer clients;
        private PosServerState state;
        private InMemorySessionManager sessions;
        private CommandsProcessor processor;
        private string dataFolder;

        [SetUp]
        public void SetUp()
        {
            mainServer = new InMemoryApiAsyncClient { IsLastVersion = true, IsHttpSyncPermitted = true, BizDomainToSync = "127.0.0.1", BizPortToSync = 8080, ResyncIntervalInSeconds = 45 };
            clients = new SyncClientContainer { ApiAsyncClient = mainServer };
            state = new PosServerState { PosId = Guid.NewGuid(), SessionId = Guid.NewGuid(), MachineName = "pos-1", AssemblyVersion = "5.1", KnownCommandsRevision = 17 };
            // Gives the state an interval of 30 to compare against when the server's value of 0 is
            // refused.
            state.TryUpdateResyncInterval(30);
            sessions = new InMemorySessionManager();
            processor = new CommandsProcessor();
            dataFolder = Path.Combine(Path.GetTempPath(), "sync-tests-" + Guid.NewGuid());
            Directory.CreateDirectory(dataFolder);
            PosLocalDataHelper.DataFolder = dataFolder;
        }

        [TearDown]
        public void TearDown() => Directory.Delete(dataFolder, true);

        private ServerCommandsService CreateService() => new ServerCommandsService(clients, state, sessions, processor);

        private PosSettings SavedSettings()
        {
            PosSettings settings = null;
            // Reads the PosSettings singleton in its own transaction, so the test sees only what
            // the service committed.
            sessions.RunTransacted(session => settings = session.GetSingleton<PosSettings>());
            return settings;
        }

        [Test]
        public void ProcessServerCommands_RunsCommandsAndTakesServerSettings()
        {
            var command = new ServerCommand();
            mainServer.PendingCommands.Add(command);

            CreateService().ProcessServerCommands();

            Assert.That(processor.ProcessedCommands, Is.EqualTo(new[] { command }));
            Assert.That(mainServer.Requests[0].SessionId, Is.EqualTo(state.SessionId));
            Assert.That(state.GetCommandsExchangeInfo.LastSuccessExchangeTime, Is.Not.Null);
            Assert.That(state.GetCommandsExchangeInfo.LastErrorExchangeTime, Is.Null);
            // All five values are expected to be copied from the main server's reply into the
            // state.
            Assert.That((state.IsLastVersion, state.IsHttpSyncPermitted, state.BizDomainToSync, state.BizPortToSync, state.ResyncIntervalInSeconds),
                Is.EqualTo((true, true, "127.0.0.1", 8080, 45)));
            Assert.That(state.LastConfirmedSessionId, Is.EqualTo(state.SessionId));

            var saved = SavedSettings();
            Assert.That((saved.LastConfirmedSessionId, saved.BizDomainToSync, saved.BizPortToSync, saved.IsHttpSyncPermitted, saved.ResyncIntervalInSeconds),
                Is.EqualTo(((Guid?)state.SessionId, "127.0.0.1", 8080, true, 45)));
        }

        [Test]
        public void ProcessServerCommands_RefusedIntervalSavesTheStatesInterval()
        {
            // An interval of 0 is expected to be refused, leaving the 30 from SetUp both in the
            // state and in the saved settings.
            mainServer.ResyncIntervalInSeconds = 0;

            CreateService().ProcessServerCommands();

            Assert.That(state.ResyncIntervalInSeconds, Is.EqualTo(30));
            Assert.That(SavedSettings().ResyncIntervalInSeconds, Is.EqualTo(30));
        }

        [Test]
        public void ProcessServerCommands_WithoutClientRequestsNothing()
        {
            // With no client there is no exchange at all: no time is recorded and no settings are
            // written.
            clients.ApiAsyncClient = null;

            CreateService().ProcessServerCommands();

            Assert.That(state.GetCommandsExchangeInfo.LastExchangeTime, Is.Null);
            Assert.That(SavedSettings().BizDomainToSync, Is.Null);
        }

        [Test]
        public void ProcessServerCommands_FailureIsRecordedAndSettingsStay()
        {
            mainServer.IsReachable = false;
            var service = CreateService();

            service.ProcessServerCommands();

            var exchange = state.GetCommandsExchangeInfo;
            Assert.That(exchange.LastErrorExchangeMessage, Is.EqualTo("The main server is not reachable."));
            Assert.That(exchange.LastSuccessExchangeTime, Is.Null);

            mainServer.IsReachable = true;
            // Replacing the field before CreateService gives the new service the throwing
            // processor while the same state is kept.
            processor = new FailingProcessor();
            CreateService().ProcessServerCommands();

            // The expected message joins the outer and inner exception messages with " ---> "; the
            // session stays unconfirmed and nothing is saved.
            Assert.That(exchange.LastErrorExchangeMessage, Is.EqualTo("bad command ---> disk full"));
            Assert.That(state.LastConfirmedSessionId, Is.Null);
            Assert.That(SavedSettings().BizDomainToSync, Is.Null);
        }

        [Test]
        public void SendUpdateResponseIfNeeded_ConfirmsMarkerFileOnce()
        {
            var id = Guid.NewGuid();
            var marker = PosLocalDataHelper.GetUpdateVersionResponseTextFilePath();
            // The marker holds a version and an id separated by a space; the test expects both,
            // with the XUniqueId, in the single response sent.
            File.WriteAllText(marker, "5.2.100 " + id);
            ThroughXUniqueId.XUniqueId = "x-1";
            var service = CreateService();

            service.SendUpdateResponseIfNeeded();
            // The first call deletes the marker after confirming, so the second call finds nothing
            // to send.
            service.SendUpdateResponseIfNeeded();

            Assert.That(mainServer.SentResponses, Has.Count.EqualTo(1));
            var sent = mainServer.SentResponses[0];
            Assert.That((sent.Version, sent.XUniqueId, sent.Id), Is.EqualTo(("5.2.100", "x-1", id)));
            Assert.That(sent.Response, Is.Not.Null);
            Assert.That(File.Exists(marker), Is.False);
        }

        [Test]
        public void SendUpdateResponseIfNeeded_KeepsMarkerWhenConfirmationFails()
        {
            var marker = PosLocalDataHelper.GetUpdateVersionResponseTextFilePath();
            // A marker with a version but no id is expected to be kept, and so is a full marker
            // when the server is not reachable.
            File.WriteAllText(marker, "5.2.100");
            CreateService().SendUpdateResponseIfNeeded();
            Assert.That(File.Exists(marker), Is.True);

            File.WriteAllText(marker, "5.2.100 " + Guid.NewGuid());
            mainServer.IsReachable = false;
            CreateService().SendUpdateResponseIfNeeded();
            Assert.That(File.Exists(marker), Is.True);
            Assert.That(mainServer.SentResponses, Is.Empty);
        }

        [Test]
        public void CreateSyncRequest_DescribesThePos()
        {
            state.GetCommandsExchangeInfo.ApplyErrorExchange(new DateTime(2024, 1, 2), "timeout");
            state.LastConfirmedSessionId = Guid.NewGuid();

            var request = ServerCommandsService.CreateSyncRequest(state);

            // Without a version argument the request uses V2; the last assertion shows an explicit
            // V1 is passed through.
            Assert.That(request.ContractsVersion, Is.EqualTo(GlobalContractsVersion.V2));
            Assert.That((request.PosId, request.SessionId, request.LastConfirmedSessionId, request.MachineName, request.AssemblyVersion, request.KnownCommandsRevision),
                Is.EqualTo((state.PosId, state.SessionId, state.LastConfirmedSessionId, "pos-1", "5.1", 17)));
            Assert.That(request.GetCommandsExchangeInfo.LastErrorExchangeMessage, Is.EqualTo("timeout"));
            Assert.That(request.GetCommandsExchangeInfo.LastErrorExchangeTime, Is.EqualTo(new DateTime(2024, 1, 2)));
            // The error applied above touches only the commands exchange info, so the sync
            // exchange time stays null.
            Assert.That(request.SyncExchangeInfo.LastExchangeTime, Is.Null);
            Assert.That(ServerCommandsService.CreateSyncRequest(state, GlobalContractsVersion.V1).ContractsVersion, Is.EqualTo(GlobalContractsVersion.V1));
        }
    }
}

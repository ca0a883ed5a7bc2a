// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): the cash server's state, its
// configuration, its connection and upgrade status, and the helpers the front-end's start and stop call.
using System;
using System.Collections.Generic;
using System.IO;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.Common.Services.DeliveryServices.Restrictions;
using Brarovo.Deployment;
using Brarovo.Framework.Common;

namespace Brarovo.CashServer.Services.Core
{
    public enum CashServerRoutine
    {
        Restaurant,
        FastFood,
        TableOrder,
        F7,
        BrarovoClient,
    }

    public enum ServerState
    {
        Stopped,
        Starting,
        Started,
        Stopping,
    }

    public enum LicensingModule
    {
        Front,
    }

    public delegate void ServerStateChangedHandler(string description, ServerState state, int timeout);

    public interface ICashServer
    {
        ServerState ServerState { get; }
        IServerInfo ServerInfo { get; }
        IUpdateTasksQueueManager UpdateTasksQueueManager { get; }
        event ServerStateChangedHandler OnServerStateChanged;
        void FlushVersionsToLog();
        void SaveServerInfo();
    }

    /// <summary>The stand-in cash server: stopped until <see cref="Start"/>, which reports Starting and then Started.
    /// Its information and update queue are plain objects (see <see cref="ServiceBag"/>).</summary>
    public sealed class LocalCashServer : ICashServer
    {
        public ServerState ServerState { get; private set; }
        public IServerInfo ServerInfo { get; } = ServiceBag.Create<IServerInfo>();
        public IUpdateTasksQueueManager UpdateTasksQueueManager { get; } = ServiceBag.Create<IUpdateTasksQueueManager>();
        public event ServerStateChangedHandler OnServerStateChanged;

        public void FlushVersionsToLog() { }

        public void SaveServerInfo() { }

        public void Start()
        {
            SetState(ServerState.Starting, "Starting");
            SetState(ServerState.Started, "Started");
        }

        private void SetState(ServerState state, string description)
        {
            ServerState = state;
            OnServerStateChanged?.Invoke(description, state, 0);
        }
    }

    public interface IServerInfo
    {
        IList<StartBookCashSums> StartBookCashSums { get; }
    }

    public class StartBookCashSums
    {
        public Guid CashRegisterId { get; set; }

        public decimal Sum { get; set; }
    }

    public interface IUpdateTasksQueueManager
    {
        /// <summary>Reports each attempt to send the queued changes to the server (true when it went through).</summary>
        IObservable<bool> SendToBrarovoServerObserver { get; }
    }
}

namespace Brarovo.CashServer.Services.Config
{
    using Brarovo.CashServer.Services.Core;
    using Brarovo.CashServer.Services.Data;

    /// <summary>Telemetry settings the server sends; unknown until the server has answered.</summary>
    public interface IRmsConfigService
    {
        bool? TelemetryEnabled { get; }
        Maybe<string> TelemetryCollectorEndpoint { get; }
    }

    public interface ICashServerConfig
    {
        bool CashRegisterStornoPerPosition { get; }
        DeploymentUpdate DeploymentUpdate { get; }
        bool EnableFrontStatus { get; }
        bool EnableKitchenKeyboard { get; }
        bool EnableMouseClickCount { get; }
        bool IsKDSTerminal { get; }
        string KDSTerminalUserCode { get; }
        int LogoutTime { get; }
        TimeSpan? MetricsSendingInterval { get; }
        int OrderEditTimeout { get; }
        bool PrintXReportOnOpenCashSession { get; }
        string ServerUrl { get; }
        bool ShowCancelButtonOnStart { get; }
        bool ShowMinimizeButton { get; }
        Guid TerminalId { get; }
    }

    public interface ICashServerDebugConfig
    {
        IReadOnlyDictionary<string, MagnetTrackData> Cards { get; }
        bool WindowMode { get; }
    }

    public interface ICafeSetupHolder
    {
        ICafeSetup Instance { get; }
    }

    public interface ICafeSetup
    {
        ICafeSessionSettings CafeSessionSettings { get; }
        string CountryPhoneCode { get; }
        InputRequisitesType InputRequisitesType { get; }
    }

    public interface ICafeSessionSettings
    {
        bool ConfirmEmployeeAttendancesOnSessionOpening { get; }
        bool ConfirmEmployeeAttendancesOnSessionClosing { get; }
        CafeSessionOpenPayInSetup PayInOnSessionOpen { get; }
    }

    public interface ICorporatedProps
    {
        Brarovo.Data.PersonalDataProcessingSettings PersonalDataProcessingSettings { get; }
    }

    public enum DeliveryInvoiceFormat
    {
        Roll,
        A4,
    }

    public interface IDeliverySettings
    {
        DeliveryInvoiceFormat DeliveryInvoiceFormat { get; }
        bool CreateDeliveryWithKitchenWorkload { get; }
        Guid DefaultCityId { get; }
    }

    public interface IGroupHolder
    {
        IGroup Current { get; }
    }

    public interface IKitchenSettings
    {
        KitchenProductsScreen DefaultScreen { get; }
        bool EnableKitchenProductsGroupingByStatus { get; }
        TimeSpan KitchenCloseDeletedDishPopUpDuration { get; }
        TimeSpan KitchenModifierAddedPopUpDuration { get; }
        void SetDefaultScreen(KitchenProductsScreen screen);
    }

    public interface IRestaurantDepartment
    {
        Guid Id { get; }
        IEgaisSettings EgaisSettings { get; }
    }

    public interface IEgaisSettings
    {
        IReadOnlyList<EgaisOrganizationSettings> Settings { get; }
    }

    /// <summary>The state alcohol system account of one organization of the department.</summary>
    public class EgaisOrganizationSettings
    {
    }

    public class CardReaderConfig
    {
    }

    public class ReaderDevicesConfig
    {
        public List<Framework.Common.CardProcessor.ReaderDevice> Devices { get; set; } = new List<Framework.Common.CardProcessor.ReaderDevice>();
    }
}

namespace Brarovo.CashServer.Services
{
    using Brarovo.CashServer.Services.Config;
    using Brarovo.CashServer.Services.Core;

    public interface IConfigService
    {
        ICafeSetupHolder CafeSetup { get; }
        bool CanEditOrderWithFiscalizationError { get; }
        CardReaderConfig CardReaderConfig { get; }
        ICashServerConfig CashServerConfig { get; }
        ICashServerDebugConfig CashServerDebugConfig { get; }
        ICorporatedProps CorporatedProps { get; }
        bool DebugMode { get; }
        IDeliveryRestrictions DeliveryRestrictions { get; }
        IDeliverySettings DeliverySettings { get; }
        bool DisallowAutoLogout { get; }
        IGroupHolder Group { get; }
        bool HideWindowOnStart { get; }
        IKitchenSettings KitchenSettings { get; }
        bool NeverConfirmPermission { get; }
        Data.Deliveries.DeliveryEditMode NewDeliveryInitialEditMode { get; }
        ReaderDevicesConfig ReaderDevicesConfig { get; }
        IRestaurantDepartment RestarauntDepartment { get; }
        CashServerRoutine Routine { get; }
        bool ShowProductSearchView { get; set; }
        bool UseAdvancedProductSearchDialog { get; set; }
        bool UseDeliveryIntervalsDateTimeDialog { get; set; }
    }
}

namespace Brarovo.CashServer.Services.Extensions
{
    using Brarovo.CashServer.Services.Config;

    public static class DeliveryInvoiceFormatExtensions
    {
        public static bool ShouldPrintA4DeliveryInvoice(this DeliveryInvoiceFormat format) => format == DeliveryInvoiceFormat.A4;
    }
}

namespace Brarovo.CashServer.Services.Upgrade
{
    public enum ServerUpgradeStatus
    {
        None,
        Downloading,
        DownloadFinished,
        ReadyToUpgrade,
        UpgradeAllowed,
    }
}

namespace Brarovo.CashServer.Services.ServiceProviders.ConnectionScanner
{
    public enum ConnectionStatus
    {
        Unknown,
        Ok,
        Failed,
    }

    public enum ConnectionResult
    {
        Success,
        BadVersion,
        Unavailable,
    }
}

namespace Brarovo.CashServer.SqlServerCompact
{
    /// <summary>Marks in the home folder whether the last run of the front-end ended in order.</summary>
    public static class CashServerInfoHelper
    {
        private static string MarkPath => Path.Combine(HomePathHelper.HomePath, "last-shutdown-correct");

        public static void SetLastShutdownIsCorrect()
        {
            Directory.CreateDirectory(HomePathHelper.HomePath);
            File.WriteAllText(MarkPath, DateTime.Now.ToString("o"));
        }
    }

    public interface ISqlCeToSQLiteMigrator
    {
    }

    /// <summary>Moves an old SQL Server Compact database to SQLite; there is no such database here.</summary>
    public class SqlCeToSQLiteMigrator : ISqlCeToSQLiteMigrator
    {
    }
}

namespace Brarovo.CashServer.Util
{
    public static class FrontConfigFilePaths
    {
        public static string Log => Path.Combine(HomePathHelper.HomePath, "log4net.config");
    }
}

namespace Brarovo.CashServer.Data
{
    /// <summary>The legal details of the company running the terminal.</summary>
    public class FrontCorporatedProperties
    {
        public static FrontCorporatedProperties Instance { get; } = new FrontCorporatedProperties();

        public string CompanyName { get; set; }

        public string LegalName { get; set; }

        public Brarovo.Data.PersonalDataProcessingSettings PersonalDataProcessingSettings { get; set; } = new Brarovo.Data.PersonalDataProcessingSettings();
    }
}

/*
 * Prepares the plugin environment once for every test in this namespace. It registers an IPC
 * channel, connects to the hosting service and initialises PluginContext with its services. It
 * then authenticates and starts an external fiscal register through a sample factory. Next it
 * opens the personal and cafe sessions and sets the cleanup action that test fixtures run.
 * Everything that touches PluginContext.Operations depends on this order.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;

using NUnit.Framework;

using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Devices;
using Brarovo.Front.Api.Ipc;
using Brarovo.Front.Api.Tests.Framework;

namespace Brarovo.Front.Api.FiscalPrecheque
{
    /// <summary>
    /// As an NUnit SetUpFixture, Init runs before any fixture in this namespace or the nested
    /// NotificationTests namespace, and TearDown runs after all of them.
    /// </summary>
    [SetUpFixture]
    public sealed class ServiceProvider
    {
        private const int LicenseModuleId = 21005918;
        private ICredentials adminCredentials;
        /// <summary>
        /// Static so that GetCashRegister can hand the register to tests without an instance of
        /// this class.
        /// </summary>
        private static SampleCashRegister cashRegister;
        private SampleCashRegisterFactory cashRegisterFactory;

        [OneTimeSetUp]
        public void Init()
        {
            //Создать и зарегистрировать канал IPC для обмена данными между тестируемыми методами API и фоновым плагином Brarovo.Front.Api.Tests
            RemotingHelper.CreateAndRegisterIpcChannel(this.GetType().Assembly.GetName().Name, true);

            //Установить соединение с плагином-хостом Brarovo.Front.Api.Service через IPluginHostingService и получить от него сервисы плагина
            var pluginService = GetRemoteObjectProxy<IPluginHostingService>(GetServiceUri()).Connect(
                Process.GetCurrentProcess().Id,
                LicenseModuleId,
                Assembly.GetExecutingAssembly().GetName().Name,
                Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                new DummyShutdownSignal());

            // PluginContext.Initialize must come before any PluginContext.Operations call below;
            // the callback passed second throws NotSupportedException whenever it is invoked.
            PluginContext.Initialize(pluginService.ServiceProvider,
                                     () => { throw new NotSupportedException(); },
                                     new Logger());

            adminCredentials = PluginContext.Operations.AuthenticateByPin("777");
            // Default credentials start the cash register, while the admin credentials open the
            // sessions.
            var defaultCredentials = PluginContext.Operations.GetDefaultCredentials();
            
            #region StartCashRegister

            this.cashRegisterFactory = new SampleCashRegisterFactory();
            // The factory is registered before the register is started, and its SampleCashRegister
            // is read only after the start; the assert confirms it was set.
            PluginContext.Operations.RegisterCashRegisterFactory(cashRegisterFactory);

            // выбираем внешний фискальный регистратор
            var cashReg = PluginContext.Operations.GetCashRegisterInfos().First(i => i.FriendlyName == "Внешний фискальный регистратор");

            // запускаем фискальник 
            PluginContext.Operations.CashRegisterStart(cashReg, defaultCredentials);

            cashRegister = cashRegisterFactory.SampleCashRegister;
            Assert.NotNull(cashRegister);

            #endregion

            // открываем личную смену
            PluginContext.Operations.OpenPersonalSession(adminCredentials);
            CommonMethods.CheckIsCafeSessionClosedAndOpenIt(adminCredentials);

            // Stored on the shared static TestFixtureBase.CleanupAction, so every fixture deriving
            // from it gets the same open-order cleanup.
            TestFixtureBase.CleanupAction = CommonMethods.CleanOpenedOrders;
        }

        [OneTimeTearDown]
        public void TearDown()
        {
            PluginContext.Uninitialize();
        }

        private static T GetRemoteObjectProxy<T>(string url)
        {
            return (T)RemotingServices.Connect(typeof(T), url);
        }

        /// <summary>
        /// Returns null if Init has not run yet.
        /// </summary>
        public static SampleCashRegister GetCashRegister()
        {
            return cashRegister;
        }

        private static string GetServiceUri()
        {
            const string objectUriTemplate = "v{0}/PluginHostingService";
            var objectUri = string.Format(objectUriTemplate, typeof(IPluginHostingService).Assembly.GetName().Version);
            var uriBuilder = new UriBuilder(
                "ipc",
                "Brarovo.Front.Api.Service",
                -1,
                objectUri);
            // Port -1 tells UriBuilder to leave the port out, giving an ipc-scheme URI of host
            // name plus versioned path.
            return uriBuilder.ToString();
        }
    }
}

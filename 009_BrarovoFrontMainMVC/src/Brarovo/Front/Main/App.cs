using System;
using System.Windows;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;

namespace Brarovo.Front.Main
{
    /// <summary>
    /// The WPF application the host starts: shows the splash until the main window is loaded, makes the main controller
    /// the application's one, hands it the window and the unhandled errors, and goes to the start screen.
    /// </summary>
    internal sealed class App : Application
    {
        private readonly MainController mainController;
        private readonly SplashScreenService splashScreen;
        private readonly ICookedProductsModel cookedProducts;

        public App(IMainController mainController, SplashScreenService splashScreen, ICookedProductsModel cookedProducts)
        {
            // Work marshalled to the UI from other threads goes to this application's thread.
            UiDispatcher.Initialize(Dispatcher);
            this.mainController = (MainController)mainController;
            this.splashScreen = splashScreen;
            this.cookedProducts = cookedProducts;
            // Shown before the host creates the main window; hidden when that window has loaded.
            splashScreen.Show();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            MainControllerInstance.Instance = mainController;
            DispatcherUnhandledException += mainController.UnhandledExceptionEventHandler;
            AppDomain.CurrentDomain.UnhandledException += mainController.CurrentDomain_UnhandledException;

            var window = (MainWindow)MainWindow;
            mainController.SetMainWindow(window);
            window.SetCookedProductsModel(cookedProducts);
            // Enters the loading screen; the cash server's start then leads to the login screen.
            mainController.GoToStart();
        }

        internal void OnMainWindowLoaded()
        {
            splashScreen.Hide();
        }
    }
}

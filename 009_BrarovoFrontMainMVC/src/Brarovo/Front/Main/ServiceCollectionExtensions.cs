/*
 * Registers the main UI graph: the view, model and controller factories, the models, and singleton
 * services for the main controller, printing, user interaction, application helper, cash reports,
 * database migration, images and remoting. Several base interfaces are registered as forwards, so
 * they resolve to the same singleton as their derived interface.
 */
using Microsoft.Extensions.DependencyInjection;
using Brarovo.Common.Ui.Helpers;
using Brarovo.Framework.Common;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Controllers;
using Brarovo.Front.Main.MVC;
using Brarovo.Front.Model;
using Brarovo.Front.Views;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.SqlServerCompact;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.CashServer.Cheques;

namespace Brarovo.Front.Main
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// The flag is captured by the WpfApplicationHelper factory, so it takes effect when that
        /// helper is first resolved, not at registration time.
        /// </summary>
        public static IServiceCollection RegisterMainUi(this IServiceCollection services, bool useUiAutomationPeer)
        {
            // The IPrintManagerCore forward may come before IPrintManager because its factory
            // resolves lazily. The controller, print-manager and image forwards each return the
            // existing singleton instead of creating a second one.
            return services
                .RegisterViewFactory()
                .RegisterModelFactory()
                .RegisterControllerFactory()
                .RegisterModels()
                .AddSingleton<IMainController, MainController>()
                .AddSingleton<IMainControllerBase>(provider => provider.GetService<IMainController>())
                .AddSingleton<IPrintManagerCore>(provider => provider.GetService<IPrintManager>())
                .AddSingleton<IPrintManager, PrintManager>()
                .AddSingleton<IUserInteractionService, UserInteractionService>()
                .AddSingleton<IApplicationHelper>(x => new WpfApplicationHelper(useUiAutomationPeer))
                .AddSingleton<IReportCashChequeService, ReportCashChequeService>()
                .AddSingleton<ISqlCeToSQLiteMigrator, SqlCeToSQLiteMigrator>()
                .AddSingleton<IImageHelper, ImageHelper>()
                .AddSingleton<IImageResizer>(provider => provider.GetService<IImageHelper>())
                .AddSingleton<IRemotingHelper, RemotingHelper>();
        }
    }
}

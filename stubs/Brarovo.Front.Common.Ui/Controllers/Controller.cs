// Stand-in for the product's controllers entry point (Brarovo.Front.Controllers.Core): the controller factory hands out
// plain controllers (PropertyBag); its registration puts the factory into the host's services; the view manager and the
// print manager are the ones the host's services hold.
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Model;
using Microsoft.Extensions.DependencyInjection;

namespace Brarovo.Front.Controllers.Core
{
    public static class Controller
    {
        private static IControllerFactory controllers;

        public static IViewManager ViewManager => DiHelper.Container.Resolve<IViewManager>();

        public static IPrintManager PrintManager => DiHelper.Container.Resolve<IPrintManager>();

        public static IControllerFactory Controllers
        {
            get { return controllers ?? (controllers = PropertyBag.Create<IControllerFactory>(new ControllerFactoryMethods())); }
        }
    }
}

namespace Brarovo.Front.Controllers
{
    /// <summary>The controller factory's methods whose callers need the controller class itself.</summary>
    internal sealed class ControllerFactoryMethods
    {
        public CurrentOrders.CurrentClosedOrdersController GetCurrentClosedOrders(
            Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders.ICurrentClosedOrdersModel model)
            => new CurrentOrders.CurrentClosedOrdersController(model);
    }

    public static class ControllerServiceCollectionExtensions
    {
        public static IServiceCollection RegisterControllerFactory(this IServiceCollection services)
            => services.AddSingleton(_ => Core.Controller.Controllers);
    }
}

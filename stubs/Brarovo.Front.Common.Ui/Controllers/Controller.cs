// Stand-in for the product's controllers entry point (Brarovo.Front.Controllers.Core): the controller factory hands out
// plain controllers (PropertyBag).
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Model;

namespace Brarovo.Front.Controllers.Core
{
    public static class Controller
    {
        private static IControllerFactory controllers;

        public static IControllerFactory Controllers
        {
            get { return controllers ?? (controllers = PropertyBag.Create<IControllerFactory>()); }
        }
    }
}

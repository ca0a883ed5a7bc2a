// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using Brarovo.Front.Controllers.Core.Interfaces;
using System;

namespace Brarovo.Front.Controllers.Core
{
    public static class Controller
    {
        public static IControllerFactory Controllers { get; set; }
    }
}

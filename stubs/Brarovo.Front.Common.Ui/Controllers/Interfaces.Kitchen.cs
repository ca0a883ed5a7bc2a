// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using System;

namespace Brarovo.Front.Controllers.Interfaces.Kitchen
{
    public interface IKitchenScreenController : IDisposable { }
}

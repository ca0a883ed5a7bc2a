// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using System;

namespace Brarovo.Front.Controllers.Interfaces.VoIP
{
    public interface IOrderEditController : IDisposable, IKeyboardController
    {
        void FastCancelOpenedOrder(OrderCancelInfo orderCancelInfo);
        IDisposable SuspendExternalOrderEdit();
        IDisposable SuspendUpdatesByTimer();
    }
    public interface IPbxAllowedScreenState { }
    public interface IReserveEditController : IDisposable
    {
        void Init();
    }
}

// Stand-in for the product's controllers (Brarovo.Front.Controllers) that the states create themselves or cast to:
// plain controllers that handle no input of their own.
using System;
using System.Windows.Input;
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CurrentOrders;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.FrontStatus;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Keyboard;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Controllers.Interfaces;

namespace Brarovo.Front.Controllers
{
    public class ExtendedNumericInputController : IDisposable
    {
        public ExtendedNumericInputController(IExtendedNumericInputModel model, IPopup popup, IInputObservable inputEvents)
        {
        }

        public void Dispose() { }
    }

    public class KeyboardInputController : IDisposable
    {
        public KeyboardInputController(IKeyboardModel model, IPopup popup, IInputObservable inputEvents)
        {
        }

        public void Dispose() { }
    }
}

namespace Brarovo.Front.Controllers.Core.Interfaces
{
    public class ErrorReportFormController : IKeyboardController
    {
        public ErrorReportFormController(IErrorReportFormModel model, IPopup popup)
        {
        }

        public void HandleKeyPress(KeyEventArgs e) { }

        public void Dispose() { }
    }
}

namespace Brarovo.Front.Controllers.CurrentOrders
{
    public class CurrentClosedOrdersController : IDisposable
    {
        public CurrentClosedOrdersController(ICurrentClosedOrdersModel model)
        {
        }

        /// <summary>The plain controller holds no order list of its own to read again.</summary>
        public void UpdateOrders() { }

        public void Dispose() { }
    }
}

/*
 * Generic message box popup around a model supplied by the caller, also exposed through the
 * non-generic IMessageBoxModel. Enter adds a barcode controller when the model supports barcodes,
 * then a keyboard controller and an auto-closing controller. The popup's result is cast to
 * TResult.
 */
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class MessageBoxState<TResult> : PopupState<TResult>, IMessageBoxState
    {
        private readonly IMessageBoxModel<TResult> model;
        public MessageBoxState(IMessageBoxModel<TResult> model)
        {
            if (model == null)
                throw new System.ArgumentNullException(nameof(model));

            this.model = model;
        }

        public IMessageBoxModel Model => model;

        public override View Enter(IPopup popup)
        {
            if (model is IBarcodeMessageBoxModel barcodeModel)
            {
                AddDisposable(ViewState.ControllerFactory.GetBarcodeMessageBox(barcodeModel, InputEvents, popup));
            }
            RegisterKeyboardController(ViewState.ControllerFactory.GetMessageBoxKeyboard(popup));
            AddDisposable(ViewState.ControllerFactory.GetMessageBoxAutoClosing(popup, model));
            return ViewState.GetView<MessageBoxView>(model);
        }

        protected override TResult ConvertResult(object result)
        {
            // A null result becomes default(TResult), for example false for bool or null for a
            // reference type; a non-null result of another type throws InvalidCastException.
            return result != null ? (TResult)result : default(TResult);
        }
    }
}

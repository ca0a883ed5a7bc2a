/*
 * Popup state for the BraratroCard51 authentication screen. Enter builds the model and the
 * controller, ties both to the state's disposables, and hands the state's InputEvents to the
 * controller. The popup result is cast directly to AuthorizationData.
 */
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>
    /// Состояние экрана аутентификации
    /// </summary>
    internal sealed class BraratroCard51AuthState : PopupState<AuthorizationData>
    {
        private IBraratroCard51AuthModel model;

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // Unlike the photo variant, the model is created on each Enter and disposed with the
            // state.
            model = AddDisposable(ViewState.ModelFactory.GetBraratroCard51Auth());

            AddDisposable(ViewState.ControllerFactory.GetBraratroCard51Auth(model, popup, this.InputEvents));

            return ViewState.GetView<BraratroCard51AuthView>(model);
        }

        /// <inheritdoc />
        protected override AuthorizationData ConvertResult(object result)
        {
            // This is a hard cast: a result of another type throws InvalidCastException, while
            // null passes through as null.
            return (AuthorizationData)result;
        }
    }
}

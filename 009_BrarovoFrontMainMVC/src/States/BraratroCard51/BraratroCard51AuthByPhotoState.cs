/*
 * Popup state for the BraratroCard51 photo authentication screen. The constructor builds the model
 * once, so it lives as long as this state object. Each Enter then wires a controller to that model
 * and the popup and returns the view bound to the model. The popup result becomes
 * AuthorizationData through a soft cast, so a result of any other type yields null.
 */
using Brarovo.CashServer.Services.Data.BraratroCard51;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.BraratroCard51;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>
    /// Состояние экрана аутентификации с помощью фотографии
    /// </summary>
    internal sealed class BraratroCard51AuthByPhotoState : PopupState<AuthorizationData>
    {
        private readonly IBraratroCard51AuthByPhotoModel model;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="createGuestIfNotFound">Создать профиль для гостя, если аккаунт не найден</param>
        public BraratroCard51AuthByPhotoState(bool createGuestIfNotFound)
        {
            // The model is built here rather than in Enter and is not passed to AddDisposable, so
            // the state does not dispose it.
            this.model = ViewState.ModelFactory.GetBraratroCard51AuthByPhoto(createGuestIfNotFound);
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // The controller is tied to the state's disposables, so it is released together with
            // the state.
            AddDisposable(ViewState.ControllerFactory.GetBraratroCard51AuthByPhoto(model, popup));

            return ViewState.GetView<BraratroCard51AuthByPhotoView>(model);
        }

        /// <inheritdoc />
        protected override AuthorizationData ConvertResult(object result) => result as AuthorizationData;
    }
}

/*
 * Base class for full-screen kitchen product states, licensed by module 1200. BeforeEnterOverride
 * takes the shared all-products model from its wrapper and arranges for its release. It also
 * switches on cooking time notifications and suspends both the logout timer and new-message
 * notifications, and the state's disposables undo all of this. Enter asks the subclass for the
 * model, the screen controller and the keyboard controller, in that order. AfterEnter then
 * disables going back, resets the selection, saves the screen kind as the default kitchen screen
 * and stops the telemetry activity.
 */
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Kitchen;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Products.Menus;
using Brarovo.Front.Common.Ui.Resources;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Controllers.Interfaces.Kitchen;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Disposables;
using Brarovo.Telemetry;

namespace Brarovo.Front.Main.MVC.States.Kitchen
{
    /// <summary>
    /// Состояния экранов отображения продуктов кухни
    /// </summary>
    internal abstract class KitchenProductsStateBase<TView, TModel> : ScreenState, ILicensableState
        where TView : View, new() where TModel : class, IKitchenProductsBaseModel
    {
        /// <summary>
        /// This field is set in Enter, and AfterEnter calls ResetSelection on it, so Enter must run
        /// first.
        /// </summary>
        private TModel model;
        /// <summary>
        /// This field is set in BeforeEnterOverride and read in Enter, so it is null until entry
        /// begins.
        /// </summary>
        private IAllKitchenProductsModel allKitchenProducts;
        
        /// <summary>
        /// Вид кухонного экрана продуктов
        /// </summary>
        protected abstract KitchenProductsScreen ScreenKind { get; }

        /// <summary>
        /// Создать модель экрана кухни продуктов
        /// </summary>
        protected abstract TModel CreateModel(IAllKitchenProductsModel allKitchenProductsModel);

        /// <summary>
        /// Создать контроллер ввода с клавиатуры для экрана кухни продуктов
        /// </summary>
        protected abstract IKeyboardController CreateKeyboardController(TModel model, IKitchenScreenController controller);

        /// <summary>
        /// Создать контроллер экрана кухни продуктов
        /// </summary>
        protected abstract IKitchenScreenController CreateController(TModel model);

        /// <inheritdoc />
        public IEnumerable<int> LicenseModuleIds
        {
            // The only license module id is 1200, the same number KitchenFutureOrdersItemsState
            // passes when it asks for a license connection.
            get { yield return 1200; }
        }

        /// <inheritdoc />
        protected sealed override bool BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // Each GetModel here is balanced by the ReleaseModel registered below, which runs when
            // the state's disposables are disposed.
            allKitchenProducts = ViewState.ModelFactory.GetAllKitchenProductsWrapper().GetModel();
            AddDisposable(ViewState.ControllerFactory.CookingTimeModeNotifications.SwitchOn(allKitchenProducts));

            // The wrapper is fetched again inside the lambda rather than captured, so the release
            // goes to whatever GetAllKitchenProductsWrapper returns at disposal time.
            AddDisposable(Disposable.Create(() => ViewState.ModelFactory.GetAllKitchenProductsWrapper().ReleaseModel()));

            // The logout timer and message notifications stay suspended only while the state's
            // disposables are alive.
            AddDisposable(MainControllerInstance.Instance.SuspendLogoutTimer());
            AddDisposable(ViewState.ModelFactory.NewMessages.SuspendNotifications());

            return true;
        }

        /// <inheritdoc />
        public sealed override void Enter()
        {
            KitchenResourceManager.EnsureResourcesLoaded();

            // The model is created first because both controllers need it. The screen controller
            // comes before the keyboard controller, which receives it as an argument.
            model = AddDisposable(CreateModel(allKitchenProducts));

            var controller = AddDisposable(CreateController(model));
            
            // The keyboard controller is registered rather than disposed directly, unlike the
            // screen controller above it.
            RegisterKeyboardController(CreateKeyboardController(model, controller));

            AddDisposable(ViewState.ControllerFactory.GetKitchenBeepNotification(allKitchenProducts));
            // The inner AddDisposable returns the price provider, so it can be passed on and still
            // be disposed with the state.
            AddDisposable(ViewState.ControllerFactory.GetProductAssemblyChart(AddDisposable(ViewState.ModelFactory.GetProductPriceProvider())));

            View = ViewState.ViewFactory.GetView<TView>(model);
        }

        /// <inheritdoc />
        public sealed override void AfterEnter()
        {
            base.AfterEnter();

            // Going back is disabled after base.AfterEnter has run.
            DisableGoBack();
            
            model.ResetSelection();

            // Saved on every entry, so the kitchen screen entered most recently becomes the
            // default.
            ViewState.Services.Config.KitchenSettings.SetDefaultScreen(ScreenKind);

            // This ends the named telemetry activity with Ok status once the screen has fully
            // entered.
            BrarovoActivity.StopActivityByName("ShowKitchenProductsScreen", ActivityStatusCode.Ok, null);
        }
    }
}

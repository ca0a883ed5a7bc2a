using System;
using Brarovo.Common.Ui.Logic;
using Brarovo.Data;
using Brarovo.Data.Properties;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Deliveries;
using Brarovo.Front.Controllers.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;
using Brarovo.CashServer.Services.Extensions;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Состояние 'Экран доставок'
    /// </summary>
    internal sealed class DeliveriesScreenState : DeliveryStateBase, ITapiAllowedScreenState
    {
        IDeliveriesScreenController controller;

        bool shouldDisableGoBack;

        readonly bool resetSearchStringAndDataPeriod;
        readonly bool disableGoBack;
        private readonly ProblemDeliveriesFilterInfo problemDeliveriesFilterInfo;

        DeliveriesScreenState(bool resetSearchStringAndDataPeriod, bool disableGoBack, ProblemDeliveriesFilterInfo problemDeliveriesFilterInfo)
        {
            this.resetSearchStringAndDataPeriod = resetSearchStringAndDataPeriod;
            this.disableGoBack = disableGoBack;
            this.problemDeliveriesFilterInfo = problemDeliveriesFilterInfo;
        }

        /// <summary>
        /// Regular entry to the delivery list without a problem-deliveries filter.
        /// </summary>
        public static DeliveriesScreenState Create(bool resetSearchStringAndDataPeriod, bool disableGoBack)
        {
            return new DeliveriesScreenState(resetSearchStringAndDataPeriod, disableGoBack, problemDeliveriesFilterInfo: null);
        }

        /// <summary>
        /// The problem-deliveries entry always resets the search string and period so that only the
        /// filter applies, and it always keeps the back button enabled.
        /// </summary>
        public static DeliveriesScreenState CreateForProblemDeliveries(ProblemDeliveriesFilterInfo problemDeliveriesFilterInfo)
        {
            if(problemDeliveriesFilterInfo == null)
                throw new ArgumentNullException("problemDeliveriesFilterInfo");

            return new DeliveriesScreenState(resetSearchStringAndDataPeriod: true, disableGoBack: false, problemDeliveriesFilterInfo: problemDeliveriesFilterInfo);
        }

        /// <summary>
        /// Подготовка и проверки перед входом в состояние 'Экран доставок'.
        /// </summary>
        protected override Boolean BeforeEnterOverride(IScreenState oldState, bool navigatingBackward)
        {
            // При входе на экран пользователь обязательно должен иметь права на утверждение, закрытие,
            // редактирование или отмену заказов доставок
            if (!ViewState.ModelFactory.ActiveSession.CurrentUser.AllowedAny(Permission.CAN_EDIT_DELIVERY,
                Permission.CAN_APPROVE_DELIVERY,
                Permission.CAN_CLOSE_DELIVERY,
                Permission.DELIVERY_CANCEL_DELIVERY_ORDER,
                Permission.CAN_SET_ACTUAL_DELIVERY_TIME))
            {
                return false;
            }

            // Проверить, что кэш актуальных данных для 'Экрана доставок' корректно заполнен
            if (!CheckDataInitialized())
                return false;

            // Если переходим на экран курьеров при внесении наличных с 'Экрана закрытия кафе',
            // отключить кнопку 'Назад' на 'Экране курьеров'
            shouldDisableGoBack = oldState is CloseCafeSessionState || disableGoBack;

            return true;
        }

        /// <summary>
        /// Войти в состояние 'Экран доставок'.
        /// </summary>
        public override void Enter()
        {
            base.Enter();

            var model = ViewState.ModelFactory.Deliveries;
            model.CanEditOrderWithFiscalizationErrorSetting = ViewState.Services.Config.CanEditOrderWithFiscalizationError;
            // The controller is kept in a field only until AfterEnter loads the data; it is
            // disposed through AddDisposable, not through the field.
            controller = ViewState.ControllerFactory.GetDeliveriesList(model);
            AddDisposable(controller);
            ExternalUiOperations = AddDisposable(ViewState.ControllerFactory.GetExternalUiOperations());
            View = ViewState.ViewFactory.GetView<DeliveriesScreenView>(model);
        }

        /// <summary>
        /// Завершить обработку состояния.
        /// </summary>
        public override void AfterEnter()
        {
            // Если переходим на экран курьеров при внесении наличных с 'Экрана закрытия кафе',
            // отключить кнопку 'Назад' на 'Экране курьеров'
            if (shouldDisableGoBack)
            {
                ScreenState.DisableGoBack();
            }

            // The initial load runs after the view is shown, so the search reset and problem
            // filter apply to the list that is visible.
            controller.InitialLoadData(resetSearchStringAndDataPeriod, problemDeliveriesFilterInfo);
            // The reference is cleared so that the state no longer uses the controller after the
            // first load.
            controller = null;
        }

        /// <summary>
        /// Проверить, что данные для 'Экрана доставок' инициализированы
        /// </summary>
        private static Boolean CheckDataInitialized()
        {
            var deliveryRestrictions = ViewState.Services.Config.DeliveryRestrictions;
            var autoAdditionSettings = ViewState.Services.AutoAdditionSettings.TryGetAdditionSettings();
            
            if (deliveryRestrictions == null || autoAdditionSettings == null)
            {
                ViewState.ViewManager.MessageBox.ShowOk(Resources.BraratroDeliveryDemandsFirstReplication, BrdLocalResources.Error);
                return false;
            }

            return true;
        }

        public override void NotifyScreenChanged()
        {
            ViewState.Services.ApiExtensions.Notifications.NotifyOnDeliveriesScreenChanged();
        }
    }
}

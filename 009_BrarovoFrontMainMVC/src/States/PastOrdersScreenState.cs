/*
 * Shows a popup listing recent orders, for browsing or for selection. The constructor builds the
 * model from the search number, the closed orders and the past orders. Enter creates the
 * controller and the view on that model. ConvertResult returns the chosen order model or null.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Common;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран со списком последних заказов
    /// </summary>
    internal sealed class PastOrdersScreenState : PopupState<IClosedOrderBaseModel>
    {
        private readonly IPastOrdersModel model;

        public PastOrdersScreenState(int searchNumber, IEnumerable<IClosedOrderInfoModel> closedOrders, IEnumerable<IPastOrderModel> pastOrders, bool selectionMode)
        {
            // Only closedOrders is checked; pastOrders is passed to the model factory as given.
            if (closedOrders == null)
            {
                throw new ArgumentNullException(nameof(closedOrders));
            }

            // The model is built once in the constructor and registered for disposal, not rebuilt
            // on each Enter.
            model = AddDisposable(ViewState.ModelFactory.GetPastOrders(searchNumber, closedOrders, pastOrders, selectionMode));
        }

        public override View Enter(IPopup popup)
        {
            AddDisposable(ViewState.ControllerFactory.GetPastOrdersScreen(model, popup));
            return ViewState.GetView<PastOrdersScreenView>(model);
        }

        protected override IClosedOrderBaseModel ConvertResult(object result)
        {
            // Any result that is not an IClosedOrderBaseModel, including null, gives null.
            return result as IClosedOrderBaseModel;
        }
    }
}

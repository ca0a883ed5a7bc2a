/*
 * Shows a popup for paying money into or out of the cash register within a given cafe session.
 * BeforeEnter refuses entry, with an error message, unless the session can be used and is still
 * the register's current session. Enter builds the model and controller and suspends the logout
 * timer. ConvertResult returns the entered amount only on an OK result.
 */
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Экран внесения/выдачи денег в кассу.
    /// </summary>
    internal sealed class PayInOutState : PopupState<decimal?>
    {
        private readonly IPayInOutType payInOutType;
        private readonly ICafeSession cafeSession;
        private readonly IUser counteragent;
        private readonly bool needCounteragentApprove;
        private readonly bool isWaiterDebt;
        private readonly decimal exactSum;
        private readonly decimal? limitSum;
        private readonly string infoText;

        /// <summary>
        /// Set in Enter and read by ConvertResult.
        /// </summary>
        private IPayInOutModel model;

        /// <summary>
        /// No argument is checked. cafeSession is dereferenced first in BeforeEnter.
        /// </summary>
        public PayInOutState(IPayInOutType payInOutType, ICafeSession cafeSession, IUser counteragent, bool needCounteragentApprove, bool isWaiterDebt, decimal exactSum, string infoText, decimal? limitSum)
        {
            this.infoText = infoText;
            this.exactSum = exactSum;
            this.limitSum = limitSum;
            this.isWaiterDebt = isWaiterDebt;
            this.needCounteragentApprove = needCounteragentApprove;
            this.counteragent = counteragent;
            this.cafeSession = cafeSession;
            this.payInOutType = payInOutType;
        }

        public override bool BeforeEnter()
        {
            // The base checks run first, and refusal by the base stops entry before the session is
            // touched.
            if (!base.BeforeEnter())
            {
                return false;
            }

            // A null result means the session cannot be used, so an error is shown and entry is
            // refused.
            var cafeSessionDisposable = ViewState.Services.CafeSessions.TryUseCafeSession(cafeSession.CashRegister);
            if (cafeSessionDisposable == null)
            {
                ViewState.MessageBox.ShowError(
                    AdditionalOperationsLocalResources.CafeSessionIsClosed);
                return false;
            }

            // The usage is registered with the state so it is kept while the popup is open.
            AddDisposable(cafeSessionDisposable);

            // Если кассовую смену закрыли и открыли новую, текущая смена кассы уже не совпадает с переданной.
            if (cafeSession != ViewState.Services.CafeSessions[cafeSession.CashRegister])
            {
                // Example: if the passed session was closed and a new one opened on the same
                // register, the indexer returns the new session, and the error shows the passed
                // session's Number.
                ViewState.MessageBox.ShowError(
                    string.Format(AdditionalOperationsLocalResources.CafeSessionIsClosedFormat, cafeSession.Number));
                return false;
            }

            return true;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetPayInOut(payInOutType, cafeSession, counteragent, needCounteragentApprove, exactSum, infoText));
            // isWaiterDebt and limitSum go only to the controller, while exactSum and infoText go
            // only to the model.
            AddDisposable(ViewState.ControllerFactory.GetPayInOut(model, popup, isWaiterDebt, limitSum));
            // The timer suspension is added as a disposable, so it lasts as long as the state's
            // other disposables.
            AddDisposable(MainControllerInstance.Instance.SuspendLogoutTimer());
            return ViewState.GetView<PayInOutView>(model);
        }

        protected override decimal? ConvertResult(object result)
        {
            // On an OK result the value is read from the model's MoneyNumpadState; any other
            // result gives null.
            return IsDialogResultOk(result) ? model.MoneyNumpadState.DecimalValue : (decimal?)null;
        }
    }
}

/*
 * Runs the BraratroCard5 guest verification popup. The constructor captures the order, phone
 * number, current code and re-request timeout. Enter turns them into a verification model with a
 * controller bound to the popup. The popup's result is reduced to a yes or no outcome.
 */
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>State: guest authorization via braratroCard5</summary>
    internal sealed class BraratroCard5VerificationState : PopupState<bool>
    {
        /// <summary>Current order</summary>
        private readonly IBaseOrder order;

        /// <summary>Phone number with braratroCard5 authorization</summary>
        private readonly string phoneNumber;

        /// <summary>Current verification code</summary>
        private readonly string currentVerificationCode;

        /// <summary>Initial timeout in seconds before re-request verification code</summary>
        private readonly int initialTimeoutSec;

        public BraratroCard5VerificationState(IBaseOrder order, string phoneNumber, string currentVerificationCode, int initialTimeoutSec)
        {
            this.order = order;
            this.phoneNumber = phoneNumber;
            this.currentVerificationCode = currentVerificationCode;
            this.initialTimeoutSec = initialTimeoutSec;
        }

        public override View Enter(IPopup popup)
        {
            // All four captured values go to the model factory unchecked, so a null phone number
            // or a zero timeout reaches the model as is.
            var verificationModel = AddDisposable(ViewState.ModelFactory.GetBraratroCard5Verification(order, phoneNumber, currentVerificationCode, initialTimeoutSec));
            AddDisposable(ViewState.ControllerFactory.GetBraratroCard5Verification(verificationModel, popup));

            return ViewState.GetView<BraratroCard5VerificationView>(verificationModel);
        }
        
        protected override bool ConvertResult(object result)
        {
            // A null result maps to false, so only an explicit true counts as verified; a non-null
            // value that isn't a bool throws on the cast.
            return (bool?) result ?? false;
        }

    }
}

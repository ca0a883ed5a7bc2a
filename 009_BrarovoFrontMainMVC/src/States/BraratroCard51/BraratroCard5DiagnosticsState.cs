/*
 * Displays a read-only popup with the BraratroCard5 support diagnostics for the POS. The POS state
 * passed in goes straight to the view, with no model or controller.
 */
using System;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>State: Diagnostics of BraratroCard5 support state for POS.</summary>
    internal sealed class BraratroCard5DiagnosticsState : PopupState
    {
        private readonly BraratroCard5PosState posState;

        public BraratroCard5DiagnosticsState(BraratroCard5PosState posState)
        {
            // Null is rejected at construction, so Enter always has a POS state to hand to the
            // view.
            if (posState == null)
                throw new ArgumentNullException(nameof(posState));

            this.posState = posState;
        }

        public override View Enter(IPopup popup)
        {
            return ViewState.GetView<BraratroCard5DiagnosticsView>(posState);
        }
    }
}

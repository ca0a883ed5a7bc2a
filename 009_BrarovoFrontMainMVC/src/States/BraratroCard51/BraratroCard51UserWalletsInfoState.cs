/*
 * Read-only popup state that shows BraratroCard51 user wallet information. The constructor rejects
 * a null UserWalletsInfo. Enter builds the model from it and returns the view, with no controller
 * and no result conversion.
 */
using System;
using Brarovo.CashServer.Services.Data.BraratroCard51.Contracts;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.BraratroCard51;

namespace Brarovo.Front.Main.MVC.States.BraratroCard51
{
    /// <summary>
    /// Состояние экрана <see cref="BraratroCard51UserWalletsInfoView"/>
    /// </summary>
    internal sealed class BraratroCard51UserWalletsInfoState : PopupState
    {
        private readonly UserWalletsInfo userWalletsInfo;

        public BraratroCard51UserWalletsInfoState(UserWalletsInfo userWalletsInfo)
        {
            // Checking here makes missing info fail when the state is constructed, not when the
            // popup opens.
            if (userWalletsInfo == null)
                throw new ArgumentNullException(nameof(userWalletsInfo));

            this.userWalletsInfo = userWalletsInfo;
        }

        /// <inheritdoc />
        public override View Enter(IPopup popup)
        {
            // The model is created on every Enter and is not added to the disposables.
            return ViewState.GetView<BraratroCard51UserWalletsInfoView>(ViewState.ModelFactory.GetBraratroCard51UserWalletsInfo(this.userWalletsInfo));
        }
    }
}

/*
 * Shows a popup that asks for a user with the given permissions and turns the confirmed
 * authorization into auth data. Enter builds the permissions model from the constructor arguments
 * and attaches a keyboard controller. ConvertResult reads only the model's AuthCard, ignoring the
 * raw popup result.
 */
using System.Collections.Generic;
using Brarovo.CashServer.Services.Data;
using Brarovo.Common.Ui.MvcFramework;
using Brarovo.Data;
using Brarovo.CashServer.Services;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;

using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class PermissionsState : PopupState<IAuthData>
    {
        /// <summary>
        /// Created in Enter; ConvertResult reads it afterwards.
        /// </summary>
        private IPermissionsModel model;

        private readonly string title;
        private readonly IEnumerable<Permission> permissions;
        private readonly PermissionsCheckMode checkMode;
        private readonly string description;
        private readonly UserType userType;
        private readonly IUser allowedUser;
        private readonly string action;
        private readonly string cancelBtnText;

        public PermissionsState(string title, IEnumerable<Permission> permissions, PermissionsCheckMode checkMode, string description, UserType userType, IUser allowedUser, string action, string cancelBtnText = null)
        {
            this.title = title;
            this.permissions = permissions;
            this.checkMode = checkMode;
            this.description = description;
            this.userType = userType;
            this.allowedUser = allowedUser;
            this.action = action;
            this.cancelBtnText = cancelBtnText;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetPermissions(permissions, checkMode, description, userType, allowedUser, action, title, cancelBtnText));
            RegisterKeyboardController(ViewState.ControllerFactory.GetPermissions(model, popup, InputEvents));
            return ViewState.GetView<Front.Views.PermissionsView>(model).Init();
        }

        /// <summary>
        /// A popup closed without an authenticated card yields null; otherwise auth data is built
        /// for the card's user.
        /// </summary>
        protected override IAuthData ConvertResult(object result)
        {
            if (model.AuthCard == null)
            {
                return null;
            }
            return ViewState.Services.DataFactory.CreateAuthData(model.AuthCard.User);
        }
    }
}

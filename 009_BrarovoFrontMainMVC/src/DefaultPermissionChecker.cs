/*
 * Answers permission questions for the current session user and hands interactive checks to the
 * view manager's message box. IsSilent is always false, and no service locator is used.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.CashServer.Services.Helpers;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;

namespace Brarovo.Front.Main.MVC
{
    /// <summary>
    /// Базовая реализация проверки наличия и предоставления прав пользователю без использования ServiceLocator
    /// </summary>
    internal sealed class DefaultPermissionChecker : IPermissionChecker
    {
        private readonly IViewManagerBase viewManager;

        public DefaultPermissionChecker(IViewManagerBase viewManager)
        {
            if (viewManager == null)
                throw new ArgumentNullException(nameof(viewManager));

            this.viewManager = viewManager;
        }

        public bool IsSilent => false;

        public IUser User
        {
            get
            {
                // Reads the user from the global ModelFactoryBase session on every access and
                // throws when there is none, so UserAllowed throws too when no user is set.
                var result = Model.ModelFactoryBase.Instance.ActiveSession.CurrentUser;
                if (result == null)
                    throw new InvalidOperationException("Current user is null");
                return result;
            }
        }

        public bool UserAllowed(Permission permission)
        {
            return User.Allowed(permission);
        }

        public IAuthData CheckPermission(Permission permission, bool force)
        {
            // Passes force through, with false and null as the fixed third and fourth arguments.
            return viewManager.MessageBox.ShowCheckPermission(permission, force, false, null);
        }

        public IAuthData CheckPermission(Permission permission, string description)
        {
            return viewManager.MessageBox.ShowCheckPermission(permission, description);
        }
    }
}

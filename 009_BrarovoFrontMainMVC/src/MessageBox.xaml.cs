using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

using Brarovo.Common.Localization;
using Brarovo.Front.Common;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.MessageBox;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Model;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Front.Main.MVC.States;
using DialogResult = Brarovo.Front.Common.MessageBox.DialogResult;
using IMessageBox = Brarovo.Front.Common.Ui.MvcFramework.IMessageBox;

namespace Brarovo.Front.Main.MVC
{
    internal sealed class MessageBox : IMessageBox
    {
        public MessageBox(ViewManager viewManager)
        {
            this.viewManager = viewManager;
        }

        private static ILog Log => errorLogWrapper.Log;

        #region IMessageBox

        /// <summary>
        /// Отображает окно сообщения.
        /// </summary>
        /// <param name="text">Текст окна сообщения.</param>
        /// <param name="caption">Заголовок окна сообщения.</param>
        /// <param name="buttons">Варианты кнопок окна сообщения.</param>
        /// <param name="canShowAtShutdown">Можно ли показать окно при закрытии программы.</param>
        /// <param name="autoCloseTimeout">Таймаут АвтоЗакрытия окна.</param>
        /// <param name="okBtnText">Текст кнопки OK, если buttons == MessageBoxButtons.OK или buttons == MessageBoxButtons.OKCancel.</param>
        /// <param name="cancelBtnText">Текст кнопки Cancel, если buttons == MessageBoxButtons.Cancel, buttons == MessageBoxButtons.OKCancel или buttons == MessageBoxButtons.CancelRetry.</param>
        /// <param name="retryBtnText">Текст кнопки Retry, если buttons == MessageBoxButtons.CancelRetry или buttons == MessageBoxButtons.RetryIgnore.</param>
        /// <param name="ignoreBtnText">Текст кнопки Ignore, если buttons == MessageBoxButtons.RetryIgnore.</param>
        /// <param name="yesBtnText">Текст кнопки Yes, если buttons == MessageBoxButtons.YesNo или buttons == MessageBoxButtons.YesNoCancel.</param>
        /// <param name="noBtnText">Текст кнопки No, если buttons == MessageBoxButtons.YesNo или buttons == MessageBoxButtons.YesNoCancel.</param>
        /// <returns>Одно из значений результата <see cref="T:Brarovo.Front.Common.MessageBox.DialogResult" />.</returns>
        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool canShowAtShutdown = false,
            TimeSpan? autoCloseTimeout = null, string okBtnText = null, string cancelBtnText = null,
            string retryBtnText = null, string ignoreBtnText = null, string yesBtnText = null, string noBtnText = null,
            string closeBtnText = null, string reason = null)
        {
            // Each button set maps onto three positions: left, middle, right. DialogResult.None in
            // a position converts implicitly to a button with no text, which hides it.
            switch (buttons)
            {
                // Окно сообщения с кнопкой OK.
                case MessageBoxButtons.OK:

                    // Only this case passes reason on, so the autoclose reason from ShowOk and
                    // ShowWarning reaches the model.
                    return Show(text, caption, DialogResult.None,
                        new ButtonParams(DialogResult.OK, okBtnText), DialogResult.None,
                        canShowAtShutdown, autoCloseTimeout, reason);

                // Окно сообщения с кнопкой Отмена.
                case MessageBoxButtons.Cancel:

                    return Show(text, caption, DialogResult.None,
                        new ButtonParams(DialogResult.Cancel, cancelBtnText), DialogResult.None,
                        canShowAtShutdown, autoCloseTimeout);

                // Окно сообщения с кнопкой Закрыть.
                case MessageBoxButtons.Close:

                    // Close reports DialogResult.OK, so callers cannot tell it from OK. Its
                    // automation id is "btnOK". Its label falls back to the common Close text, not
                    // OK.
                    return Show(text, caption, DialogResult.None,
                        new ButtonParams(DialogResult.OK, closeBtnText ?? CommonUILocalResources.Close),
                        DialogResult.None,
                        canShowAtShutdown, autoCloseTimeout);

                // Окно сообщения с кнопками OK и Отмена.
                case MessageBoxButtons.OKCancel:

                    return Show(text, caption,
                        new ButtonParams(DialogResult.OK, okBtnText), DialogResult.None,
                        new ButtonParams(DialogResult.Cancel, cancelBtnText),
                        canShowAtShutdown, autoCloseTimeout);

                // Окно сообщения с кнопками Да и Нет.
                case MessageBoxButtons.YesNo:

                    return Show(text, caption,
                        new ButtonParams(DialogResult.Yes, yesBtnText), DialogResult.None,
                        new ButtonParams(DialogResult.No, noBtnText),
                        canShowAtShutdown, autoCloseTimeout);

                // Окно сообщения с кнопками Да, Нет и Отмена.
                case MessageBoxButtons.YesNoCancel:

                    return Show(text, caption,
                        new ButtonParams(DialogResult.Yes, yesBtnText),
                        new ButtonParams(DialogResult.No, noBtnText),
                        new ButtonParams(DialogResult.Cancel, cancelBtnText),
                        canShowAtShutdown, autoCloseTimeout);

                // Окно сообщения с кнопками Повтор и Отмена.
                case MessageBoxButtons.CancelRetry:

                    return Show(text, caption,
                        new ButtonParams(DialogResult.Retry, retryBtnText), DialogResult.None,
                        new ButtonParams(DialogResult.Cancel, cancelBtnText),
                        canShowAtShutdown, autoCloseTimeout);

                // Окно сообщения с кнопками Повтор и Пропустить.
                case MessageBoxButtons.RetryIgnore:

                    return Show(text, caption,
                        new ButtonParams(DialogResult.Retry, retryBtnText), DialogResult.None,
                        new ButtonParams(DialogResult.Ignore, ignoreBtnText),
                        canShowAtShutdown, autoCloseTimeout);

                // Окно сообщения с кнопками Повтор, Пропустить и Отмена.
                case MessageBoxButtons.AbortRetryIgnore:

                    // This set has no Abort result: the three buttons return Retry, Ignore and
                    // Cancel.
                    return Show(text, caption,
                        new ButtonParams(DialogResult.Retry, retryBtnText),
                        new ButtonParams(DialogResult.Ignore, ignoreBtnText),
                        new ButtonParams(DialogResult.Cancel, cancelBtnText),
                        canShowAtShutdown, autoCloseTimeout);

                // Any value not listed, including future enum members, throws before anything is
                // shown.
                default:
                    throw new ArgumentOutOfRangeException(nameof(buttons));
            }
        }

        /// <summary>
        /// Отображает системную клавиатуру для ввода данных.
        /// </summary>
        /// <param name="title">Текст заголовка окна диалога.</param>
        /// <param name="acceptsReturn">Признак ввода символов возврата каретки в окне ввода.</param>
        /// <param name="text">Текст для отображения в поле ввода окна диалога.</param>
        /// <param name="maxLength">Максимальное количество вводимых символов в поле ввода окна диалога.</param>
        /// <param name="capitalize">Если <c>true</c>, первый символ ввода будет прописным; в противном случае - строчным.</param>
        /// <returns>Текст, введённый в поле ввода окна диалога.</returns>
        public string ShowKeyboard(string title, bool acceptsReturn, string text, int maxLength, bool capitalize)
        {
            // This is the same as the full overload with no password masking and with default OK
            // and Cancel labels.
            return ShowKeyboard(title, acceptsReturn, text, maxLength, capitalize, false);
        }

        /// <summary>
        /// Отображает системную клавиатуру для ввода данных.
        /// </summary>
        /// <param name="title">Текст заголовка окна диалога.</param>
        /// <param name="acceptsReturn">Признак ввода символов возврата каретки в окне ввода.</param>
        /// <param name="text">Текст для отображения в поле ввода окна диалога.</param>
        /// <param name="maxLength">Максимальное количество вводимых символов в поле ввода окна диалога.</param>
        /// <returns>Текст, введённый в поле ввода окна диалога.</returns>
        public string ShowKeyboardWithCancel(string title, bool acceptsReturn, string text, int maxLength)
        {
            // Capitalization is off here. The caller cannot tell cancel from an empty entry except
            // by a null result.
            return ShowKeyboard(title, acceptsReturn, text, maxLength, false);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="description">Описание предложения подтверждения действия.</param>
        /// <param name="userType">Тип пользователя, который имеет право на подтверждения действия.</param>
        /// <param name="ignoreNeverConfirmPermissionSetting">Игнорировать настройку Config.NeverConfirmPermission.</param>
        public IAuthData ShowRollUp(string description, UserType userType, bool ignoreNeverConfirmPermissionSetting = false)
        {
            // No permissions are passed and confirmation is forced. This makes the call a pure
            // confirmation by a user of the given type, unless the NeverConfirmPermission setting
            // switches the forcing off.
            return ShowRollUpImpl(EmptyPermissions, CommonLocalResources.RequireRightConfirmation, description, true, userType, false, string.Empty, PermissionsCheckMode.Some, ignoreNeverConfirmPermissionSetting);
        }
        
        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permission">Запрашиваемое разрешение (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="action">Действие, для которого запрашивается разрешение.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="allowCurrentUser">Признак возможности авторизации текущего пользователя.</param>
        /// <param name="showConfirmPopupAnyway">Признак того, что окно авторизации следует в любом случае отобразить, 
        /// даже если у текущего пользователя есть право <see cref="T:Brarovo.Data.Permission" />.</param>
        private IAuthData ShowRollUpInternal(Permission permission, string action, string title, bool allowCurrentUser, bool showConfirmPopupAnyway)
        {
            // The caller's title is used as is and the description is empty. The action text goes
            // to the window, and the user type is None.
            return ShowRollUpImpl(new[] {permission}, title, string.Empty, showConfirmPopupAnyway, UserType.None, allowCurrentUser, action, PermissionsCheckMode.Some);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permission">Запрашиваемое разрешение (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="description">Описание предложения подтверждения действия.</param>
        /// <param name="showConfirmPopupAnyway">Признак того, что окно подтверждения следует в любом случае отобразить, 
        ///     даже если у текущего пользователя есть право <paramref name="permission" />.</param>
        /// <param name="userType">Тип пользователя, который имеет право на подтверждения действия.</param>
        /// <param name="allowCurrentUser">Признак, определяющий разрешается ли подтвердить действие текущему пользователю.</param>
        /// <param name="ignoreNeverConfirmPermissionSetting">Игнорировать настройку Config.NeverConfirmPermission.</param>
        /// <param name="cancelBtnText">Текст кнопки отмены (не показывается, если null).</param>
        private IAuthData ShowRollUpInternal(Permission permission, string description, bool showConfirmPopupAnyway, UserType userType, bool allowCurrentUser, bool ignoreNeverConfirmPermissionSetting = false, string cancelBtnText = null)
        {
            // The description is shown under the standard title "rights confirmation", and no
            // action text is sent.
            return ShowRollUpImpl(new[] {permission}, CommonLocalResources.RequireRightConfirmation, description, showConfirmPopupAnyway, userType, allowCurrentUser, string.Empty, PermissionsCheckMode.Some, ignoreNeverConfirmPermissionSetting, cancelBtnText);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permissions">Перечень требуемых разрешений (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="showConfirmPopupAnyway">Признак того, что окно подтверждения следует в любом случае отобразить, 
        ///     даже если у текущего пользователя есть право <paramref name="permissions" />.</param>
        /// <param name="checkMode">Способ проверки перечня разрешений.</param>
        /// <param name="cancelBtnText">Текст кнопки отмены (не показывается, если null).</param>
        private IAuthData ShowRollUpInternal(IEnumerable<Permission> permissions, bool showConfirmPopupAnyway, PermissionsCheckMode checkMode, string cancelBtnText = null)
        {
            // The standard title is used with no description. The current user is never offered as
            // the allowed user on this path.
            return ShowRollUpImpl(permissions, CommonLocalResources.RequireRightConfirmation, string.Empty, showConfirmPopupAnyway, UserType.None, false, string.Empty, checkMode, false, cancelBtnText);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанных действий.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permissions">Перечень запрашиваемых разрешений (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="showConfirmPopupAnyway"></param>
        /// <param name="checkMode">Способ проверки перечня разрешений</param>
        /// <param name="cancelBtnText">Текст кнопки отмены (не показывается, если null).</param>
        public IAuthData ShowCheckPermissions(IEnumerable<Permission> permissions, bool showConfirmPopupAnyway, PermissionsCheckMode checkMode = PermissionsCheckMode.Some, string cancelBtnText = null)
        {
            return ShowRollUpInternal(permissions, showConfirmPopupAnyway, checkMode, cancelBtnText);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанных действий.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permissions">Перечень запрашиваемых разрешений (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="description">Описание предложения подтверждения действия.</param>
        /// <param name="checkMode">Способ проверки перечня разрешений</param>
        public IAuthData ShowCheckPermissions(IEnumerable<Permission> permissions, string description, PermissionsCheckMode checkMode = PermissionsCheckMode.Some)
        {
            // The plural title is used, and confirmation is forced for the whole list.
            return
                ShowRollUpImpl(
                    permissions, CommonLocalResources.RequireRightsConfirmation, description, true, UserType.None, false, string.Empty,
                    checkMode);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permission">Запрашиваемое разрешение (<see cref="T:Brarovo.Data.Permission" />).</param>
        public IAuthData ShowCheckPermission(Permission permission)
        {
            return ShowCheckPermission(permission, true);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permission">Запрашиваемое разрешение (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="showConfirmPopupAnyway">Признак того, что окно подтверждения следует в любом случае отобразить, 
        ///     даже если у текущего пользователя есть право <paramref name="permission" />.</param>
        /// <param name="ignoreNeverConfirmPermissionSetting">Игнорировать настройку Config.NeverConfirmPermission.</param>
        /// <param name="cancelBtnText">Текст кнопки отмены (не показывается, если null).</param>
        public IAuthData ShowCheckPermission(Permission permission, bool showConfirmPopupAnyway, bool ignoreNeverConfirmPermissionSetting = false, string cancelBtnText = null)
        {
            // The permission's local name is used as the description, and the current user is not
            // offered for confirmation.
            return ShowRollUpInternal(permission, permission.GetLocalName(), showConfirmPopupAnyway, UserType.None, false, ignoreNeverConfirmPermissionSetting, cancelBtnText);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permission">Запрашиваемое разрешение (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="action">Действие, для которого запрашивается разрешение.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="allowCurrentUser">Признак возможности авторизации текущего пользователя.</param>
        /// <param name="showConfirmPopupAnyway">Признак того, что окно авторизации следует в любом случае отобразить, 
        ///     даже если у текущего пользователя есть право <paramref name="permission" />.</param>
        public IAuthData ShowCheckPermission(Permission permission, string action, string title, bool allowCurrentUser, bool showConfirmPopupAnyway)
        {
            return ShowRollUpInternal(permission, action, title, allowCurrentUser, showConfirmPopupAnyway);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permission">Запрашиваемое разрешение (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="description">Описание предложения подтверждения действия.</param>
        public IAuthData ShowCheckPermission(Permission permission, string description)
        {
            // Confirmation is always forced here, so the window appears even if the current user
            // holds the permission, unless the NeverConfirmPermission setting applies.
            return
                ShowRollUpInternal(
                    permission, description, true, UserType.None, false, false);
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="sourcePermissions">Перечень требуемых разрешений (<see cref="T:Brarovo.Data.Permission" />).</param>
        /// <param name="title">Заголовок</param>
        /// <param name="description">Комментарий к запросу</param>
        /// <param name="showConfirmPopupAnyway">Показать форму подтверждения всё равно</param>
        /// <param name="userType">Тип пользователя для смены пользователя</param>
        /// <param name="allowCurrentUser">Включить текущего пользователя в список пользователей подтверждения операции?</param>
        /// <param name="action">Действие, для которого запрашивается разрешение</param>
        /// <param name="checkMode">Способ проверки перечня разрешений</param>
        /// <param name="ignoreNeverConfirmPermissionSetting">Игнорировать настройку Config.NeverConfirmPermission.</param>
        /// <param name="cancelBtnText">Текст кнопки отмены (не показывается, если null).</param>
        private IAuthData ShowRollUpImpl(
            IEnumerable<Permission> sourcePermissions,
            string title,
            string description,
            bool showConfirmPopupAnyway,
            UserType userType,
            bool allowCurrentUser,
            string action,
            PermissionsCheckMode checkMode,
            bool ignoreNeverConfirmPermissionSetting = false,
            string cancelBtnText = null)
        {
            if (sourcePermissions == null)
            {
                throw new ArgumentNullException(nameof(sourcePermissions));
            }
            // Materialize the sequence once, so the null check, the permission checks and the
            // filtering below all see the same items and a lazy source is not enumerated again
            // inside the UI call.
            var permissions = sourcePermissions.ToArray();
            // Any null item is rejected up front, before the UI call. The filtering below and the
            // logging in ShowPermissionWindow read members of each permission.
            if (permissions.Any(p => p == null))
            {
                throw new ArgumentOutOfRangeException(nameof(sourcePermissions), "Permissions cannot contain null values");
            }

            // Everything that reads the session or shows a popup runs through UiDispatcher, so
            // this method can be called from a non-UI thread and still return the popup result.
            return UiDispatcher.Execute(() =>
            {
                var currentUser = ModelFactoryBase.Instance.ActiveSession.LastUser;
                // Если ServiceFactory.Instance.CurrentUser.ActiveSession == null -> значит это UserType.Employees и для начала нам нужно позвать попап с авторизацией
                if (ServiceFactory.Instance.CurrentUser.ActiveSession != null && !ignoreNeverConfirmPermissionSetting && ServiceFactory.Instance.Config.NeverConfirmPermission)
                {
                    showConfirmPopupAnyway = false;
                }
                // This is the silent path. If confirmation is not forced and the last user already
                // passes the check in the given mode, the result is auth data for that user and no
                // window is shown.
                if (!showConfirmPopupAnyway && currentUser.Allowed(checkMode, permissions))
                {
                    return ServiceFactory.Instance.DataFactory.CreateAuthData(currentUser);
                }
                // Users who authorized by card get a plain OK/Cancel confirmation instead of the
                // authorization window when confirmation is forced and they already hold the
                // rights. Any answer other than OK returns null.
                if (ServiceFactory.Instance.CurrentUser.ActiveSession != null &&
                    ServiceFactory.Instance.CurrentUser.ActiveSession.AuthType == AuthType.Card &&
                    showConfirmPopupAnyway &&
                    currentUser.Allowed(checkMode, permissions))
                {
                    if (Show(CommonLocalResources.ContinueConfirm, CommonLocalResources.RequireRightsOperation, MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return null;
                    }
                    return ServiceFactory.Instance.DataFactory.CreateAuthData(currentUser);
                }
                // When confirmation is not forced and there is more than one permission, the
                // window asks only for the rights the last user lacks. For example, with three
                // requested and two already held, one remains. With a single permission, or when
                // forced, the list goes through unchanged.
                if (!showConfirmPopupAnyway && permissions.Length > 1)
                {
                    permissions = permissions.Where(p => !currentUser.Allowed(p)).ToArray();
                }

                // The last user is offered as the allowed user only when allowCurrentUser is set.
                // Otherwise null is passed and someone else has to authorize.
                return ShowPermissionWindow(permissions, title, description, userType, allowCurrentUser ? currentUser : null, action, checkMode, cancelBtnText);
            });
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null в случае успешной проверки прав пользователя.
        /// В случае отсутствия прав и выполнении операции одобрения и пин-код, или сотрудник с правами - возвращает инфо одобрения, отпечаток и данные для подтверждения
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permissions">Перечень требуемых разрешений (<see cref="T:Brarovo.Data.Permission" />), если список пуст, запрос идет только на авторизацию</param>
        /// <param name="permissionsCheckMode">Способ проверки перечня разрешений.</param>
        /// <param name="allowedUser">Пользователь, для которого можно выполнять авторизацию д.б. || выполнения разрешенных действий</param>
        /// <param name="userType">Тип пользователя для смены пользователя</param>
        /// <param name="title">Заголовок запроса</param>
        /// <param name="action">Действие, для которого запрашивается разрешение</param>
        /// <param name="description">Комментарий к запросу</param>
        public IAuthData ShowRollUpForPermissionCheckOrAllowedUser(
            IEnumerable<Permission> permissions,
            PermissionsCheckMode permissionsCheckMode,
            IUser allowedUser,
            UserType userType,
            string title,
            string action,
            string description)
        {
            // This path skips the checks in ShowRollUpImpl: no NeverConfirmPermission setting, no
            // silent pass for a user who already has the rights, and no filtering. The
            // authorization window is always shown.
            return UiDispatcher.Execute(() => ShowPermissionWindow(permissions, title, description, userType, allowedUser, action, permissionsCheckMode));
        }

        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null в случае успешной проверки прав пользователя.
        /// В случае отсутствия прав и выполнении операции одобрения и пин-код, или сотрудник с правами - возвращает инфо одобрения, отпечаток и данные для подтверждения
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="permission">Перечень требуемых разрешений (<see cref="T:Brarovo.Data.Permission" />), если список пуст, запрос идет только на авторизацию</param>
        /// <param name="user">Пользователь, для которого можно выполнять авторизацию д.б. || выполнения разрешенных действий</param>
        /// <param name="title">Заголовок запроса</param>
        /// <param name="action">Действие, для которого запрашивается разрешение</param>
        /// <param name="description">Комментарий к запросу</param>
        public IAuthData ShowRollUpForPermissionCheckOrAllowedUser(Permission permission, IUser user, string title, string action, string description)
        {
            // A single permission is checked in All mode. With one item this gives the same
            // outcome as Some.
            return ShowRollUpForPermissionCheckOrAllowedUser(permission.AsSequence(), PermissionsCheckMode.All, user, UserType.None, title, action, description);
        }
        
        /// <summary>
        /// Отображает диалог подстановки авторизационных данных для выполнения указанного действия.
        /// В случае положительной авторизации у пользователя - возвращает или набор данных
        /// авторизации по банковской карте, или null в случае успешной проверки прав пользователя.
        /// В случае отсутствия прав и выполнении операции одобрения и пин-код, или сотрудник с правами - возвращает инфо одобрения, отпечаток и данные для подтверждения
        /// В случае требования подтверждения действия - возвращает null
        /// </summary>
        /// <param name="user">Пользователь, для которого можно выполнять авторизацию д.б. || выполнения разрешенных действий</param>
        /// <param name="title">Заголовок запроса</param>
        /// <param name="action">Действие, для которого запрашивается разрешение</param>
        /// <param name="description">Комментарий к запросу</param>
        public IAuthData ShowRollUpForAllowedUser(IUser user, string title, string action, string description)
        {
            // An empty permission list means the window asks only for authorization by the given
            // user or someone entitled.
            return ShowRollUpForPermissionCheckOrAllowedUser(EmptyPermissions, PermissionsCheckMode.Some, user, UserType.None, title, action, description);
        }

        /// <summary>
        /// Отображает окно с сообщением об ошибке.
        /// </summary>
        /// <param name="message">Текст сообщения об ошибке.</param>
        /// <param name="closeBtnText">Текст для кнопки закрытия.</param>
        public void ShowError(string message, string closeBtnText = null)
        {
            Show(message, CommonLocalResources.Error, MessageBoxButtons.Close, closeBtnText: closeBtnText);
        }

        /// <summary>
        /// Отображает окно с предупреждением.
        /// </summary>
        /// <param name="warning">Текст предупреждения.</param>
        /// <param name="canShowAtShutdown">Можно ли показать окно при закрытии программы.</param>
        /// <param name="autoCloseTimeout">Таймаут АвтоЗакрытия окна.</param>
        /// <param name="okBtnText">Текст для кнопки OK.</param>
        public void ShowWarning(string warning, bool canShowAtShutdown = false, TimeSpan? autoCloseTimeout = null,
            string okBtnText = null, string autoCloseReason = null)
        {
            ShowOk(warning, CommonLocalResources.Warning, canShowAtShutdown, autoCloseTimeout, okBtnText, autoCloseReason);
        }

        /// <summary>
        /// Отображает информационное окно.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="okBtnText">Текст для кнопки OK.</param>
        public void ShowInfo(string message, string okBtnText = null)
        {
            ShowOk(message, CommonUILocalResources.Information, okBtnText: okBtnText);
        }

        /// <summary>
        /// Отображает информационное окно с кнопкой <see cref="T:Brarovo.Front.Common.MessageBox.MessageBoxButtons.OK" />.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="title">Заголовок окна сообщения.</param>
        /// <param name="canShowAtShutdown">Можно ли показать окно при закрытии программы.</param>
        /// <param name="autoCloseTimeout">Таймаут АвтоЗакрытия окна.</param>
        /// <param name="okBtnText">Текст для кнопки OK.</param>
        public void ShowOk(string message, string title, bool canShowAtShutdown = false, TimeSpan? autoCloseTimeout = null,
            string okBtnText = null, string reason = null)
        {
            Show(message, title, MessageBoxButtons.OK, canShowAtShutdown: canShowAtShutdown, autoCloseTimeout: autoCloseTimeout, okBtnText: okBtnText, reason: reason);
        }

        /// <summary>
        /// Отображает информационное окно с кнопками <see cref="T:Brarovo.Front.Common.MessageBox.MessageBoxButtons.OKCancel" />.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="title">Заголовок окна сообщения.</param>
        /// <param name="okBtnText">Текст для кнопки OK.</param>
        /// <param name="cancelBtnText">Текст для кнопки Отмена.</param>
        public bool ShowOkCancel(string message, string title, string okBtnText = null, string cancelBtnText = null)
        {
            return Show(message, title, MessageBoxButtons.OKCancel, okBtnText: okBtnText, cancelBtnText: cancelBtnText) == DialogResult.OK;
        }

        /// <summary>
        /// Отображает окно для подтверждения подписи.
        /// </summary>
        public bool? ShowConfirmSignature()
        {
            // The result is a nullable bool so that the three buttons can carry three outcomes:
            // confirmed is true and retry is false.
            var model = ModelFactoryBase.Instance.MessageBox<bool?>();

            model.Title = CommonUILocalResources.Confirm;
            model.Message = PaymentPageLocalResources.ConfirmSignature;
            model.LeftButtonContent = CommonUILocalResources.Confirmed;
            model.MiddleButtonContent = CommonUILocalResources.RetryCheque;
            model.RightButtonContent = CommonUILocalResources.CANCEL;

            const bool confirmed = true;
            const bool retry = false;

            model.LeftButtonResult = confirmed;
            model.MiddleButtonResult = retry;

            // The default is "retry cheque", so a dialog closed without a choice does not count as
            // confirmed.
            model.DefaultResult = model.MiddleButtonResult;

            model.LeftButtonAutoId = "btnConfirm";
            model.MiddleButtonAutoId = "btnRetryCheque";
            model.RightButtonAutoId = "btnCancel";

            return ShowMessageBox(model);
        }

        /// <summary>
        /// Отображает окно с кнопками <see cref="T:Brarovo.Front.Common.MessageBox.MessageBoxButtons.YesNo" />.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="title">Заголовок окна сообщения.</param>
        /// <param name="yesBtnText">Текст для кнопки Да.</param>
        /// <param name="noBtnText">Текст для кнопки Нет.</param>
        public bool ShowYesNo(string message, string title, string yesBtnText = null, string noBtnText = null)
        {
            return Show(message, title, MessageBoxButtons.YesNo, yesBtnText: yesBtnText, noBtnText: noBtnText) == DialogResult.Yes;
        }

        /// <summary>
        /// Отображает окно с кнопками <see cref="T:Brarovo.Front.Common.MessageBox.MessageBoxButtons.RetryIgnore" />.
        /// </summary>
        /// <param name="message">Текст сообщения.</param>
        /// <param name="title">Заголовок окна сообщения.</param>
        /// <param name="retryBtnText">Текст для кнопки Повторить.</param>
        /// <param name="ignoreBtnText">Текст для кнопки Пропустить.</param>
        public bool ShowRetryIgnore(string message, string title, string retryBtnText = null, string ignoreBtnText = null)
        {
            return Show(message, title, MessageBoxButtons.RetryIgnore, retryBtnText: retryBtnText, ignoreBtnText: ignoreBtnText) == DialogResult.Retry;
        }

        /// <summary>
        /// Отображает окно с кнопками Вариант 1 и Вариант 2.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="caption">Заголовок окна сообщения.</param>
        /// <param name="variant1">Текст для кнопки Вариант 1.</param>
        /// <param name="variant2">Текст для кнопки Вариант 2.</param>
        public bool ShowVariant1Variant2(string text, string caption, string variant1, string variant2)
        {
            var resultVariant1 = true;
            var resultVariant2 = false;

            var model = ModelFactoryBase.Instance.MessageBox<bool>();
            model.Title = caption;
            model.Message = text;
            model.LeftButtonContent = variant1;
            model.MiddleButtonContent = variant2;
            model.LeftButtonResult = resultVariant1;
            model.RightButtonResult = resultVariant2;
            // The middle button has text here, so the default is the middle result. It is never
            // assigned in this method.
            model.DefaultResult = model.MiddleButtonContent != null ? model.MiddleButtonResult : model.LeftButtonResult;

            return ShowMessageBox(model);
        }

        /// <summary>
        /// Отображает окно с кнопками Вариант 1 и Вариант 2.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="caption">Заголовок окна сообщения.</param>
        /// <param name="variant1">Текст для кнопки Вариант 1.</param>
        /// <param name="variant2">Текст для кнопки Вариант 2.</param>
        /// <param name="autoCloseTimeout">Время автоматического закрытия окна.</param>
        /// <param name="autoCloseReason">Причина для автоматического закрытия окна.</param>
        /// <param name="defaultResult">Действие по умолчанию при автоматическом закрытии.</param>
        public bool ShowVariant1Variant2AutoCloseWithReason(string text, string caption, string variant1, string variant2, string autoCloseReason = null, 
            TimeSpan? autoCloseTimeout = null, bool? defaultResult = false)
        {
            const bool resultVariant1 = true;
            const bool resultVariant2 = false;

            var model = ModelFactoryBase.Instance.MessageBox<bool>();
            model.Title = caption;
            model.Message = text;
            model.LeftButtonContent = variant1;
            model.MiddleButtonContent = variant2;
            model.LeftButtonResult = resultVariant1;
            model.RightButtonResult = resultVariant2;
            model.AutoCloseTimeout = autoCloseTimeout;
            model.AutoCloseReason = autoCloseReason;
            // defaultResult defaults to false, which equals the second variant. The content-based
            // fallback applies only when the caller passes null explicitly.
            model.DefaultResult = defaultResult ?? (model.MiddleButtonContent != null ? model.MiddleButtonResult : model.LeftButtonResult);

            return ShowMessageBox(model);
        }

        /// <summary>
        /// Отображает окно с кнопками Вариант 1, Вариант 2 и Отмена.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="caption">Заголовок окна сообщения.</param>
        /// <param name="variant1">Текст для кнопки Вариант 1.</param>
        /// <param name="variant2">Текст для кнопки Вариант 2.</param>
        public bool? ShowVariant1Variant2Cancel(string text, string caption, string variant1, string variant2)
        {
            // Cancel returns null, so a bool? result separates variant 1 (true), variant 2 (false)
            // and cancel.
            return ShowVariant1Variant2Variant3<bool?>(text, caption, variant1, variant2, CommonUILocalResources.CANCEL, true, false, null);
        }

        /// <summary>
        /// Отображает окно с кнопками Вариант 1, Вариант 2 и Вариант 3.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="caption">Заголовок окна сообщения.</param>
        /// <param name="variant1">Текст для кнопки Вариант 1.</param>
        /// <param name="variant2">Текст для кнопки Вариант 2.</param>
        /// <param name="variant3">Текст для кнопки Вариант 3.</param>
        public MessageBoxVariants ShowVariant1Variant2Variant3(string text, string caption, string variant1, string variant2, string variant3)
        {
            // The result is the MessageBoxVariants value bound to the pressed button.
            return ShowVariant1Variant2Variant3(text, caption, variant1, variant2, variant3, MessageBoxVariants.Variant1, MessageBoxVariants.Variant2, MessageBoxVariants.Variant3);
        }

        public (BarcodeMessageBoxVariants, string) ShowBarcode(string text, string caption, string withoutBarcodeContent)
        {
            var model = ModelFactoryBase.Instance.BarcodeMessageBox();

            model.Title = caption;
            model.Message = text;
            model.RightButtonContent = CommonUILocalResources.CANCEL;
            // Cancel always returns no barcode text.
            model.RightButtonResult = (BarcodeMessageBoxVariants.Cancel, (string)null);

            // The "without barcode" button appears only when its text is given.
            if (withoutBarcodeContent != null)
            {
                model.LeftButtonContent = withoutBarcodeContent;
                model.LeftButtonResult = (BarcodeMessageBoxVariants.WithoutBarcode, (string)null);
            }

            // No middle content is set here, so the default is the left result. That is "without
            // barcode" when shown.
            model.DefaultResult = model.MiddleButtonContent != null ? model.MiddleButtonResult : model.LeftButtonResult;

            return ShowMessageBox(model);
        }

        #endregion

        #region Show MessageBox state

        /// <summary>
        /// Отображает окно сообщения.
        /// </summary>
        /// <param name="text">Текст окна сообщения.</param>
        /// <param name="caption">Заголовок окна сообщения.</param>
        /// <param name="leftButton">Параметры левой кнопки окна сообщения.</param>
        /// <param name="middleButton">Параметры средней кнопки окна сообщения.</param>
        /// <param name="rightButton">Параметры правой кнопки окна сообщения.</param>
        /// <param name="canShowAtShutdown">Можно ли показать окно при закрытии программы.</param>
        /// <param name="autoCloseTimeout">Таймаут АвтоЗакрытия окна.</param>
        /// <param name="reason">Причина для автоматического закрытия окна</param>
        /// <param name="defaultResult">Действие по умолчанию при автоматическом закрытии.</param>
        private DialogResult Show(string text, string caption, ButtonParams leftButton, ButtonParams middleButton, ButtonParams rightButton,
            bool canShowAtShutdown, TimeSpan? autoCloseTimeout = null, string reason = null, DialogResult? defaultResult = null)
        {
            var model = ModelFactoryBase.Instance.MessageBox<DialogResult>();

            model.Title = caption;
            model.Message = text;
            model.AutoCloseReason = reason;
            model.AutoCloseTimeout = autoCloseTimeout;
            model.LeftButtonContent = leftButton.Text;
            // A middle button built from DialogResult.None has null text, which is what hides it.
            // The default-result choice below relies on that null.
            model.MiddleButtonContent = middleButton.Text;
            model.RightButtonContent = rightButton.Text;
            model.LeftButtonResult = leftButton.DialogResult;
            model.MiddleButtonResult = middleButton.DialogResult;
            model.RightButtonResult = rightButton.DialogResult;
            // When the caller gives no default, the default is the middle button if it has text,
            // otherwise the left one. OKCancel has a None middle button with null text, so its
            // default is OK. YesNoCancel shows a middle No, so its default is No.
            model.DefaultResult = defaultResult ?? (model.MiddleButtonContent != null ? model.MiddleButtonResult : model.LeftButtonResult);
            model.LeftButtonAutoId = leftButton.AutoId;
            model.MiddleButtonAutoId = middleButton.AutoId;
            model.RightButtonAutoId = rightButton.AutoId;

            return ShowMessageBox(model, canShowAtShutdown);
        }

        #endregion

        #region Show Permission state

        /// <summary>
        /// Отображает окно авторизации.
        /// </summary>
        /// <param name="permissions">Требуемые разрешения (<see cref="T:Brarovo.Data.Permission" />).  Если список пуст, запрос идет только на авторизацию.</param>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="description">Описание предложения подтверждения действия.</param>
        /// <param name="userType">Тип пользователя, который имеет право на подтверждения действия.</param>
        /// <param name="allowedUser">Пользователь, для которого можно выполнять авторизацию или выполнить разрешенное действие.</param>
        /// <param name="action">Действие, для которого запрашивается разрешение.</param>
        /// <param name="checkMode">Способ проверки перечня разрешений</param>
        /// <param name="cancelBtnText">Текст кнопки отмены (не показывается, если null).</param>
        private IAuthData ShowPermissionWindow(IEnumerable<Permission> permissions, string title,
            string description, UserType userType, IUser allowedUser, string action, PermissionsCheckMode checkMode,
            string cancelBtnText = null)
        {
            var state = new PermissionsState(title, permissions, checkMode, description, userType, allowedUser, action, cancelBtnText);

            // Each permission is logged as its code plus its quoted local name, joined by commas.
            // The description line is added only when it is not blank.
            Log.Info($"Title: {title}\n" +
                     $"Permissions: {string.Join(",", permissions.Select(premission => premission.Code + " \"" + premission.LocalName + "\""))} \n" +
                     $"{(!description.IsNullOrWhiteSpace() ? "Description: " + description : string.Empty)}");

            var dialogResult = viewManager.ShowPopupWithResult<IAuthData>(state);
            if (dialogResult != null)
            {
                // For a non-null result, the card slip, the info text when present, and the user
                // are logged. A null result is logged separately, so cancelled dialogs show in the
                // log too.
                Log.Info("DialogResult:" + (dialogResult.Card != null ? " Card.Slip:" + dialogResult.Card.Slip : string.Empty) +
                         (!dialogResult.InfoText.IsNullOrEmpty() ? " InfoText:" + dialogResult.InfoText : string.Empty) +
                         $" User: {dialogResult.User}");
            }
            else
            {
                Log.Info("DialogResult: null");
            }

            return dialogResult;
        }

        /// <summary>
        /// Отображает системную клавиатуру для ввода данных.
        /// </summary>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="acceptsReturn">Признак ввода символов возврата каретки в окне ввода.</param>
        /// <param name="text">Текст для отображения в поле ввода окна диалога.</param>
        /// <param name="maxLength">Максимальное количество вводимых символов в поле ввода окна диалога.</param>
        /// <param name="capitalize">Если <c>true</c>, первый символ ввода будет прописным; в противном случае - строчным.</param>
        /// <param name="isPassword">Если <c>true</c>, ввод является конфиденциальным.</param>
        /// <param name="okBtnText">Текст кнопки OK (не показывается, если null).</param>
        /// <param name="cancelBtnText">Текст кнопки Отмена (не показывается, если null).</param>
        /// <returns>Введённый текст.</returns>
        public string ShowKeyboard(string title, bool acceptsReturn, string text, int maxLength, bool capitalize, bool isPassword, string okBtnText = null, string cancelBtnText = null)
        {
            // A null popup result, such as a cancelled dialog, passes through as null via the ?.
            // operator. A non-null result that is not a StringInputResult would make the cast
            // throw. Card and barcode input are off here, which leaves plain text input.
            return ((StringInputResult)ShowExtendedKeyboardDialog(title, acceptsReturn, text, maxLength, capitalize, isPassword, false, false, okBtnText, cancelBtnText))?.Result;
        }

        public IInputResult ShowExtendedKeyboardDialog(string title, bool acceptsReturn, string text, int maxLength, bool capitalize,
            bool isPassword, bool enableCardSlider, bool enableBarcode, string okBtnText = null, string cancelBtnText = null)
        {
            var state = new KeyboardState(title, acceptsReturn, text, maxLength, capitalize, isPassword, enableCardSlider, enableBarcode, okBtnText, cancelBtnText);
            // The state carries both the card slider and barcode switches. The caller has to
            // handle whichever IInputResult type comes back.
            return viewManager.ShowPopupWithResult<IInputResult>(state);
        }

        /// <summary>
        /// Показ нумпада для выбора даты
        /// </summary>
        /// <param name="selectedDate">Изначально выбранная дата</param>
        /// <param name="title">Заголовок</param>
        /// <param name="okBtnText">Текст кнопки OK (не показывается, если null).</param>
        /// <param name="cancelBtnText">Текст кнопки Отмена (не показывается, если null).</param>
        public DateTime? ShowDateNumpadPopup(DateTime selectedDate, string title, string okBtnText = null, string cancelBtnText = null)
        {
            return viewManager.ShowDateNumpadPopup(selectedDate, title, okBtnText, cancelBtnText);
        }

        /// <summary>
        /// Показать поп-ап для выбора даты календарем
        /// </summary>
        /// <param name="selectedDate">Изначально выбранная дата</param>
        /// <param name="title">Заголовок</param>
        /// <param name="minDate">Минимальная дата</param>
        /// <param name="maxDate">Максимальная дата</param>
        /// <param name="okBtnText">Текст кнопки OK (не показывается, если null).</param>
        /// <param name="cancelBtnText">Текст кнопки Отмена (не показывается, если null).</param>
        public DateTime? ShowCalendarPopup(DateTime selectedDate, string title, DateTime minDate, DateTime maxDate, string okBtnText = null, string cancelBtnText = null)
        {
            return viewManager.ShowDatePopup(selectedDate, title, minDate, maxDate, okBtnText, cancelBtnText);
        }

        public DateTime? ShowDateTimePopup(DateTime selectedDate, string title, DateTime minDate, DateTime maxDate,
            string okBtnText = null, string cancelBtnText = null)
        {
            return viewManager.ShowDateTimePopup(selectedDate, title, minDate, maxDate, okBtnText, cancelBtnText);
        }

        /// <summary>
        /// Отображает клавиатуру для ввода телефонного номера
        /// </summary>
        /// <param name="title">Заголовок окна диалога.</param>
        /// <param name="phone">Номер телефона.</param>
        /// <param name="countryPhoneCode">Код страны телефонного номера.</param>
        /// <param name="cityPhoneCode">Код района телефонного номера.</param>
        /// <param name="maxLength">Максимальная длинна строки для ввода.</param>
        /// <param name="isCanSaveWithoutChanges">Признак возможности сохранение без изменений.</param>
        /// <returns>Строка номера телефона.</returns>
        public string ShowPhoneKeyboard(string title, string phone, string countryPhoneCode, string cityPhoneCode, int maxLength, bool isCanSaveWithoutChanges = true)
        {
            // When no country code is given, it falls back to the configured cafe setup value. The
            // city code is passed as given.
            var state = new PhoneKeyboardState(title, phone, countryPhoneCode ?? ServiceFactory.Instance.Config.CafeSetup.Instance.CountryPhoneCode, cityPhoneCode, maxLength, isCanSaveWithoutChanges);
            return viewManager.ShowPopupWithResult<string>(state);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Отображает окно сообщения с кнопками.
        /// </summary>
        /// <typeparam name="TResult">Тип результата окна сообщения.</typeparam>
        /// <param name="model">Модель окна сообщения.</param>
        private TResult ShowMessageBox<TResult>(IMessageBoxModel<TResult> model, bool? canShowAtShutdown = null)
        {
            var state = new MessageBoxState<TResult>(model);
            // When no value is given, the state's own default for showing at shutdown stays in
            // force. Only the DialogResult-based Show passes a value.
            if (canShowAtShutdown != null)
            {
                state.CanShowAtShutdown = canShowAtShutdown.Value;
            }
            // Every shown message box is logged with its texts before showing and its result
            // after. Hidden buttons log as empty.
            Log.Info($"Title: {model.Title}\nMessage: {model.Message}\n" +
                     $"LeftButtonContent: {model.LeftButtonContent}\nMiddleButtonContent: {model.MiddleButtonContent}\n" +
                     $"RightButtonContent: {model.RightButtonContent}");

            var result = viewManager.ShowPopupWithResult<TResult>(state);
            Log.Info("DialogResult:" + result);

            return result;
        }

        /// <summary>
        /// Отображает окно с возможным выбором одного из трёх вариантов.
        /// </summary>
        /// <typeparam name="TResult">Тип результата окна сообщения.</typeparam>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="caption">Заголовок окна сообщения.</param>
        /// <param name="variant1">Текст первого варианта.</param>
        /// <param name="variant2">Текст второго варианта.</param>
        /// <param name="variant3">Текст третьего варианта.</param>
        /// <param name="variant1Result">Результат соответствующий выбору первого варианта.</param>
        /// <param name="variant2Result">Результат соответствующий выбору второго варианта.</param>
        /// <param name="variant3Result">Результат соответствующий выбору третьего варианта.</param>
        private TResult ShowVariant1Variant2Variant3<TResult>(string text, string caption,
            string variant1, string variant2, string variant3,
            TResult variant1Result, TResult variant2Result, TResult variant3Result)
        {
            var model = ModelFactoryBase.Instance.MessageBox<TResult>();

            model.Title = caption;
            model.Message = text;
            model.LeftButtonContent = variant1;
            model.MiddleButtonContent = variant2;
            model.RightButtonContent = variant3;
            model.LeftButtonResult = variant1Result;
            model.MiddleButtonResult = variant2Result;
            model.RightButtonResult = variant3Result;
            // The default follows the same rule as the main Show: middle when it has text,
            // otherwise left.
            model.DefaultResult = model.MiddleButtonContent != null ? model.MiddleButtonResult : model.LeftButtonResult;

            return ShowMessageBox(model);
        }

        #endregion

        /// <summary>
        /// Отображает окно со списком информационных строк.
        /// </summary>
        /// <param name="title">Заголовок окна.</param>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="items">Строки списка.</param>
        public void ShowListInfo(string title, string text, IList<string> items)
        {
            var state = new ListInfoState(title, text, items);
            // This popup returns no result. The method returns when the view manager's ShowPopup
            // returns.
            viewManager.ShowPopup(state);
        }

        /// <summary>
        /// This shared empty array stands for "authorization only, no specific rights".
        /// </summary>
        private static readonly Permission[] EmptyPermissions = Array.Empty<Permission>();
        private static readonly LogWrapper errorLogWrapper = new LogWrapper(typeof(MessageBox));

        private readonly ViewManager viewManager;

        /// <summary>
        /// A button's text defaults to the localized label for its result, and its automation id
        /// comes from the result. DialogResult.None gives null for both, so that button is hidden.
        /// </summary>
        private struct ButtonParams
        {
            /// <summary>
            /// Одно из значений результата <see cref="DialogResult"/>.
            /// </summary>
            public DialogResult DialogResult { get; }

            /// <summary>
            /// Текст кнопки.
            /// </summary>
            public string Text { get; }

            public string AutoId { get; }

            public ButtonParams(DialogResult dialogResult, string text = null)
            {
                DialogResult = dialogResult;
                // An explicit null text falls back to the standard label. A custom label can
                // replace the default but cannot hide the button.
                Text = text ?? GetButtonText(dialogResult);
                AutoId = GetButtonAutoId(dialogResult);
            }

            /// <summary>
            /// This conversion lets positions in Show be written as plain DialogResult values, for
            /// example DialogResult.None for an empty slot.
            /// </summary>
            public static implicit operator ButtonParams(DialogResult dialogResult)
            {
                return new ButtonParams(dialogResult);
            }

            private static string GetButtonText(DialogResult button)
            {
                switch (button)
                {
                    // Кнопка не отоюражается.
                    case DialogResult.None:
                        return null;
                    case DialogResult.OK:
                        return CommonUILocalResources.OK;
                    case DialogResult.Cancel:
                        return CommonUILocalResources.CANCEL;
                    case DialogResult.Retry:
                        return CommonUILocalResources.Repeat;
                    case DialogResult.Ignore:
                        return CommonUILocalResources.Ignore;
                    case DialogResult.Yes:
                        return CommonUILocalResources.YES;
                    case DialogResult.No:
                        return CommonUILocalResources.NO;
                    // Results outside this list have no label and throw when a button is built,
                    // even when custom text is given.
                    default:
                        throw new NotSupportedException("Button of type " + button);
                }
            }

            private static string GetButtonAutoId(DialogResult button)
            {
                switch (button)
                {
                    // Кнопка не отоюражается.
                    case DialogResult.None:
                        return null;
                    case DialogResult.OK:
                        return "btnOK";
                    case DialogResult.Cancel:
                        return "btnCancel";
                    case DialogResult.Retry:
                        return "btnRetry";
                    case DialogResult.Ignore:
                        return "btnIgnore";
                    case DialogResult.Yes:
                        return "btnYes";
                    case DialogResult.No:
                        return "btnNo";
                    // This mirrors GetButtonText. A result missing here throws even if
                    // GetButtonText accepts it.
                    default:
                        throw new NotSupportedException("Button of type " + button);
                }
            }
        }
    }
}

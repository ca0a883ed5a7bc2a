/*
 * Shows a phone-number keyboard popup and returns the entered phone when confirmed, or null
 * otherwise. The model is built in the constructor, and keyboard opened and closed events bracket
 * the popup.
 */
using Brarovo.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;

using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Keyboard;

using Brarovo.Front.Controllers.Core.Interfaces;

using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class PhoneKeyboardState : PopupState<string>
    {
        private readonly IPhoneKeyboardModel model;

        public PhoneKeyboardState(string title, string phone, string countryPhoneCode, string cityPhoneCode, int maxLength, bool isCanSaveWithoutChanges = true)
        {
            model = AddDisposable(ViewState.ModelFactory.GetPhoneKeyboard(title, phone, countryPhoneCode, cityPhoneCode, maxLength, isCanSaveWithoutChanges));
        }

        public override View Enter(IPopup popup)
        {
            Events.OnKeyboardOpened(null, System.EventArgs.Empty);
            return ViewState.GetView<PhoneKeyboardWindowView>(model);
        }

        /// <summary>
        /// The closed event is raised before the result check, so it fires on cancel as well as on
        /// OK.
        /// </summary>
        protected override string ConvertResult(object result)
        {
            Events.OnKeyboardClosed(null, System.EventArgs.Empty);
            if (!IsDialogResultOk(result))
            {
                return null;
            }

            return model.Phone;
        }
    }
}

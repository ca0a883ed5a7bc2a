/*
 * Opens a popup for editing a list of strings and records on exit whether the edit was confirmed.
 * The optional validator and normalizator callbacks are only handed to the controller, which is
 * registered as the keyboard controller. Enter must run before Exit.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MultiProps;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class MultiPropertiesEditState : PopupState
    {
        private readonly IStringListEditModel model;
        private readonly Func<string, bool> validator;
        private readonly Func<string, string> normalizator;

        /// <summary>
        /// Read by the caller after the popup closes; it keeps its default false until Exit assigns
        /// it.
        /// </summary>
        public bool Result;

        public MultiPropertiesEditState(IStringListEditModel model, Func<string, bool> validator, Func<string, string> normalizator)
        {
            if (model == null)
                throw new ArgumentNullException("model");
            this.model = model;
            this.validator = validator;
            this.normalizator = normalizator;
        }

        public override View Enter(IPopup popup)
        {
            RegisterKeyboardController(ViewState.ControllerFactory.GetMultiPropertyEdit(popup, model, validator, normalizator));
            return ViewState.GetView<MultiPropertyEditView>(model);
        }

        protected override internal void Exit(object result)
        {
            // True only when the result is a boxed true; a false, null or non-bool result gives
            // false.
            Result = result is bool && (bool)result;
        }
    }
}

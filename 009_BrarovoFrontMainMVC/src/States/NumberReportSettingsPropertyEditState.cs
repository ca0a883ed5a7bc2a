/*
 * Edits a numeric report setting in a popup and returns the entered value as a nullable decimal.
 * The edit model is created in Enter from the property and disposed with the state, so
 * ConvertResult can read it only after Enter has run.
 */
using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings.CustomReports;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Views.Settings;

namespace Brarovo.Front.Main.MVC.States
{
    /// <summary>
    /// Warning! Hieroglyph! Highly depends on view 'NumberReportSettingsPropertyEditView'!
    /// </summary>
    internal sealed class NumberReportSettingsPropertyEditState : PopupState<decimal?>
    {
        private readonly INumberReportSettingsPropertyModel property;

        /// <summary>
        /// Stays null until Enter creates it.
        /// </summary>
        private INumberReportSettingsPropertyEditModel model;

        internal NumberReportSettingsPropertyEditState(INumberReportSettingsPropertyModel property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));

            this.property = property;
        }

        public override View Enter(IPopup popup)
        {
            model = AddDisposable(ViewState.ModelFactory.GetNumberReportSettingsPropertyEdit(property));
            return ViewState.GetView<NumberReportSettingsPropertyEditView>(model);
        }

        protected override decimal? ConvertResult(object result)
        {
            // A decimal passed directly as the result takes precedence; otherwise a non-OK result
            // yields null and OK yields the model's ValueInput.DecimalValue. For example, a boxed
            // 5m returns 5 without reading the input.
            if (result is decimal)
            {
                return (decimal)result;
            }

            if (!IsDialogResultOk(result))
            {
                return null;
            }

            return model.ValueInput.DecimalValue;
        }
    }
}

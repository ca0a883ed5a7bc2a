/*
 * Each method asks ModelFactory for a typed chooser, fills it with items, marks the item that
 * matches the current value, and returns whatever ShowChooserPopup yields for that chooser. Items
 * come from one of three sources: every value of an enum, labelled by ConvertToString; a list
 * passed by the caller, labelled by Caption or Name; or the server's non-deleted tax categories.
 * Each chooser is created inside a using block, so it is disposed once ShowChooserPopup returns,
 * on both normal return and exception.
 */
using System;
using System.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Localization.Resources;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Main.MVC
{
    public sealed partial class ViewManager
    {
        public Maybe<CourierSettlementType> ShowCashRegisterCourierSettlementPopup(CourierSettlementType currentCourierSettlement)
        {
            using (var chooser = ModelFactory.GetChooser<CourierSettlementType>())
            {
                // The enum and list choosers lay their items out in two columns; the tax category
                // chooser leaves ColumnsCount as the factory set it.
                chooser.ColumnsCount = 2;
                // Enum.GetValues returns the values in order of their underlying numbers, so the
                // buttons follow that order rather than declaration order.
                foreach (var value in Enum.GetValues(typeof(CourierSettlementType)).Cast<CourierSettlementType>())
                    chooser.AddItem(value, null, text: value.ConvertToString());

                // SingleOrDefault yields the item type's default when no item's Object equals the
                // current value, and it throws if more than one item matches.
                chooser.SelectedItem = chooser.Items.SingleOrDefault(item => item.Object == currentCourierSettlement);
                return ShowChooserPopup(chooser);
            }
        }

        public Maybe<UploadScheme> ShowCashRegisterUploadSchemeSelectPopup(UploadScheme currentUploadScheme)
        {
            using (var chooser = ModelFactory.GetChooser<UploadScheme>())
            {
                chooser.ColumnsCount = 2;
                foreach (var value in Enum.GetValues(typeof(UploadScheme)).Cast<UploadScheme>())
                    chooser.AddItem(value, null, text: value.ConvertToString());

                chooser.SelectedItem = chooser.Items.SingleOrDefault(item => item.Object == currentUploadScheme);

                return ShowChooserPopup(chooser);
            }
        }

        /// <summary>
        /// Only the values in availableOfdVersions become items, in the order given. An empty
        /// sequence produces a chooser with no items and leaves no match for the current value.
        /// </summary>
        public Maybe<OfdVersion> ShowCashRegisterOfdVersionSelectPopup(
            System.Collections.Generic.IEnumerable<OfdVersion> availableOfdVersions,
            OfdVersion currentOfdVersion)
        {
            using (var chooser = ModelFactory.GetChooser<OfdVersion>())
            {
                chooser.ColumnsCount = 2;
                foreach (var value in availableOfdVersions)
                    chooser.AddItem(value, null, text: value.Caption);

                // Matching uses the == operator of OfdVersion, so the current value is compared
                // under whatever equality that type defines.
                chooser.SelectedItem = chooser.Items.SingleOrDefault(item => item.Object == currentOfdVersion);

                return ShowChooserPopup(chooser);
            }
        }

        /// <summary>
        /// Items are labelled by Name, and the chooser shows only the models the caller passes in.
        /// </summary>
        public Maybe<CashRegisterModelInfo> ShowCashRegisterModelSelectPopup(
            System.Collections.Generic.IEnumerable<CashRegisterModelInfo> availableModels,
            CashRegisterModelInfo currentModelInfo)
        {
            using (var chooser = ModelFactory.GetChooser<CashRegisterModelInfo>())
            {
                chooser.ColumnsCount = 2;
                foreach (var value in availableModels)
                    chooser.AddItem(value, null, text: value.Name);

                chooser.SelectedItem = chooser.Items.SingleOrDefault(item => item.Object == currentModelInfo);

                return ShowChooserPopup(chooser);
            }
        }

        /// <summary>
        /// This follows the same pattern as the model chooser, but for cash drawer options.
        /// </summary>
        public Maybe<CashDrawerOptions> ShowCashRegisterCashDrawerOptionsSelectPopup(
            System.Collections.Generic.IEnumerable<CashDrawerOptions> availableCashDrawerOptions,
            CashDrawerOptions currentCashDrawerOptions)
        {
            using (var chooser = ModelFactory.GetChooser<CashDrawerOptions>())
            {
                chooser.ColumnsCount = 2;
                foreach (var value in availableCashDrawerOptions)
                    chooser.AddItem(value, null, text: value.Name);

                chooser.SelectedItem = chooser.Items.SingleOrDefault(item => item.Object == currentCashDrawerOptions);

                return ShowChooserPopup(chooser);
            }
        }

        public Maybe<TaxationSystem> ShowCashRegisterTaxationSystemSelectPopup(TaxationSystem currentTaxationSystem)
        {
            using (var chooser = ModelFactory.GetChooser<TaxationSystem>())
            {
                chooser.ColumnsCount = 2;
                foreach (var value in Enum.GetValues(typeof(TaxationSystem)).Cast<TaxationSystem>())
                    chooser.AddItem(value, null, text: value.ConvertToString());

                chooser.SelectedItem = chooser.Items.SingleOrDefault(item => item.Object == currentTaxationSystem);

                return ShowChooserPopup(chooser);
            }
        }

        public Maybe<ITaxCategory> ShowTaxCategorySelection(Maybe<ITaxCategory> currentTaxCategory)
        {
            using (var chooser = ModelFactory.GetChooser<ITaxCategory>())
            {
                // The first item carries a null object and the no-VAT caption, so choosing it
                // returns a Maybe that holds null. It is preselected only when the Maybe has a
                // value and compares equal to null.
                chooser.AddItem(
                    null,
                    null,
                    text: CashPageLocalResources.CorrectionChequeTaxRateNoVat,
                    isSelected: currentTaxCategory.HasValue && currentTaxCategory == null);

                // Only categories that are not deleted are listed. If the current category was
                // deleted, no item matches it and nothing is preselected.
                foreach (var taxCategory in Services.ServerEntities.GetAllNotDeleted<ITaxCategory>())
                {
                    // Selection is marked per item through isSelected instead of assigning
                    // SelectedItem after filling.
                    chooser.AddItem(
                        taxCategory,
                        null,
                        text: taxCategory.Name,
                        isSelected: currentTaxCategory.HasValue && currentTaxCategory.Value == taxCategory);
                }

                return ShowChooserPopup(chooser);
            }
        }

        public Maybe<RestaurantPrintOption> ShowCashRegisterRestaurantPrintOptionSelectPopup(
            RestaurantPrintOption restaurantPrintOption)
        {
            using (var chooser = ModelFactory.GetChooser<RestaurantPrintOption>())
            {
                chooser.ColumnsCount = 2;
                foreach (var value in Enum.GetValues(typeof(RestaurantPrintOption)).Cast<RestaurantPrintOption>())
                    chooser.AddItem(value, null, text: value.ConvertToString());

                // The parameter name here does not say "current", but it plays the same role as in
                // the other enum choosers: it picks the preselected item.
                chooser.SelectedItem = chooser.Items.SingleOrDefault(item => item.Object == restaurantPrintOption);
                return ShowChooserPopup(chooser);
            }
        }
    }
}

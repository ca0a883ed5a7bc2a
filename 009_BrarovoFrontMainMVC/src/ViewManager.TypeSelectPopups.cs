/*
 * Builds single-choice popups, each offering the values of one enum or caller-supplied type. Each
 * method asks ModelFactory for a typed chooser and adds one item per candidate, labelled with its
 * display string. Where a current value is passed, it preselects the matching item, then hands the
 * chooser and a localized title to ShowChooserPopup and returns that call's Maybe result
 * unchanged. The chooser sits in a using block, so it is disposed only after ShowChooserPopup has
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.AgentTasks;
using Brarovo.Data;
using Brarovo.Data.ChequeSale;
using Brarovo.Data.NomenclatureModifiers;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Containers;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Common;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Dukpt;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.Loyalty;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Listeners;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Messaging;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Printing;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Users;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.CardProcessor;
using Brarovo.Framework.Common.CashDevices;
using Brarovo.Framework.Configuration;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization;
using Brarovo.Front.Localization.Resources;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Front.Common.MvcFramework;

namespace Brarovo.Front.Main.MVC {
    public sealed partial class ViewManager : DependencyObject, IViewManager, IViewManagerBase, IViewManagerForApi {
        #region Common helpers

        /// <summary>
        /// Offers every Gender value in Enum.GetValues order, which is ascending by underlying
        /// value, with currentGender preselected.
        /// </summary>
        public Maybe<Gender> ShowGenderSelectPopup(Gender currentGender) {
            using (var genders = ModelFactory.GetChooser<Gender>()) {
                foreach (Gender gender in Enum.GetValues(typeof(Gender)).Cast<Gender>()) {
                    genders.AddItem(gender, null, true, gender.ConvertToString());
                }

                // SingleOrDefault leaves the selection at the default when no item matches the
                // current value, and throws InvalidOperationException if more than one item
                // matches.
                genders.SelectedItem = genders.Items.SingleOrDefault(item => item.Object == currentGender);

                return ShowChooserPopup(genders, OrderScreenLocalResources.GenderSelectionPopupTitle);
            }
        }
        #endregion

        #region Correction receipt helpers

        /// <summary>
        /// Same pattern as the gender popup, over every CorrectionReason value, with the result
        /// taken straight from ShowChooserPopup.
        /// </summary>
        public Maybe<CorrectionReason> ShowCorrectionChequeTypeSelectPopup(CorrectionReason currentType) {
            using (var correctionChequeTypes = ModelFactory.GetChooser<CorrectionReason>()) {
                foreach (var type in Enum.GetValues(typeof(CorrectionReason)).Cast<CorrectionReason>()) {
                    correctionChequeTypes.AddItem(type, null, true, type.ConvertToString());
                }
                correctionChequeTypes.SelectedItem =
                    correctionChequeTypes.Items.SingleOrDefault(item => item.Object == currentType);
                return ShowChooserPopup(correctionChequeTypes,
                                        CashPageLocalResources.CorrectionChequeTypeSelectionPopupTitle);
            }
        }

        /// <summary>
        /// Callers may narrow the list: with options {A, B} the popup holds exactly A and B in that
        /// order, and with no options it holds every FfdDocumentType.
        /// </summary>
        public Maybe<FfdDocumentType> ShowFfdDocumentTypeSelectPopup(FfdDocumentType currentOperation,
                                                                     params FfdDocumentType[] options)
        {
            using (var correctionChequeOperations = ModelFactory.GetChooser<FfdDocumentType>())
            {
                // An empty params array falls back to the whole enum. Passing null explicitly for
                // options makes Any() throw ArgumentNullException before any item is added.
                var list = (!options.Any() ? Enum.GetValues(typeof(FfdDocumentType)).Cast<FfdDocumentType>() : options);
                foreach (var operation in list)
                {
                    correctionChequeOperations.AddItem(operation, null, true, operation.ConvertToString());
                }
                // When currentOperation is not one of the offered options, no item matches and
                // nothing is preselected, so the popup opens without a highlighted entry.
                correctionChequeOperations.SelectedItem =
                    correctionChequeOperations.Items.SingleOrDefault(item => item.Object == currentOperation);
                return ShowChooserPopup(correctionChequeOperations,
                                        CashPageLocalResources.CorrectionChequeOperationSelectionPopupTitle);
            }
        }

        /// <summary>
        /// Lists every ChequeTransferType value and preselects currentTransferType, in the same way
        /// as the other correction popups.
        /// </summary>
        public Maybe<ChequeTransferType> ShowCorrectionChequeTransferTypeSelectPopup(ChequeTransferType currentTransferType)
        {
            using (var correctionChequeTransferTypes = ModelFactory.GetChooser<ChequeTransferType>())
            {
                foreach (var transferType in Enum.GetValues(typeof(ChequeTransferType)).Cast<ChequeTransferType>())
                {
                    correctionChequeTransferTypes.AddItem(transferType, null, true, transferType.ConvertToString());
                }
                correctionChequeTransferTypes.SelectedItem =
                    correctionChequeTransferTypes.Items.SingleOrDefault(item => item.Object == currentTransferType);
                return ShowChooserPopup(correctionChequeTransferTypes,
                                        CashPageLocalResources.CorrectionChequeTransferTypeSelectionPopupTitle);
            }
        }

        /// <summary>
        /// Candidates come from the caller rather than from the enum, so only the passed tax rates
        /// are offered, in the order taxRates enumerates them.
        /// </summary>
        public Maybe<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxRate> ShowCorrectionChequeTaxRateSelectPopup(
            Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxRate currentTaxRate, IEnumerable<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxRate> taxRates)
        {
            // The check runs before the chooser is created, so a null taxRates fails fast and no
            // chooser is ever requested or disposed.
            if (taxRates == null)
            {
                throw new ArgumentNullException("taxRates");
            }
            using (var correctionChequeTaxRates =
                ModelFactory.GetChooser<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxRate>())
            {
                // A tax rate repeated in taxRates yields two items for it. If that rate equals
                // currentTaxRate, the SingleOrDefault below throws.
                foreach (var taxRate in taxRates)
                {
                    correctionChequeTaxRates.AddItem(taxRate, null, true, taxRate.ConvertToString());
                }
                correctionChequeTaxRates.SelectedItem =
                    correctionChequeTaxRates.Items.SingleOrDefault(item => item.Object == currentTaxRate);
                return ShowChooserPopup(correctionChequeTaxRates,
                                        CashPageLocalResources.CorrectionChequeTaxRateSelectionPopupTitle);
            }
        }

        /// <summary>
        /// Lists every CorrectionChequePaymentType value and preselects currentPaymentType. The
        /// title comes from the payment-type resource.
        /// </summary>
        public Maybe<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequePaymentType> ShowCorrectionChequePaymentTypeSelectPopup(
            Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequePaymentType currentPaymentType)
        {
            using (var correctionChequePaymentTypes =
                ModelFactory.GetChooser<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequePaymentType>())
            {
                foreach (var type in Enum.GetValues(typeof(Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequePaymentType)).Cast<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequePaymentType>())
                {
                    correctionChequePaymentTypes.AddItem(type, null, true, type.ConvertToString());
                }
                correctionChequePaymentTypes.SelectedItem =
                    correctionChequePaymentTypes.Items.SingleOrDefault(item => item.Object == currentPaymentType);
                return ShowChooserPopup(correctionChequePaymentTypes,
                                        CashPageLocalResources.CorrectionChequePaymentTypeSelectionPopupTitle);
            }
        }

        /// <summary>
        /// Tax system types are all enum values, laid out in two columns, with currentTaxSystemType
        /// preselected.
        /// </summary>
        public Maybe<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxSystemType> ShowCorrectionChequeTaxSystemTypeSelectPopup(
            Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxSystemType currentTaxSystemType)
        {
            using (var taxSystemTypes =
                ModelFactory.GetChooser<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxSystemType>())
            {
                // Set before any items are added. The other correction popups leave ColumnsCount
                // at whatever the chooser starts with.
                taxSystemTypes.ColumnsCount = 2;
                foreach (var taxSystemType in Enum.GetValues(typeof(Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxSystemType)).Cast<Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters.CorrectionChequeTaxSystemType>())
                {
                    taxSystemTypes.AddItem(taxSystemType, null, true, taxSystemType.ConvertToString());
                }
                taxSystemTypes.SelectedItem =
                    taxSystemTypes.Items.SingleOrDefault(item => item.Object == currentTaxSystemType);
                // The title resource is the one named for payment tax system type selection.
                return ShowChooserPopup(taxSystemTypes,
                                        CashPageLocalResources.CorrectionChequePaymentTaxSystemTypeSelectionPopupTitle);
            }
        }

        #endregion

        /// <summary>
        /// Offers only the device types the caller passes, in their given order, laid out in two
        /// columns.
        /// </summary>
        public Maybe<ReaderDeviceType> ShowReaderDeviceTypeSelectPopup(IEnumerable<ReaderDeviceType> availableTypes, ReaderDeviceType currentReaderDeviceType)
        {
            using (var readerDeviceTypes = ModelFactory.GetChooser<ReaderDeviceType>())
            {
                readerDeviceTypes.ColumnsCount = 2;
                // A null availableTypes throws NullReferenceException here, inside the using
                // block, so the chooser is still disposed. Duplicate entries produce duplicate
                // items, and SingleOrDefault throws if a duplicate matches
                // currentReaderDeviceType.
                foreach (var readerDeviceType in availableTypes)
                    readerDeviceTypes.AddItem(readerDeviceType, null, true, readerDeviceType.ConvertToString());

                // If currentReaderDeviceType is not in availableTypes, nothing is preselected.
                readerDeviceTypes.SelectedItem =
                    readerDeviceTypes.Items.SingleOrDefault(item => item.Object == currentReaderDeviceType);
                return ShowChooserPopup(readerDeviceTypes,
                    ReaderDevicesSettingsLocalResources.ReaderDeviceTypeSelectPopupTitle);
            }
        }

        /// <summary>
        /// Language popup: items are the passed locales, laid out in four columns and labelled with
        /// their Name, and the title comes from the caller instead of a resource.
        /// </summary>
        public Maybe<BrarovoLocale> ShowLangSelectPopup(IEnumerable<BrarovoLocale> availableTypes, string title)
        {
            using (var readerDeviceTypes = ModelFactory.GetChooser<BrarovoLocale>())
            {
                readerDeviceTypes.ColumnsCount = 4;
                // Labels use the locale's Name property, not ConvertToString, so the text shown is
                // exactly that property's value.
                foreach (var readerDeviceType in availableTypes)
                    readerDeviceTypes.AddItem(readerDeviceType, null, true, readerDeviceType.Name);

                // No SelectedItem is set, so unlike the other popups this one opens with no
                // preselection and takes no current value.
                return ShowChooserPopup(readerDeviceTypes, title);
            }
        }
    }
}

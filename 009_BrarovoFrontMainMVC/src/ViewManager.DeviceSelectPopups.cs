/*
 * Each method asks ModelFactory for a chooser of one value type, fills it with captioned items,
 * and may preselect the item that matches the current value. It then hands the model and a
 * localized title to ShowChooserPopup and returns that call's Maybe result. The using block
 * disposes the model once the popup call returns. Most methods set a one-column layout, the
 * case-conversion chooser uses two, and the three printer choosers keep the model's default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Brarovo.CashServer.Services.Api;
using Brarovo.CashServer.Services.Api.Buttons;
using Brarovo.CashServer.Services.Data;
using Brarovo.Data;
using Brarovo.Front.Common.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Extensions;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.CardProcessor;
namespace Brarovo.Front.Main.MVC
{
    public sealed partial class ViewManager : DependencyObject, IViewManager, IViewManagerBase, IViewManagerForApi
    {
        /// <summary>
        /// A device with a blank or whitespace DeviceId is captioned by its name alone, or by an
        /// empty string if the name is null. Otherwise the caption is the name and the id on two
        /// lines, so name "A" with id "7" gives "A\n7".
        /// </summary>
        public Maybe<ApplicationReaderDevice> ShowReaderDeviceApplicationDeviceSelectPopup(
            IList<ApplicationReaderDevice> applicationDevices, ApplicationReaderDevice currentDevice)
        {
            using (var model = ModelFactory.GetChooser<ApplicationReaderDevice>())
            {
                model.ColumnsCount = 1;
                foreach (var applicationDevice in applicationDevices)
                    model.AddItem(applicationDevice, caption: string.IsNullOrWhiteSpace(applicationDevice.DeviceId)
                        ? (applicationDevice.DeviceName ?? "")
                        : applicationDevice.DeviceName + "\n" + applicationDevice.DeviceId);
                // A null current device skips preselection. The match compares DeviceId and
                // DeviceName instead of references, so an equal copy of a listed device is still
                // selected. FirstOrDefault picks the first of any duplicates and assigns null when
                // nothing matches.
                if (currentDevice != null)
                    model.SelectedItem = model.Items.FirstOrDefault(item => item.Object.DeviceId == currentDevice.DeviceId && item.Object.DeviceName == currentDevice.DeviceName);

                return ShowChooserPopup(model, ReaderDevicesSettingsLocalResources.ReaderDeviceApplicationDeviceSelectPopupTitle);
            }
        }

        public Maybe<ReaderDeviceCaseConversion> ShowReaderDeviceCaseConversionSelectPopup(
            ReaderDeviceCaseConversion currentCaseConversion)
        {
            using (var model = ModelFactory.GetChooser<ReaderDeviceCaseConversion>())
            {
                model.ColumnsCount = 2;
                // The list is built from every value the enum defines, not from a caller-supplied
                // list, and each caption comes from ConvertToString.
                foreach (var caseConversion in Enum.GetValues(typeof(ReaderDeviceCaseConversion)).Cast<ReaderDeviceCaseConversion>())
                    model.AddItem(caseConversion,
                                  caption: caseConversion.ConvertToString());

                // There is no guard here because an enum value can't be null. SingleOrDefault
                // would throw if more than one listed item equalled the current value.
                model.SelectedItem = model.Items.SingleOrDefault(item => item.Object == currentCaseConversion);

                return ShowChooserPopup(model, ReaderDevicesSettingsLocalResources.ReaderDeviceCaseConversionSelectPopupTitle);
            }
        }

        public Maybe<IPluginButton<(Guid OrderNumber, ICashRegister CashRegister), IScreenToNavigate>> ShowPluginActionForPastOrderSelectPopup(
            IReadOnlyCollection<IPluginButton<(Guid, ICashRegister), IScreenToNavigate>> pluginActions)
        {
            // This guard runs before any chooser is created, so a null collection never reaches
            // ModelFactory.
            if (pluginActions == null) throw new ArgumentNullException(nameof(pluginActions));

            using (var model = ModelFactory.GetChooser<IPluginButton<(Guid, ICashRegister), IScreenToNavigate>>())
            {
                model.ColumnsCount = 1;
                foreach (var pluginAction in pluginActions)
                    model.AddItem(pluginAction, caption: pluginAction.Caption ?? string.Empty);

                return ShowChooserPopup(model, CommonUILocalResources.ChoosePluginActionForClosedOrder);
            }
        }

        public Maybe<Terminal> ShowScalesTerminalSelectPopup(IList<Terminal> terminals, Terminal currentTerminal)
        {
            using (var model = ModelFactory.GetChooser<Terminal>())
            {
                model.ColumnsCount = 1;
                foreach (var terminal in terminals)
                {
                    // If ComputerName is present it is appended in quotes, so NameLocal "Till"
                    // with computer "PC1" gives Till "PC1"; otherwise only NameLocal is shown.
                    var terminalName = string.IsNullOrEmpty(terminal.ComputerName) ? terminal.NameLocal : terminal.NameLocal + " \"" + terminal.ComputerName + "\"";
                    model.AddItem(terminal, caption: terminalName);
                }

                if (currentTerminal != null)
                    model.SelectedItem = model.Items.SingleOrDefault(item => item.Object.Equals(currentTerminal));

                return ShowChooserPopup(model, HardwareSetupLocalResources.SelectTerminalPopupTitle);
            }
        }

        public Maybe<IScaleItem> ShowScalesDriverSelectPopup(IList<IScaleItem> drivers, int currentDriverIndex)
        {
            using (var model = ModelFactory.GetChooser<IScaleItem>())
            {
                model.ColumnsCount = 1;
                foreach (var driver in drivers)
                    model.AddItem(driver, caption: driver.Name);

                // Zero stands for "no current driver", so a driver whose Index is 0 is never
                // preselected. The match is by Index, not by reference.
                if (currentDriverIndex != 0)
                    model.SelectedItem = model.Items.SingleOrDefault(item => item.Object.Index == currentDriverIndex);

                return ShowChooserPopup(model, HardwareSetupLocalResources.ScalesDriverSelectPopupTitle);
            }
        }

        public Maybe<int> ShowNumberSelectPopup(IList<int> numbers, int currentNumber, string popupTitle = null)
        {
            // When no title is given, the shared common selection title is used.
            if (popupTitle is null)
                popupTitle = HardwareSetupLocalResources.CommonSelectionPopupTitle;

            using (var model = ModelFactory.GetChooser<int>())
            {
                model.ColumnsCount = 1;
                foreach (var number in numbers)
                    model.AddItem(number, caption: number.ToString());
                // Zero again means "nothing to preselect", so a 0 in the list is never
                // preselected. The current number must not appear twice in the list, or
                // SingleOrDefault throws.
                if (currentNumber != 0)
                    model.SelectedItem = model.Items.SingleOrDefault(item => item.Object.Equals(currentNumber));

                return ShowChooserPopup(model, popupTitle);
            }
        }

        public Maybe<string> ShowStringSelectPopup(IList<string> strings, string currentString, string popupTitle = null)
        {
            if (popupTitle is null)
                popupTitle = HardwareSetupLocalResources.CommonSelectionPopupTitle;

            using (var model = ModelFactory.GetChooser<string>())
            {
                model.ColumnsCount = 1;
                foreach (var str in strings)
                    model.AddItem(str, caption: str);

                // A null current string skips preselection. Strings are matched by value with
                // Equals, and each string is both the stored item and its caption.
                if (currentString != null)
                    model.SelectedItem = model.Items.SingleOrDefault(item => item.Object.Equals(currentString));

                return ShowChooserPopup(model, popupTitle);
            }
        }

        public Maybe<SerialPortFlowControl> ShowPrinterFlowControlTypeSelectPopup(IEnumerable<SerialPortFlowControl> flowControlTypes, SerialPortFlowControl currentflowControlType)
        {
            using (var model = ModelFactory.GetChooser<SerialPortFlowControl>())
            {
                // Captions here are plain ToString output. The preselection below always runs,
                // because the current value is passed by value.
                foreach (var item in flowControlTypes)
                    model.AddItem(item, caption: item.ToString());

                model.SelectedItem = model.Items.SingleOrDefault(item => item.Object == currentflowControlType);

                return ShowChooserPopup(model, HardwareSetupLocalResources.PrinterFlowControlSelectionPopupTitle);
            }
        }

        public Maybe<PrintOrientation> ShowPrinterPrintOrientationTypeSelectPopup(IEnumerable<PrintOrientation> printOrientationTypes, PrintOrientation currentPrintOrientationType)
        {
            using (var model = ModelFactory.GetChooser<PrintOrientation>())
            {
                // Captions and preselection follow the same pattern as the flow-control chooser
                // above.
                foreach (var item in printOrientationTypes)
                    model.AddItem(item, caption: item.ToString());

                model.SelectedItem = model.Items.SingleOrDefault(item => item.Object == currentPrintOrientationType);

                return ShowChooserPopup(model, HardwareSetupLocalResources.PrinterFlowControlSelectionPopupTitle);
            }
        }

        public Maybe<CheckwayProduct> ShowPrinterProductIdSelectPopup(IEnumerable<CheckwayProduct> productIds, CheckwayProduct currentProductId)
        {
            using (var model = ModelFactory.GetChooser<CheckwayProduct>())
            {
                // Each product is captioned with its ToString output, and the current product is
                // matched with ==.
                foreach (var item in productIds)
                    model.AddItem(item, caption: item.ToString());

                model.SelectedItem = model.Items.SingleOrDefault(item => item.Object == currentProductId);

                return ShowChooserPopup(model, HardwareSetupLocalResources.PrinterProductIdSelectionPopupTitle);
            }
        }
    }
}

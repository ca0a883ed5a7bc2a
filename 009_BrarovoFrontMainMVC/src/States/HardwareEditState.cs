/*
 * Opens the edit popup for one hardware device and picks a model, controller and view from the
 * device's type and configuration. Enter branches on the hardware type. Printers and scales split
 * on whether the device has settings, and scales with ExternalDeviceSettings get their own editor.
 * Cash registers split on driver type, and any other type or driver throws NotSupportedException.
 * Each branch builds the model, binds a controller to it and the popup, and returns a view over
 * the same model, registering model and controller for disposal; COM cash registers first query
 * their settings from the device's agent.
 */
using System;
using Brarovo.CashServer.Services.Data.Hardware;
using Brarovo.Data;
using Brarovo.Data.V3;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using Brarovo.Front.Views;

namespace Brarovo.Front.Main.MVC.States
{
    internal sealed class HardwareEditState : PopupState<bool>
    {
        /// <summary>
        /// Device being edited; its Type, DriverType and Device.Settings decide which editor Enter
        /// builds, and the same object goes to every model factory call.
        /// </summary>
        private readonly IHardwareInfo hardwareInfo;

        public HardwareEditState(IHardwareInfo hardwareInfo)
        {
            this.hardwareInfo = hardwareInfo;
        }

        public override View Enter(IPopup popup)
        {
            switch (hardwareInfo.Type)
            {
                case HardwareType.Printer:
                    // A printer with no settings gets the null-printer editor instead of the
                    // settings editor.
                    if (hardwareInfo.Device.Settings != null)
                    {
                        // The model is created first because the controller and the view are bound
                        // to this same instance; AddDisposable hands it back, so it is registered
                        // for disposal and used in one step.
                        var printerEditModel = AddDisposable(ViewState.ModelFactory.GetHardwarePrinterEditModel(hardwareInfo));
                        AddDisposable(ViewState.ControllerFactory.GetPrinterEdit(printerEditModel, popup));
                        return ViewState.GetView<HardwarePrinterEditView>(printerEditModel);
                    }
                    else
                    {
                        var nullPrinterEditModel = AddDisposable(ViewState.ModelFactory.GetHardwareNullPrinterEditModel(hardwareInfo));
                        AddDisposable(ViewState.ControllerFactory.GetNullPrinterEdit(nullPrinterEditModel, popup));
                        return ViewState.GetView<HardwareNullPrinterEditView>(nullPrinterEditModel);
                    }
                case HardwareType.Scales:
                    if (hardwareInfo.Device.Settings != null)
                    {
                        // The settings type, not the hardware type, separates external scales from
                        // other scales; this check runs only after the null test, so scales
                        // without settings never reach it.
                        if (hardwareInfo.Device.Settings is ExternalDeviceSettings)
                        {
                            var externalScalesEditModel = AddDisposable(ViewState.ModelFactory.GetHardwareExternalScalesEditModel(hardwareInfo));
                            AddDisposable(ViewState.ControllerFactory.GetExternalScalesEdit(externalScalesEditModel, popup));
                            return ViewState.GetView<HardwareExternalScalesEditView>(externalScalesEditModel);
                        }
                        else
                        {
                            var scalesEditModel = AddDisposable(ViewState.ModelFactory.GetHardwareScalesEditModel(hardwareInfo));
                            AddDisposable(ViewState.ControllerFactory.GetScalesEdit(scalesEditModel, popup));
                            return ViewState.GetView<HardwareScalesEditView>(scalesEditModel);
                        }
                    }
                    else
                    {
                        var nullScalesEditModel = AddDisposable(ViewState.ModelFactory.GetHardwareNullScalesEditModel(hardwareInfo));
                        AddDisposable(ViewState.ControllerFactory.GetNullScalesEdit(nullScalesEditModel, popup));
                        return ViewState.GetView<HardwareNullScalesEditView>(nullScalesEditModel);
                    }
                case HardwareType.CashRegister:
                    // Cash registers are chosen by driver rather than by settings: COM gets the
                    // full editor with queried settings, None the null editor, Virtual the virtual
                    // editor.
                    switch (hardwareInfo.DriverType)
                    {
                        case DriverType.Com:
                            {
                                // May be null for an external device or a failed query, and the
                                // model factory receives that null unchanged.
                                var settings = GetFiscalRegisterSettings();
                                var cashRegisterEditModel = AddDisposable(ViewState.ModelFactory.GetHardwareCashRegisterEditModel(hardwareInfo, settings));
                                AddDisposable(ViewState.ControllerFactory.GetCashRegisterEdit(cashRegisterEditModel, popup));
                                return ViewState.GetView<HardwareCashRegisterEditView>(cashRegisterEditModel);
                            }
                        case DriverType.None:
                            {
                                var nullCashRegisterEditModel = AddDisposable(ViewState.ModelFactory.GetHardwareNullCashRegisterEditModel(hardwareInfo));
                                AddDisposable(ViewState.ControllerFactory.GetNullCashRegisterEdit(nullCashRegisterEditModel, popup));
                                return ViewState.GetView<HardwareNullCashRegisterEditView>(nullCashRegisterEditModel);
                            }
                        case DriverType.Virtual:
                            {
                                var virtualCashRegisterEditModel = AddDisposable(ViewState.ModelFactory.GetHardwareVirtualCashRegisterEditModel(hardwareInfo));
                                AddDisposable(ViewState.ControllerFactory.GetVirtualCashRegisterEdit(virtualCashRegisterEditModel, popup));
                                return ViewState.GetView<HardwareVirtualCashRegisterEditView>(virtualCashRegisterEditModel);
                            }
                        default:
                            // Any driver type other than the three handled lands here, so a new
                            // driver type needs its own case above.
                            throw new NotSupportedException();
                    }
                default:
                    // The same holds for hardware types other than printer, scales and cash
                    // register.
                    throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Asks the device's agent for fiscal register info and waits for the reply behind a
        /// progress bar. Returns null for external devices, where no query is sent, and when the
        /// service call throws BrarovoServiceException.
        /// </summary>
        private AgentPostResult GetFiscalRegisterSettings()
        {
            // Starts as null so that the external-device path and the failure path both return
            // null without another assignment.
            AgentPostResult res = null;
            if (!hardwareInfo.Device.IsExternal())
            {
                // res is captured by the delegate, so whatever the delegate assigns is what the
                // method returns.
                ViewState.ViewManager.ExecuteWithProgressBar(delegate
                {
                    try
                    {
                        // A fresh Guid marks this request, and the task names the device by its id
                        // while the call is addressed to the agent that owns it.
                        var task = new QueryInfoTask(true, Guid.NewGuid(), hardwareInfo.Device.Id);
                        var serviceMethodCall = ServiceClientFactory.AgentService.ExecuteDeviceTask(hardwareInfo.Device.AgentId, task);
                        // CallSync blocks inside the progress-bar delegate until the agent's reply
                        // arrives.
                        res = serviceMethodCall.CallSync();
                    }
                    catch (BrarovoServiceException ex)
                    {
                        // Only BrarovoServiceException is caught here; other exceptions leave the
                        // delegate.
                        Log.WarnFormat("Unable to get fiscal register settings. {0}", (object)ex.Message);
                        res = null;
                    }
                }, CommonUILocalResources.LoadingDataWaitMessage);
            }
            return res;
        }
        protected override bool ConvertResult(object result)
        {
            // True only when IsDialogResultOk accepts the popup's result.
            return IsDialogResultOk(result);
        }
    }
}

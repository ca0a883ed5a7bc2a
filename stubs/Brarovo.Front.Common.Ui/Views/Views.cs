// Stand-in for the product's screen and popup views (Brarovo.Front.Views*): plain UserControls that show their model (the DataContext the view factory sets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Windows;
using System.Windows.Controls;
using Brarovo.CashServer.Services.Data;
using Brarovo.Deployment;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;

namespace Brarovo.Front.Views
{
    public class AdditionalOperationsView : View { }
    public class AddressEditView : View { }
    public class AdvancedProductSearchView : View { }
    public class AlertsView : View { }
    public class AllWaiterOrdersView : View { }
    public class AmountEditView : View { public View Init() => this; }
    public class BarcodeEditorView : View { }
    public class ButtonsView : View { }
    public class CalendarView : View { public View Init() => this; }
    public class CashDrawerCheckView : View { public View Init() => this; }
    public class CashRegistersInfoView : View { }
    public class ChangeView : View { }
    public class ChequeAdditionalInfoView : View { }
    public class ChooserScreenWithSearchView : View { }
    public class ClientCardInputView : View { }
    public class CloseCafeSessionView : View { }
    public class ClosedOrderDetailsView : View { }
    public class ComboEditView : View { }
    public class CommentedChooseView : View { }
    public class CommodityMarkEditView : View { }
    public class CompoundOrderItemEditModalView : View { }
    public class CookedProductsView : View { }
    public class CouponEditView : View { }
    public class CurrentCafeSessionOrderDetailsPopupView : View { }
    public class CurrentCafeSessionOrdersScreenView : View { }
    public class CustomerAdditionalInfoView : View { public bool SimpleEditMode { get; private set; } public void Init(bool simpleEditMode) => SimpleEditMode = simpleEditMode; }
    public class CustomerBlackListInfoEditView : View { }
    public class CustomerEditView : View { }
    public class CustomerInBlackListWarningView : View { }
    public class CustomerReadOnlyInfoView : View { }
    public class CustomerReferrerEditView : View { }
    public class DateNumpadView : View { }
    public class DateTimeView : View { }
    public class DeliveriesScreenView : View { }
    public class DeliveryClosedOrderView : View { public View Init() => this; }
    public class DeliveryIntervalsDateTimeView : View { }
    public class DeliveryOrderEditView : View { public View Init() => this; }
    public class DeliveryOrderTypeChooserView : View { }
    public class DeliveryProblemDataEditView : View { }
    public class DiscountsView : View { }
    public class DocumentEditView : View { }
    public class EInvoiceEditView : View { }
    public class EditClosedOrderPaymentsPopupView : View { private Func<IEnumerable> paymentsProvider; public IEnumerable Payments => paymentsProvider?.Invoke(); public void Initialize<TPayment>(Func<IEnumerable<TPayment>> paymentsProvider) => this.paymentsProvider = paymentsProvider; }
    public class EgaisMarkUnsealView : View { }
    public class ErrorReportView : View { }
    public class ExtendedNumericInputView : View { }
    public class ExternalCompanySearchView : View { }
    public class FrontStatusView : View { }
    public class GenericNumpadView : View { }
    public class GroupModifierEditorView : View { }
    public class GuestCountView : View { public bool AdditionalGuestPossible { get; private set; } public View Init(bool additionalGuestPossible) { AdditionalGuestPossible = additionalGuestPossible; return this; } }
    public class HardwareCashRegisterEditView : View { }
    public class HardwareExternalScalesEditView : View { }
    public class HardwareNullCashRegisterEditView : View { }
    public class HardwareNullPrinterEditView : View { }
    public class HardwareNullScalesEditView : View { }
    public class HardwarePrinterEditView : View { }
    public class HardwareScalesEditView : View { }
    public class HardwareSetupView : View { }
    public class HardwareVirtualCashRegisterEditView : View { }
    public class InfoColorTablePopupView : View { }
    public class InputDigitStringView : View { }
    public class InputDiscountCardNumberView : View { }
    public class InventoryItemAmountEditView : View { }
    public class KeyboardWindowView : View { }
    public class KzRefundChequeInfoView : View { }
    public class ListInfoView : View { }
    public class LoadingScreenView : View { }
    public class LoginNumpadView : View { }
    public class LoginView : View { }
    public class MainCashUnavialiableView : View { }
    public class ManageCashDrawersView : View { }
    public class ManualLinkCashDrawersView : View { }
    public class MessagesView : View { public View ResetView() => this; }
    public class MoveDishesToAnotherGuestView : View { }
    public class MultiCashRegistersPaymentModeSelectionView : View { public View ResetView() => this; }
    public class MultiPropertyEditView : View { }
    public class MultipleChooserView : View { }
    public class NewDocumentCreationView : View { }
    public class NumpadPopupView : View { }
    public class OpenCafeSessionView : View { }
    public class OpenOrderSelectView : View { }
    public class OrderEditFastFoodView : View { public bool TopBarExpanded { get; set; } }
    public class OrderEditView : View { public bool SelectOrderMode { get; set; } public bool TopBarExpanded { get; set; } }
    public class OrderItemProductCommentEditView : View { public View Init() => this; }
    public class OrderItemProductOpenPriceEditView : View { public View Init() => this; }
    public class OrderMoveOperationsPopupView : View { }
    public class OrdersByAllTablesView : View { }
    public class OrdersBySectionView : View { }
    public class OrdersByWaiterView : View { }
    public class OrganizationDetailsEditView : View { }
    public class PastOrdersScreenView : View { }
    public class PayInOutView : View { }
    public class PaymentScreenView : View { private Func<IEnumerable> paymentsProvider; public IEnumerable Payments => paymentsProvider?.Invoke(); public void Initialize<TPayment>(Func<IEnumerable<TPayment>> paymentsProvider) => this.paymentsProvider = paymentsProvider; public void Uninitialize() => paymentsProvider = null; }
    public class PermissionsView : View { public View Init() => this; }
    public class PhoneKeyboardWindowView : View { }
    public class PreliminaryOrderPopupView : View { }
    public class PrepayView : View { }
    public class PriceListDocumentChooserView : View { }
    public class PrintStickersForRegularOrderAmountView : View { }
    public class ProcessedDocumentView : View { }
    public class ProductFullInfoView : View { }
    public class ProductSearchView : View { }
    public class ProductSizeChooserView : View { }
    public class ProgressBarView : View { }
    public class QuantityChangerView : View { }
    public class ReaderDeviceConfigurationView : View { }
    public class ReaderDeviceEditView : View { }
    public class ReportsView : View { }
    public class ReserveEditView : View { }
    public class ReservesScreenView : View { }
    public class ReservesSectionSchemaView : View { }
    public class ReturnProductsAdditionalOperationsPopupView : View { }
    public class ReturnProductsFromOrderView : View { }
    public class ReturnProductsView : View { }
    public class SectionSchemaModalView : View { }
    public class ServerConnectionCodeNumpadView : View { }
    public class ShutdownScreenView : View { }
    public class SplitProductView : View { }
    public class StopListProductAmountEditView : View { }
    public class StopListSettingsView : View { }
    public class StopListView : View { }
    public class StreetEditView : View { }
    public class StringSearchView : View { }
    public class SubstitutionCardWizardView : View { public View ResetView() => this; }
    public class TableNumberNumpadView : View { }
    public class TechSupportView : View { }
    public class TimePayServiceTimeLimitEditView : View { }
    public class TimeView : View { }
    public class UnbindCashDrawerView : View { }
    public class UpdateProgressView : View { public DeploymentUpdateContext Context { get; private set; } public View SetContext(DeploymentUpdateContext context) { Context = context; return this; } }
    public class UpgradeLockView : View { }
    public class UserPersonalPageView : View { public void Update() => InvalidateVisual(); }
    public class VatCustomerEditView : View { }
    public class VoucherPaymentView : View { }
    public class WaiterDebtView : View { }
    public class WaiterOrdersPopupView : View { }
    public class WaitingToCourierDeliveriesScreenView : View { }
    public class WriteoffTypeChooseView : View { }
    public class XReportPageView : View { public void Reset() => InvalidateVisual(); }
}

namespace Brarovo.Front.Views.Attendances
{
    public class AttendanceEditView : View { }
    public class AttendancesEditPopupView : View { }
    public class AttendancesEditView : View { }
    public class AttendancesScreenView : View { }
}

namespace Brarovo.Front.Views.BraratroCard51
{
    public class BraratroCard51AuthByPhotoView : View { }
    public class BraratroCard51AuthView : View { }
    public class BraratroCard51PaymentView : View { }
    public class BraratroCard51UserWalletsInfoView : View { }
    public class BraratroCard5BindCertificateView : View { }
    public class BraratroCard5CertificateActivationView : View { }
    public class BraratroCard5DiagnosticsView : View { }
    public class BraratroCard5VerificationView : View { }
    public class BraratroCardCertificateAuthView : View { }
    public class BraratroCardCertificateInfoView : View { }
}

namespace Brarovo.Front.Views.CurrentOrders
{
    public class CurrentClosedOrdersView : View { }
    public class CurrentDocumentsView : View { }
    public class CurrentOpenOrdersView : View { }
    public class CurrentPreliminaryOrdersView : View { }
}

namespace Brarovo.Front.Views.Egais
{
    public class EgaisIncomingInvoiceEditView : View { }
    public class EgaisIncomingInvoiceItemEditView : View { }
    public class EgaisIncomingInvoicesScreenView : View { }
    public class EgaisInvoiceStatusInfoView : View { }
}

namespace Brarovo.Front.Views.Hardware
{
    public class CorrectionChequeFfd10View : View { }
    public class CorrectionChequeView : View { }
}

namespace Brarovo.Front.Views.Kitchen
{
    public class CookingTimeModeNotificationView : View { }
    public class DeletedKitchenItemNotificationView : View { }
    public class KitchenFutureOrdersItemsView : View { }
    public class KitchenProductActionsView : View { }
    public class KitchenProductsByOrderView : View { }
    public class KitchenProductsByProductsView : View { }
    public class KitchenProductsByServeView : View { }
    public class KitchenProductsByStatusView : View { }
    public class KitchenProductsFilterEditView : View { }
}

namespace Brarovo.Front.Views.Maintenance
{
    public class EmergencyCloseCafeSessionView : View { }
    public class ManualResetLocksView : View { }
}

namespace Brarovo.Front.Views
{
    /// <summary>Shows the message box model's title and message, and one button for each button text that is set. A button
    /// executes <see cref="View.ExitCommand"/> with its result, which closes the popup with that result.</summary>
    public class MessageBoxView : View
    {
        public MessageBoxView()
        {
            DataContextChanged += (sender, e) => Content = e.NewValue is IMessageBoxModel model ? Show(model) : null;
        }

        private static UIElement Show(IMessageBoxModel model)
        {
            var type = RemotingServices.IsTransparentProxy(model) ? RemotingServices.GetRealProxy(model).GetProxiedType() : model.GetType();
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            foreach (var (text, result) in new[] { (model.LeftButtonContent, "LeftButtonResult"), (model.MiddleButtonContent, "MiddleButtonResult"), (model.RightButtonContent, "RightButtonResult") })
            {
                if (string.IsNullOrEmpty(text))
                    continue;
                var property = new[] { type }.Concat(type.GetInterfaces()).Select(t => t.GetProperty(result)).FirstOrDefault(p => p != null);
                buttons.Children.Add(new Button { Content = text, Command = ExitCommand, CommandParameter = property?.GetValue(model), Margin = new Thickness(4) });
            }
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = model.Title, FontWeight = FontWeights.Bold });
            panel.Children.Add(new TextBlock { Text = model.Message, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(buttons);
            return panel;
        }
    }
}

namespace Brarovo.Front.Views.ProductAssemblyChart
{
    public class ProductAssemblyChartView : View { public void Reset() => InvalidateVisual(); }
}

namespace Brarovo.Front.Views.ProductStocks
{
    public class ProductStockActionsView : View { }
    public class ProductStocksView : View { }
}

namespace Brarovo.Front.Views.Settings
{
    public class CustomReportSettingsWizardView : View { }
    public class DateTimeIntervalStepView : View { }
    public class EmployeeAttendancesSettingsStepView : View { }
    public class NumberReportSettingsPropertyEditView : View { }
    public class ServerConnectionSettingsView : View { }
    public class SettingsWizardView : View { }
}

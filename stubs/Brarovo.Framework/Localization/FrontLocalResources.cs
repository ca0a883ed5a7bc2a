// Stand-in for the product's localized front-end texts (Brarovo.Front.Localization.Resources): the English texts of the strings the front-end reads,
// with the format placeholders its callers fill.
namespace Brarovo.Front.Localization.Resources
{
    public static class AdditionalOperationsLocalResources
    {
        public static string CafeSessionIsClosed => "Cafe session is closed";
        public static string CafeSessionIsClosedFormat => "Cafe session is closed: {0}";
        public static string CannotCloseCafeSession => "Cannot close cafe session: {0}";
        public static string CannotOpenCafeSession => "Cannot open cafe session: {0}";
        public static string PerformPluginAction => "Perform plugin action";
    }

    public static class AttendanceLocalResources
    {
        public static string ServerUnavailable => "Server unavailable";
        public static string UnableGetCafeSessionsInfo => "Unable get cafe sessions info";
    }

    public static class BarcodeEditorLocalResources
    {
        public static string CountEditTipText => "Count edit tip text";
        public static string NoBarcoderPrinterWarning => "No barcoder printer warning";
    }

    public static class BrarovoCard5LocalResources
    {
        public static string GetCustomerReferrerInfoInProgress => "Get customer referrer info in progress";
        public static string GetWalletsBalancesInProgress => "Get wallets balances in progress";
    }

    public static class BrdLocalResources
    {
        public static string Banquet => "Banquet";
        public static string CancelBanquet => "Cancel banquet";
        public static string CancelReserve => "Cancel reserve";
        public static string ChooseAddress => "Choose address";
        public static string ChooseCancelCause => "Choose cancel cause";
        public static string ChooseCardDiscountType => "Choose card discount type";
        public static string ChooseCity => "Choose city";
        public static string ChooseCourier => "Choose courier";
        public static string ChooseIndexAndStreet => "Choose index and street";
        public static string ChoosePriceCategory => "Choose price category";
        public static string ChooseRegion => "Choose region";
        public static string ChooseStreet => "Choose street";
        public static string ChooseUaeStreet => "Choose uae street";
        public static string CloseBanquet => "Close banquet";
        public static string CloseReserve => "Close reserve";
        public static string CreateNewAddress => "Create new address";
        public static string CreateNewStreet => "Create new street";
        public static string CreateNewUaeStreet => "Create new uae street";
        public static string Customers => "Customers";
        public static string DeleteBanquetHelpMessage => "Delete banquet help message";
        public static string DeleteBanquetTitle => "Delete banquet title";
        public static string DeleteReserveHelpMessage => "Delete reserve help message";
        public static string DeleteReserveTitle => "Delete reserve title";
        public static string DeliveryDateTimeSwitchToIntervals => "Delivery date time switch to intervals";
        public static string Error => "Error";
        public static string GuestComesAction => "Guest comes action";
        public static string GuestCountCannotBeMoreThanOrderGuestCountPattern => "Guest count cannot be more than order guest count: {0}";
        public static string GuestNotArrived => "Guest not arrived";
        public static string GuestRefused => "Guest refused";
        public static string NewCustomer => "New customer";
        public static string NewOrganization => "New organization";
        public static string Organizations => "Organizations";
        public static string OtherReserveCancelCause => "Other reserve cancel cause";
        public static string PrintMerchandiseInvoiceTorg12Caption => "Print merchandise invoice torg 12 caption";
        public static string PrintMerchandiseInvoiceTorg12Question => "Print merchandise invoice torg 12 question";
        public static string Reserve => "Reserve";
        public static string StreetFormat => "Street: {0}, {1}";
    }

    public static class CashPageLocalResources
    {
        public static string CloseCafeSessionOrdersInProcessing => "Close cafe session orders in processing";
        public static string ClosedOrders => "Closed orders";
        public static string CorrectionChequeOperationSelectionPopupTitle => "Correction cheque operation selection popup title";
        public static string CorrectionChequePaymentTaxSystemTypeSelectionPopupTitle => "Correction cheque payment tax system type selection popup title";
        public static string CorrectionChequePaymentTypeSelectionPopupTitle => "Correction cheque payment type selection popup title";
        public static string CorrectionChequeTaxRateNoVat => "Correction cheque tax rate no vat";
        public static string CorrectionChequeTaxRateSelectionPopupTitle => "Correction cheque tax rate selection popup title";
        public static string CorrectionChequeTransferTypeSelectionPopupTitle => "Correction cheque transfer type selection popup title";
        public static string CorrectionChequeTypeSelectionPopupTitle => "Correction cheque type selection popup title";
        public static string Plugins => "Plugins";
        public static string ViewTheListOfSystemOrUserPlugins => "View the list of system or user plugins";
    }

    public static class CashServerLocalResources
    {
        public static string CannotNavigateToPayment => "Cannot navigate to payment";
        public static string CashRegisterErrorFormat => "Cash register error: {0}, {1}";
        public static string ClosedOrdersWithReturnedPaymentsWarning => "Closed orders with returned payments warning: {0}";
        public static string IsCancellationMessage => "Is cancellation message";
        public static string NoCashRegisterInfoBeforeCashOperation => "No cash register info before cash operation: {0}";
        public static string OrdersInClosingStatus => "Orders in closing status";
    }

    public static class ChequeLocalResources
    {
        public static string BillHeaderOrderNumberPattern => "Bill header order number: {0}";
        public static string ResultSum => "Result sum";
        public static string TableAndSectionNumberFormat => "Table and section number: {0}, {1}";
        public static string TableNumberFormat => "Table number: {0}";
    }

    public static class CommonLocalResources
    {
        public static string CashServerStartup_PosError => "Cash server startup pos error";
        public static string CashSessionAlreadyOpenErrorTemplate => "Cash session already open error: {0}";
        public static string CashSessionNotOpenErrorTemplate => "Cash session not open error: {0}";
        public static string ChooseCardToRollMessage => "Choose card to roll message";
        public static string ConfigFileIsBrokenError => "Config file is broken error: {0}";
        public static string ConfigFileRestoreConfirmation => "Config file restore confirmation";
        public static string ContinueConfirm => "Continue confirm";
        public static string CorruptedAppShutdownInfo => "Corrupted app shutdown info";
        public static string Error => "Error";
        public static string FailLockUI => "Fail lock UI";
        public static string GetLicenseConnectionProgressBarMessage => "Get license connection progress bar message: {0}";
        public static string GetLicenseConnectionsProgressBarMessage => "Get license connections progress bar message: {0}";
        public static string IncompatibleWithMainCashRoutine => "Incompatible with main cash routine";
        public static string InsufficientLicenseMessageTitle => "Insufficient license message title";
        public static string KDSUserNotAllowed => "KDS user not allowed: {0}, {1}, {2}";
        public static string KDSUserNotAssigned => "KDS user not assigned";
        public static string KDSUserNotFound => "KDS user not found: {0}";
        public static string KDSUserWasDeleted => "KDS user was deleted: {0}";
        public static string LicenseNotVaid => "License not vaid";
        public static string NotFoundLinkUserWithCashDrawer => "Not found link user with cash drawer: {0}";
        public static string NotFoundTaxationSystems => "Not found taxation systems";
        public static string RequireRightConfirmation => "Require right confirmation";
        public static string RequireRightsConfirmation => "Require rights confirmation";
        public static string RequireRightsOperation => "Require rights operation";
        public static string RollUpCard => "Roll up card";
        public static string Warning => "Warning";
    }

    public static class CommonUILocalResources
    {
        public static string Attention => "Attention";
        public static string CANCEL => "Cancel";
        public static string CashServerUpdateErrorMessage => "Cash server update error message";
        public static string ChequeCancelling => "Cheque cancelling";
        public static string ChequeNotAvailable => "Cheque not available";
        public static string ChooseCashDrawer => "Choose cash drawer";
        public static string ChooseCashRegister => "Choose cash register";
        public static string ChoosePaymentType => "Choose payment type";
        public static string ChoosePluginActionForClosedOrder => "Choose plugin action for closed order";
        public static string ChoosePriceListDocument => "Choose price list document";
        public static string ChooseTaxationSystem => "Choose taxation system";
        public static string ChooserItemComment => "Chooser item comment: {0}, {1}";
        public static string Close => "Close";
        public static string Confirm => "Confirm";
        public static string Confirmed => "Confirmed";
        public static string ExclusiveModeCanceled => "Exclusive mode canceled";
        public static string ExclusiveModeFailed => "Exclusive mode failed";
        public static string ExclusiveModeSet => "Exclusive mode set";
        public static string FreeSpaceError => "Free space error";
        public static string Ignore => "Ignore";
        public static string Information => "Information";
        public static string LoadingDataWaitMessage => "Loading data wait message";
        public static string MaximumCommonCountMessageTemplate => "Maximum common count message: {0}";
        public static string MaximumGuestCountMessageTemplate => "Maximum guest count message: {0}";
        public static string MinimumCommonCountMessageTemplate => "Minimum common count message: {0}";
        public static string NO => "No";
        public static string NonCashPaymentType => "Non cash payment type";
        public static string OK => "OK";
        public static string PleaseWait => "Please wait";
        public static string PriceListDocumentNameFormat => "Price list document name: {0}, {1}";
        public static string Print => "Print";
        public static string Repeat => "Repeat";
        public static string RetryCheque => "Retry cheque";
        public static string Storning => "Storning";
        public static string StorningPerPosition => "Storning per position";
        public static string SystemPendingRestartMessage => "System pending restart message";
        public static string UnsetM => "Not set";
        public static string UnsetU => "Not set";
        public static string Warning => "Warning";
        public static string WrongVersion => "Wrong version";
        public static string YES => "Yes";
    }

    public static class EInvoiceLocalResources
    {
        public static string SelectPublicAdministrationDocumentType => "Select public administration document type";
    }

    public static class EgaisLocalResources
    {
        public static string DataExchangeWithServer => "Data exchange with server";
        public static string EgaisIsNotConfigured => "Egais is not configured";
        public static string ServerIsUnavailableErrorMessage => "Server is unavailable error message";
    }

    public static class HardwareSetupLocalResources
    {
        public static string CommonSelectionPopupTitle => "Common selection popup title";
        public static string PrinterFlowControlSelectionPopupTitle => "Printer flow control selection popup title";
        public static string PrinterProductIdSelectionPopupTitle => "Printer product id selection popup title";
        public static string ScalesDriverSelectPopupTitle => "Scales driver select popup title";
        public static string SelectTerminalPopupTitle => "Select terminal popup title";
    }

    public static class OrderScreenLocalResources
    {
        public static string GenderSelectionPopupTitle => "Gender selection popup title";
        public static string MustSplitFiscalizedOrderQuestion => "Must split fiscalized order question";
        public static string OrderTypeSelectionPopupTitle => "Order type selection popup title";
        public static string ProductSizeChooserTitle => "Product size chooser title";
    }

    public static class PastOrdersLocalResources
    {
        public static string SearchPastOrderWindowHint => "Search past order window hint";
    }

    public static class PaymentPageLocalResources
    {
        public static string CashDrawerPermissionWarning => "Cash drawer permission warning: {0}";
        public static string ConfirmSignature => "Confirm signature";
        public static string OrderInfoUpdating => "Order info updating";
        public static string OrderItemOpenPricePurchaseConflict => "Order item open price purchase conflict";
        public static string OrderItemsOpenPricePurchaseConflict => "Order items open price purchase conflict";
        public static string PaymentFailedDuringShutdownFormat => "Payment failed during shutdown: {0}";
        public static string PaymentTypesNotConfigured => "Payment types not configured";
        public static string UnableToAddAutomaticPayment => "Unable to add automatic payment";
    }

    public static class ProductSearchResources
    {
        public static string FoundByBarCodeTemplate => "Found by bar code: {0}";
        public static string FoundByCategoryName => "Found by category name";
        public static string FoundByFastCodeTemplate => "Found by fast code: {0}";
        public static string FoundByNumberTemplate => "Found by number: {0}";
        public static string ProductEgaisSearching => "Product egais searching";
        public static string ProductSearching => "Product searching";
    }

    public static class Resources
    {
        public static string BraratroDeliveryDemandsFirstReplication => "Deliveries need the first replication with the loyalty server";
        public static string ChooseMarketingSource => "Choose marketing source";
    }

    public static class ReaderDevicesSettingsLocalResources
    {
        public static string ReaderDeviceApplicationDeviceSelectPopupTitle => "Reader device application device select popup title";
        public static string ReaderDeviceCaseConversionSelectPopupTitle => "Reader device case conversion select popup title";
        public static string ReaderDeviceTypeSelectPopupTitle => "Reader device type select popup title";
    }

    public static class TableViewsLocalResources
    {
        public static string BlockUI => "Block UI";
        public static string GuestCountViewTitle => "Guest count view title";
        public static string SelectWaiter => "Select waiter";
    }

    public static class UpdateProgressLocalResources
    {
        public static string AppClosingWhilePreparingToUpgradeConfirmationMessage => "App closing while preparing to upgrade confirmation message";
        public static string ExitToWindowsWhilePreparingToUpgradeButtonText => "Exit to windows while preparing to upgrade button text";
        public static string PreparingToUpgradeMessageTitle => "Preparing to upgrade message title";
        public static string ShutdownWhilePreparingToUpgradeButtonText => "Shutdown while preparing to upgrade button text";
        public static string SystemShutdownWhilePreparingToUpgradeConfirmationMessage => "System shutdown while preparing to upgrade confirmation message";
        public static string UpdateVersionMessageWithTimeout => "Update version message with timeout: {0}";
    }

    public static class WaiterDebtLocalResources
    {
        public static string OrderWillNotSplited => "Order will not splited";
        public static string WarningFormat => "Warning: {0}";
    }
}

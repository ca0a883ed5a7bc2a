// Stand-in for the product's application-wide UI events (Brarovo.Front.Common.Ui.MvcFramework.Events): each On* method raises the event of the same name.
using System;
using System.Windows;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    public static class Events
    {
        public static event RoutedEventHandler GoBack;
        public static event EventHandler SwitchToAdditionalOperations;
        public static event EventHandler LockUI;
        public static event EventHandler LockUIWithCheckAuthType;
        public static event EventHandler OpenDelivery;
        public static event EventHandler NavigateToOrdersView;
        public static event EventHandler ShowTabsByWaiter;
        public static event EventHandler BeforeLockUIByTimer;
        public static event EventHandler CashServerStarted;
        public static event EventHandler MainCashAvailable;
        public static event RoutedEventHandler ShowFrontStatus;
        public static event RoutedEventHandler ShowMessages;
        public static event EventHandler MessagesClose;
        public static event EventHandler CallAccept;
        public static event EventHandler CallHangUp;
        public static event EventHandler PbxMicrophoneMute;
        public static event EventHandler PbxMicrophoneUnmute;
        public static event RoutedEventHandler CookedProductsPopupShow;
        public static event RoutedEventHandler CookedProductsNotificationClose;
        public static event EventHandler KeyboardOpened;
        public static event EventHandler KeyboardClosed;

        public static void OnBeforeLockUIByTimer(object sender) => BeforeLockUIByTimer?.Invoke(sender, EventArgs.Empty);
        public static void OnCashServerStarted(object sender) => CashServerStarted?.Invoke(sender, EventArgs.Empty);
        public static void OnMainCashAvailable(object sender) => MainCashAvailable?.Invoke(sender, EventArgs.Empty);
        public static void OnShowFrontStatus(object sender, RoutedEventArgs e) => ShowFrontStatus?.Invoke(sender, e);
        public static void OnShowMessages(object sender, RoutedEventArgs e) => ShowMessages?.Invoke(sender, e);
        public static void OnMessagesClose(object sender) => MessagesClose?.Invoke(sender, EventArgs.Empty);
        public static void OnCallAccept(object sender) => CallAccept?.Invoke(sender, EventArgs.Empty);
        public static void OnCallHangUp(object sender) => CallHangUp?.Invoke(sender, EventArgs.Empty);
        public static void OnPbxMicrophoneMute(object sender) => PbxMicrophoneMute?.Invoke(sender, EventArgs.Empty);
        public static void OnPbxMicrophoneUnmute(object sender) => PbxMicrophoneUnmute?.Invoke(sender, EventArgs.Empty);
        public static void OnCookedProductsPopupShow(object sender, RoutedEventArgs e) => CookedProductsPopupShow?.Invoke(sender, e);
        public static void OnCookedProductsNotificationClose(object sender, RoutedEventArgs e) => CookedProductsNotificationClose?.Invoke(sender, e);
        public static void OnKeyboardOpened(object sender, EventArgs e) => KeyboardOpened?.Invoke(sender, e);
        public static void OnKeyboardClosed(object sender, EventArgs e) => KeyboardClosed?.Invoke(sender, e);
    }
}

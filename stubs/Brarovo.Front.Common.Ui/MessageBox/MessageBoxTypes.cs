// Stand-in for the product's message-box enums (Brarovo.Front.Common.MessageBox).
namespace Brarovo.Front.Common.MessageBox
{
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Retry,
        Ignore,
        Reset,
        Checked,
        SendBarcode
    }

    public enum MessageBoxButtons
    {
        OK,
        OKCancel,
        OkCancel = OKCancel,
        Cancel,
        Close,
        YesNo,
        YesNoCancel,
        CancelRetry,
        RetryIgnore,
        AbortRetryIgnore
    }

    public enum MessageBoxVariants
    {
        Variant1,
        Variant2,
        Variant3
    }

    public enum BarcodeMessageBoxVariants
    {
        Cancel,
        WithoutBarcode
    }
}

namespace Brarovo.Front.Common.MessageBox
{
    /// <summary>The outcome of a validator that a popup asks before it closes.</summary>
    public sealed class ValidationResult
    {
    }
}

namespace Brarovo.Front.Common.Settings
{
    /// <summary>Settings of the decimal input of the extended numeric popup.</summary>
    public sealed class DecimalInputDialogSettings
    {
    }
}

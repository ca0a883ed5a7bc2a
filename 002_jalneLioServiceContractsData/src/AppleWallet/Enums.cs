/*
 * Wallet pass enums for pass, barcode, field data, field position and image kinds. Each one
 * declares only None, which is zero.
 */
namespace jalneLio.Service.Contracts.Data.AppleWallet
{
    public enum AndroidPassType
    {
        None = 0,
    }

    public enum AppleWalletBarcodeType
    {
        None = 0,
    }

    public enum AppleWalletFieldDataType
    {
        None = 0,
    }

    public enum AppleWalletFieldPosition
    {
        None = 0,
    }

    public enum AppleWalletImageType
    {
        None = 0,
    }
}

/*
 * Maps each LegalEntityWalletType value to a display string taken from the Resources class, so
 * wallet types can be shown by name.
 */
using jalneLio.Service.Contracts.Data.SMS;
using jalneLio.Service.Contracts.Properties;

namespace jalneLio.Service.Contracts.Data.Extensions;

public static class EnumLocalizationExtensions
{
    public static string GetLocalizedName(this LegalEntityWalletType walletType)
    {
        // A value with no resource entry falls back to the enum member name through ToString. This
        // includes a cast number outside the declared members.
        return walletType switch
        {
            LegalEntityWalletType.SubscriptionSms => Resources.LegalEntityWalletTypeSubscriptionSms,
            LegalEntityWalletType.DeliverySms => Resources.LegalEntityWalletTypeDeliverySms,
            LegalEntityWalletType.ServiceSms => Resources.LegalEntityWalletTypeServiceSms,
            _ => walletType.ToString()
        };
    }
}

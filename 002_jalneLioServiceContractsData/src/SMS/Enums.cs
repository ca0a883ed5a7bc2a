/*
 * SMS enums, each with None as zero. The wallet types number three SMS kinds from 1 to 3.
 */
namespace jalneLio.Service.Contracts.Data.SMS
{
    public enum LegalEntityType
    {
        None = 0,
    }

    public enum LegalEntityWalletType
    {
        None = 0,
        SubscriptionSms = 1,
        DeliverySms = 2,
        ServiceSms = 3,
    }

    public enum SmsProviders
    {
        None = 0,
    }
}

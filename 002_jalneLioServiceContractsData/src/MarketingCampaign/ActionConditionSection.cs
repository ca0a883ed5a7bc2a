/*
 * Condition sections; only None, the zero default, is declared.
 */
namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
    public enum ActionConditionSection
    {
        None = 0,
    }
}

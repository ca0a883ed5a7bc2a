/*
 * Pairs a marketing campaign with its action-condition bindings in memory. It carries no
 * serialization attributes, and both properties are set only by the constructor.
 */
using System.Collections.Generic;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign
{
    public class MarketingCampaignWithBindings
    {
        public MarketingCampaignWithBindings(MarketingCampaign marketingCampaign, List<MarketingCampaignActionConditionBinding> bindings)
        {
            MarketingCampaign = marketingCampaign;
            // The list is stored by reference, so even though the property is get-only, callers
            // can still add or remove bindings.
            Bindings = bindings;
        }

        public MarketingCampaign MarketingCampaign { get; }

        public List<MarketingCampaignActionConditionBinding> Bindings { get; }
    }
}

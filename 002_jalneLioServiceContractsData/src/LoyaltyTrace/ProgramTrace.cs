/*
 * Records one loyalty program in a trace by name, with the traces of the marketing campaigns it
 * ran.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.LoyaltyTrace
{
    [DataContract]
    public sealed class ProgramTrace
    {
        public ProgramTrace(string name, IList<MarketingCampaignTrace> marketingCampaignTraces)
        {
            Name = name;
            // The parameter is named marketingCampaignTraces, but the data contract member is
            // named marketingCampaigns.
            MarketingCampaigns = marketingCampaignTraces;
        }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "marketingCampaigns")]
        public IList<MarketingCampaignTrace> MarketingCampaigns { get; set; }
    }
}

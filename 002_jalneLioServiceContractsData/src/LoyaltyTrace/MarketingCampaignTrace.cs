/*
 * Records one marketing campaign in a loyalty trace by id and name, together with the traces of
 * its bindings, using lower camel case member names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.LoyaltyTrace
{
    [DataContract]
    public sealed class MarketingCampaignTrace
    {
        /// <summary>
        /// The bindings list is stored by reference, not copied.
        /// </summary>
        public MarketingCampaignTrace(Guid id, string name, IList<BindingTrace> bindings)
        {
            Id = id;
            Name = name;
            Bindings = bindings;
        }

        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "bindings")]
        public IList<BindingTrace> Bindings { get; set; }
    }
}

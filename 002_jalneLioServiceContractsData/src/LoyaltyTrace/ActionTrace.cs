/*
 * Records one action met while tracing a loyalty calculation, by its id and a short type name,
 * using lower camel case member names in the data contract.
 */
using System;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.LoyaltyTrace
{
    [DataContract]
    public sealed class ActionTrace
    {
        public ActionTrace(Guid id, string shortTypeName)
        {
            Id = id;
            ShortTypeName = shortTypeName;
        }

        [DataMember(Name = "shortTypeName")]
        public string ShortTypeName { get; set; }

        [DataMember(Name = "id")]
        public Guid Id { get; set; }
    }
}

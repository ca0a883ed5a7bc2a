/*
 * Summarizes a marketing campaign for listing: its id, name, an IsActive flag and an
 * IsActiveByDates flag, serialized both as a data contract and as protobuf.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.MarketingCampaign;

[DataContract]
[ProtoContract]
public class MarketingCampaignShort
{
    [DataMember(IsRequired = true), ProtoMember(1, IsRequired = true)]
    public Guid Id { get; set; }

    [DataMember(IsRequired = true), ProtoMember(2, IsRequired = true)]
    public string Name { get; set; }

    /// <summary>
    /// IsActive and IsActiveByDates are separate fields, so either can be true while the other is
    /// false.
    /// </summary>
    [DataMember(IsRequired = true), ProtoMember(3, IsRequired = true)]
    public bool IsActive { get; set; }

    /// <summary>
    /// True, если акция действует в данный момент.
    /// </summary>
    [DataMember(IsRequired = true), ProtoMember(4, IsRequired = true)]
    public bool IsActiveByDates { get; set; }
}

/*
 * Carries a card mask together with the organization or network identifier it applies to, for
 * protobuf-net and DataContract serializers. Both setters are private, so callers fill the request
 * only through the two-argument constructor, while serializers use the empty one.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Card
{
    /// <summary>
    /// Protobuf tags 1 and 2 set the field order on the wire, and renumbering them breaks payloads
    /// that are already encoded.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AddCardMaskRequest
    {

        /// <inheritdoc />
        public AddCardMaskRequest()
        { }

        /// <remarks>
        /// Для использования на уровне BRARATRO BIZ
        /// </remarks>
        /// <inheritdoc />
        public AddCardMaskRequest(CardMask cardMask, Guid organizationOrNetworkId)
        {
            CardMask = cardMask;
            OrganizationOrNetworkId = organizationOrNetworkId;
        }

        /// <summary>
        /// Маска идентификатора карты
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        [DataMember(IsRequired = true)]
        public CardMask CardMask { get; private set; }

        /// <summary>
        /// Идентификатор организации
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        [DataMember(IsRequired = true)]
        public Guid OrganizationOrNetworkId { get; private set; }
    }
}

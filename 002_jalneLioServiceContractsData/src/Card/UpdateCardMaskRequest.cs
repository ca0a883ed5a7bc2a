/*
 * Has the same two members, tags and constructors as the add request for card masks. Its private
 * setters leave the constructor as the only way for callers to fill it, while serializers use the
 * empty constructor.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Card
{
    /// <inheritdoc />
    [ProtoContract]
    [DataContract]
    public class UpdateCardMaskRequest
    {

        /// <inheritdoc />
        public UpdateCardMaskRequest()
        { }

        /// <inheritdoc />
        public UpdateCardMaskRequest(CardMask cardMask, Guid organizationOrNetworkId)
        {
            // Neither argument is checked, so a null mask is stored as given.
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

/*
 * Holds one card identifier mask with its identifier, deletion flag and sort position, serialized
 * under fixed tags 1 to 4. The empty constructor serves serializers, and the four-argument one
 * sets every property.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Card
{
    /// <inheritdoc />
    [ProtoContract]
    [DataContract]
    public class CardMask
    {
        /// <inheritdoc />
        [ProtoMember(1, IsRequired = true)]
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

		/// <inheritdoc />
		[ProtoMember(2, IsRequired = true)]
        [DataMember(IsRequired = true)]
        public string Mask { get; set; }

        /// <inheritdoc />
        [ProtoMember(3, IsRequired = true)]
        [DataMember(IsRequired = true)]
        public bool IsDeleted { get; set; }

        /// <inheritdoc />
        [ProtoMember(4, IsRequired = true)]
        [DataMember(IsRequired = true)]
        public int SortOrder { get; set; }

        /// <inheritdoc />
        public CardMask()
        { }

        /// <inheritdoc />
        public CardMask(Guid id, string mask, bool isDeleted, int sortOrder)
        {
            Id = id;
            Mask = mask;
            IsDeleted = isDeleted;
            SortOrder = sortOrder;
        }

        /// <summary>
        /// IsDeleted and SortOrder are left out of this text, so two masks that differ only in
        /// those values print the same.
        /// </summary>
        public override string ToString()
        {
            return $"Id:{Id}, Mask:{Mask}";
        }
    }
}

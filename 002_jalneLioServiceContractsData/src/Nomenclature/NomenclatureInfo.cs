/*
 * Describes one nomenclature entry whose Type marks it as a product, category or size. It can be
 * serialized both by DataContractSerializer and by protobuf. Only members with DataMember or
 * ProtoMember attributes are serialized, so Category and IsDeleted stay local to the process.
 * Equality and hashing cover every field except Category, so instances can be used as keys in the
 * hash sets of NomenclatureInfoData.
 */
using System;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Api.Data.Nomenclature;
using Brarovo.Framework.Common;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data.Nomenclature
{
    [DataContract]
    [ProtoContract]
    public class NomenclatureInfo : IProductInfo
    {
        /// <summary>
        /// Lets serializers create an empty instance before they fill its members.
        /// </summary>
        private NomenclatureInfo() { }

        /// <summary>
        /// Category is not a parameter here and stays null after this constructor.
        /// </summary>
        public NomenclatureInfo(string name, string code, NomenclatureInfoType type, NomenclatureWarningType warningType,
            Guid id, Guid? categoryId, Guid? productScaleId, bool isDeleted)
        {
            Name = name;
            Code = code;
            Type = type;
            WarningType = warningType;
            Id = id;
            CategoryId = categoryId;
            ProductScaleId = productScaleId;
            IsDeleted = isDeleted;
        }

        /// <summary>
        /// ProtoMember numbers 1 to 7 are the protobuf wire tags; renumbering them makes existing
        /// payloads unreadable.
        /// </summary>
        [DataMember(IsRequired = true, Name = "name"), ProtoMember(1, IsRequired = true)]
        public string Name { get; set; }

        public string Category { get; set; }

        [DataMember(IsRequired = true, Name = "code"), ProtoMember(2, IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true, Name = "type"), ProtoMember(3, IsRequired = true)]
        public NomenclatureInfoType Type { get; set; }

        [DataMember(IsRequired = false, Name = "warning"), ProtoMember(4, IsRequired = false)]
        public NomenclatureWarningType WarningType { get; set; }

        [DataMember(IsRequired = true, Name = "id"), ProtoMember(5, IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = false, Name = "categoryId"), ProtoMember(6, IsRequired = false)]
        public Guid? CategoryId { get; set; }

        [DataMember(IsRequired = false, Name = "productScaleId"), ProtoMember(7, IsRequired = false)]
        public Guid? ProductScaleId { get; set; }

        /// <summary>
        /// Example: Name "Tea" and Code "042" give "Tea (042)", unless the NotIn check of Type
        /// against Category and Size selects the bare Name.
        /// </summary>
        [ProtoIgnore]
        public string DisplayName => Type.NotIn(NomenclatureInfoType.Category, NomenclatureInfoType.Size) ? $"{Name} ({Code})" : Name;

        [ProtoIgnore]
        public bool IsDeleted { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as NomenclatureInfo;
            if (other == null)
                return false;

            // Both hashes come from the same fields compared below, so different hashes already
            // prove inequality and the field comparisons are skipped.
            if (GetHashCode() != other.GetHashCode())
            {
                return false;
            }

            return string.Equals(Name, other.Name) 
                   && Code == other.Code
                   && Type == other.Type
                   && WarningType == other.WarningType
                   && Id == other.Id 
                   && CategoryId == other.CategoryId 
                   && ProductScaleId == other.ProductScaleId 
                   && IsDeleted == other.IsDeleted;
        }

        /// <summary>
        /// Weighted sum of field hashes with prime factors 7 to 31; a null Name or Code hashes like
        /// an empty string. The properties are settable, so changing one while the object is in a
        /// HashSet leaves it stored under a stale hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (Name ?? string.Empty).GetHashCode() * 7
                   + (Code ?? string.Empty).GetHashCode() * 11
                   + Type.GetHashCode() * 13
                   + WarningType.GetHashCode() * 17
                   + Id.GetHashCode() * 19
                   + CategoryId.GetHashCode() * 23
                   + ProductScaleId.GetHashCode() * 29
                   + IsDeleted.GetHashCode() * 31;
        }

        /// <summary>
        /// Unlike DisplayName, this always appends the code, whatever the Type.
        /// </summary>
        public override string ToString()
        {
            return $"{Name} ({Code})";
        }
    }
}

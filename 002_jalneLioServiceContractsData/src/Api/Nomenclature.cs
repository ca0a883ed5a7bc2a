/*
 * Data-contract types for nomenclature data. There are two enums, two empty product contracts and
 * three modifier DTOs. SimpleModifierInfoDto holds a modifier id with its minimum and maximum
 * amount, and ChildModifierInfoDto extends it with a hide flag. GroupModifierInfoDto does not
 * derive from it: it repeats the id, bounds and Required fields and adds a list of child
 * modifiers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Api.Data.Nomenclature
{
    public enum NomenclatureInfoType
    {
        Product = 0,
        Category = 1,
        Size = 2,
    }

    public enum NomenclatureWarningType
    {
        None = 0,
    }

    /// <summary>
    /// A product of the nomenclature as the API sends it.
    /// </summary>
    [DataContract]
    public class ProductInfo
    {
    }

    /// <summary>
    /// The stored form of a product.
    /// </summary>
    [DataContract]
    public class ProductInfoStored
    {
    }

    [DataContract]
    public class SimpleModifierInfoDto
    {
        /// <summary>
        /// Nullable, so an absent default amount stays distinguishable from zero.
        /// </summary>
        [DataMember]
        public int? DefaultAmount { get; set; }

        [DataMember]
        public Guid ModifierId { get; set; }

        [DataMember]
        public int MinAmount { get; set; }

        [DataMember]
        public int MaxAmount { get; set; }

        /// <summary>
        /// Null, true and false are three separate states; null does not mean false.
        /// </summary>
        [DataMember]
        public bool? Required { get; set; }
    }

    [DataContract]
    public class ChildModifierInfoDto : SimpleModifierInfoDto
    {
        [DataMember]
        public bool? HideIfDefaultAmount { get; set; }
    }

    [DataContract]
    public class GroupModifierInfoDto
    {
        [DataMember]
        public bool? ChildModifiersHaveMinMaxRestrictions { get; set; }

        /// <summary>
        /// Nothing here creates the list, so it stays null until it is assigned or deserialized.
        /// </summary>
        [DataMember]
        public List<ChildModifierInfoDto> ChildModifiers { get; set; }

        [DataMember]
        public Guid ModifierId { get; set; }

        [DataMember]
        public int MinAmount { get; set; }

        [DataMember]
        public int MaxAmount { get; set; }

        [DataMember]
        public bool? Required { get; set; }
    }
}

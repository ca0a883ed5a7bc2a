/*
 * Wraps one ProductInfo together with its simple and group modifiers, each kept in a dictionary
 * keyed by Guid. The getters return the live dictionaries, so callers add entries through them.
 * The private readonly fields carry the DataMember attributes, so the fields themselves are
 * serialized rather than the properties.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Api.Data.Nomenclature;

namespace jalneLio.Service.Contracts.Data.Nomenclature
{
    [DataContract]
    public class ProductWithModifiers
    {
        [DataMember]
        private readonly ProductInfo product;
        [DataMember]
        private readonly Dictionary<Guid, SimpleModifierInfoDto> modifiers = new Dictionary<Guid, SimpleModifierInfoDto>();
        [DataMember]
        private readonly Dictionary<Guid, GroupModifierInfoDto> groupModifiers = new Dictionary<Guid, GroupModifierInfoDto>();

        /// <summary>
        /// DataContractSerializer skips constructors and field initializers, so deserialized
        /// dictionaries come only from the payload.
        /// </summary>
        private ProductWithModifiers()
        {
        }

        public ProductWithModifiers(ProductInfo product)
        {
            this.product = product;
        }

        public ProductInfo Product
        {
            get { return product; }
        }

        public Dictionary<Guid, SimpleModifierInfoDto> Modifiers
        {
            get { return modifiers; }
        }

        public Dictionary<Guid, GroupModifierInfoDto> GroupModifiers
        {
            get { return groupModifiers; }
        }
    }
}

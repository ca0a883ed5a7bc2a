/*
 * Two string sets that separate unique codes from codes that are not unique; both are marked
 * required in the serialized contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace jalneLio.Service.Contracts.Data.ProductHierarchy
{
    [DataContract]
    public class ProductHierarchyCodesInfo
    {
        [DataMember(IsRequired = true, Name = "uniqueCodes")]
        public HashSet<string> UniqueCodes { get; set; }

        [DataMember(IsRequired = true, Name = "notUniqueCodes")]
        public HashSet<string> NotUniqueCodes { get; set; }
    }
}

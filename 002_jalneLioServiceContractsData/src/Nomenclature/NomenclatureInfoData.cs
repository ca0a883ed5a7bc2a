/*
 * Holds a full list of nomenclature entries together with three hash sets for products, categories
 * and sizes. The sets use NomenclatureInfo value equality, so entries whose fields all match are
 * stored once. The second constructor keeps the caller's collection references, and a null
 * argument stays null.
 */
using System.Collections.Generic;

namespace jalneLio.Service.Contracts.Data.Nomenclature
{
    public class NomenclatureInfoData
    {
        public IList<NomenclatureInfo> All { get; }
        public ISet<NomenclatureInfo> UniqueProducts { get; }
        public ISet<NomenclatureInfo> UniqueCategories { get; }
        public ISet<NomenclatureInfo> UniqueSizes { get; }

        public NomenclatureInfoData()
        {
            All = new List<NomenclatureInfo>();
            UniqueProducts = new HashSet<NomenclatureInfo>();
            UniqueCategories = new HashSet<NomenclatureInfo>();
            UniqueSizes = new HashSet<NomenclatureInfo>();
        }

        public NomenclatureInfoData(
            IList<NomenclatureInfo> all, 
            ISet<NomenclatureInfo> uniqueProducts, 
            ISet<NomenclatureInfo> uniqueCategories,
            ISet<NomenclatureInfo> uniqueSizes)
        {
            All = all;
            UniqueProducts = uniqueProducts;
            UniqueCategories = uniqueCategories;
            UniqueSizes = uniqueSizes;
        }
    }
}

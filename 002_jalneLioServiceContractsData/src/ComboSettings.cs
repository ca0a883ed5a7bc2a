using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using jalneLio.Service.Contracts.Api.Data.Nomenclature;
using Brarovo.Framework.Common;

namespace jalneLio.Service.Contracts.Data
{
    /// <summary>
    /// Настройки комбо-предложения
    /// </summary>
    [DataContract]
    public class ComboSettings
    {
        public ComboSettings()
        {
            // The parameterless constructor leaves Groups empty; only the full constructor adds a
            // default group.
            LackingGroupsToSuggest = null;
        }

        public ComboSettings(string name, ComboPriceModificationType priceType, decimal price,
            IEnumerable<ComboGroup> groups, int? lackingGroupsToSuggest,
            Guid? categoryId, bool includeModifiers, bool isDiscountsIncompatible, int sortOrder)
        {
            Name = name;
            PriceModificationType = priceType;
            PriceModificationQuantity = price;
            LackingGroupsToSuggest = lackingGroupsToSuggest;
            // Derived from LackingGroupsToSuggest and not passed in. A null suggestion count turns
            // the tip flag off.
            IsShowTipDependsFromNotMainGroup = LackingGroupsToSuggest.HasValue;
            CategoryId = categoryId;
            IncludeModifiers = includeModifiers;
            IsDiscountsIncompatible = isDiscountsIncompatible;
            SortOrder = sortOrder;
            // Groups has no public setter, so its contents are filled in place.
            Groups.Set(groups);
            // A combo never leaves this constructor empty: with no groups it gets one new group
            // holding one default Product entry.
            if(Groups.Count == 0)
            {
                Groups.Add(new ComboGroup());
                Groups[0].Products.Add(new ComboSettings.ComboProduct());
            }
        }

        /// <summary>
        /// Название
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// <see cref="ComboPriceModificationType"/>.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ComboPriceModificationType PriceModificationType { get; set; }

        /// <summary>
        /// ИД категории для комбо-предложения
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CategoryId { get; set; }

        /// <summary>
        /// Кол-во недостающих групп для предложения
        /// <value><c>null</c> - нет предложения</value>
        /// </summary>
        [DataMember(IsRequired = true)]
        public int? LackingGroupsToSuggest { get; set; }

        /// <summary>
        /// <see cref="ComboPriceModificationType"/>. Значение для модификации цены
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PriceModificationQuantity { get; set; }

        /// <summary>
        /// <see cref="ComboSettings.ComboGroup.IsMainGroup"/>. Отображать подсказку в зависимости от неосновных групп
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsShowTipDependsFromNotMainGroup { get; set; }

        /// <summary>
        /// Возможные модификаторы включаются в состав комбо при распознавании товаров
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeModifiers{ get; set; }

        /// <summary>
        /// Состав комбо-предложения
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ComboGroup> Groups { get; private set; } = new List<ComboGroup>();

        /// <summary>
        /// Комбо не совместимо с другими акциями
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsDiscountsIncompatible { get; set; }

        [DataMember(IsRequired = false)]
        public int SortOrder { get; set; }

        public override string ToString()
        {
            return "Name:" + Name;
        }

        [DataContract]
        public class ComboGroup
        {
            /// <summary>
            /// Each new group gets a fresh Id and the localized "new group" name from resources.
            /// </summary>
            public ComboGroup()
            {
                Id = Guid.NewGuid();
                Name = Properties.Resources.ComboSettings_NewGroup;
            }

            public ComboGroup(Guid id, string name, bool isMainGroup, bool isOptionalGroup,
                IEnumerable<ComboProduct> products)
            {
                // An empty Guid is replaced with a new one, so two groups never share Guid.Empty.
                Id = id != Guid.Empty ? id : Guid.NewGuid();
                Name = name;
                IsMainGroup = isMainGroup;
                IsOptionalGroup = isOptionalGroup;
                Products.Set(products);
            }

            [DataMember(IsRequired = true)]
            public Guid Id { get; set; }

            [DataMember(IsRequired = true)]
            public string Name { get; set; }

            /// <summary>
            /// Основная группа
            /// </summary>
            [DataMember(IsRequired = true)]
            public bool IsMainGroup { get; set; }

            /// <summary>
            /// Необязательная группа
            /// </summary>
            [DataMember(IsRequired = false)]
            public bool IsOptionalGroup { get; set; }

            [DataMember(IsRequired = true)]
            public List<ComboProduct> Products { get; set; } = new List<ComboProduct>();
        }

        [DataContract]
        public class ComboProduct
        {
            public ComboProduct()
            {
                Type = ComboProductType.Product;
            }

            [DataMember(IsRequired = true)]
            public ComboProductType Type { get; set; }

            /// <summary>
            /// id категории, группы или номенклатурной позиции в зависимости от <see cref="Type"/>
            /// </summary>
            [DataMember(IsRequired = true)]
            public string Mask { get; set; }

            /// <summary>
            /// Размер элемента
            /// </summary>
            [DataMember(IsRequired = true)]
            public string Size { get; set; }

            /// <summary>
            /// Названия размеров, разделенные запятыми
            /// </summary>
            [DataMember(IsRequired = true)]
            public string SizeNames { get; set; }

            /// <summary>
            /// Модификаторы, которые запрещены к позиции
            /// </summary>
            [DataMember(IsRequired = true)]
            public string ForbiddenModifiers { get; set; }

            /// <summary>
            /// Цена модификации продукта, если <see cref="ComboSettings.PriceModificationType"/> равен <see cref="ComboPriceModificationType.FixedCustomPositionPrice"/>
            /// </summary>
            [DataMember(IsRequired = true)]
            public decimal? PriceModificationAmount { get; set; }

            /// <summary>
            /// Название продукта для отображения в клиенте.
            /// </summary>
            [DataMember(IsRequired = true)]
            public string ProductName { get; set; }
            
            /// <summary>
            /// Название модификаторов, которые запрещены к позиции
            /// </summary>
            [DataMember(IsRequired = true)]
            public string ForbiddenModifiersName { get; set; }

            /// <summary>
            /// Позиция в комбо.
            /// </summary>
            [DataMember(IsRequired = false)]
            public int Position { get; set; }

            /// <summary>
            /// Тип предупреждения для номенклатурной позиции в комбо-предложении. <see cref="NomenclatureWarningType"/>
            /// </summary>
            public NomenclatureWarningType WarningType { get; set; }
        }

        /// <summary>
        /// Members are serialized by name, so renaming one breaks stored or remote data. Reordering
        /// changes the underlying int values.
        /// </summary>
        [DataContract]
        public enum ComboProductType
        {
            [EnumMember]
            Category,

            [EnumMember]
            Group,

            [EnumMember]
            Product,

            [EnumMember]
            ExceptCategory,

            [EnumMember]
            ExceptGroup,

            [EnumMember]
            ExceptProduct
        }

        /// <summary>
        /// Тип модификации цены
        /// </summary>
        [DataContract]
        public enum ComboPriceModificationType
        {
            /// <summary>
            /// Фиксированная цена, <see cref="PriceModificationQuantity"/> - значение цены
            /// </summary>
            [EnumMember]
            FixedPrice,

            /// <summary>
            /// Фиксированная позиционная цена, <see cref="PriceModificationQuantity"/> - цена позиций без <see cref="ComboGroup.IsMainGroup"/>
            /// </summary>
            [EnumMember]
            FixedPositionPrice,

            /// <summary>
            /// Процент скидки на самое дешевое блюдо, <see cref="PriceModificationQuantity"/> - процент.
            /// </summary>
            [EnumMember]
            CheapestProductDiscountPercent,

            /// <summary>
            /// Процент скидки на самое дорогое блюдо, <see cref="PriceModificationQuantity"/> - процент
            /// </summary>
            [EnumMember]
            MostExpensiveProductDiscountPercent,

            /// <summary>
            /// Процент от общей суммы комбо
            /// </summary>
            [EnumMember]
            DiscountPercent,

            /// <summary>
            /// Стоимость позиций без группы <see cref="ComboGroup.IsMainGroup"/> устанавливается в соответствии с <see cref="ComboProduct.PriceModificationAmount"/>.
            /// </summary>
            [EnumMember]
            FixedCustomPositionPrice
        }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace jalneLio.Service.Contracts.Data
{
    /// <summary>
    /// Категории гостей с ограничениями для администратора.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class GuestCategoriesWithRestrictions
    {
        private List<GuestCategory> guestCategories;

        /// <summary>
        /// Категории гостей.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        [DataMember(Name = "guestCategories", IsRequired = true)]
        public List<GuestCategory> GuestCategories
        {
            // A null backing field gives a new empty list on each get. Items added to that list
            // are dropped, so assign the whole list through the setter.
            get { return guestCategories ?? new List<GuestCategory>(); }
            set { guestCategories = value; }
        }

        /// <summary>
        /// Требуется ли пользователю подтвердить добавление категории гостя, если их 64 или больше.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        [DataMember(Name = "isOvercome64LimitConfirmationRequired", IsRequired = true)]
        public bool IsOvercome64LimitConfirmationRequired { get; set; }

        /// <summary>
        /// Возможность добавить новую категорию гостей.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        [DataMember(Name = "canNewCategoryBeCreated", IsRequired = true)]
        public bool CanNewCategoryBeCreated { get; set; }
    }
}

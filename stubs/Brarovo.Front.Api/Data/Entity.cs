// Stand-in for the Front plugin API: the common base of the data objects the Front hands to plugins by value.
using System;

namespace Brarovo.Front.Api.Data
{
    /// <summary>
    /// Objects are copied across the process boundary, so two copies of one entity are equal when their Ids are.
    /// </summary>
    [Serializable]
    public abstract class Entity
    {
        public Guid Id { get; set; }

        public override bool Equals(object obj) => obj is Entity other && other.GetType() == GetType() && other.Id == Id;

        public override int GetHashCode() => Id.GetHashCode();
    }
}

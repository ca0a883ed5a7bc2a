// Stand-in for the Front plugin API: restaurant sections and their tables.
using System;

namespace Brarovo.Front.Api.Data.Organization.Sections
{
    public interface IRestaurantSection
    {
        Guid Id { get; }
        string Name { get; }
    }

    public interface ITable
    {
        Guid Id { get; }
        int Number { get; }
    }

    [Serializable]
    public sealed class RestaurantSection : Entity, IRestaurantSection
    {
        public string Name { get; set; }
    }

    [Serializable]
    public sealed class Table : Entity, ITable
    {
        public int Number { get; set; }
        public RestaurantSection Section { get; set; }
    }
}

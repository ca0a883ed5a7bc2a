/*
 * Plain mutable size record: id, name and scale id.
 */
using System;

namespace jalneLio.Service.Contracts.Data.Nomenclature
{
    public class ProductSize
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid ProductScaleId { get; set; }
    }
}

// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using System;

namespace Brarovo.Front.Controllers.Interfaces.Delivery
{
    public interface IReservesScreenController : IDisposable
    {
        DateTime DateFrom { get; }
        DateTime DateTo { get; }
        void InitialLoadData(DateTime dateFrom, DateTime dateTo);
    }
}

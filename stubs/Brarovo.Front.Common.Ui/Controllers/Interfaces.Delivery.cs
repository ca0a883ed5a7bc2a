// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using Brarovo.Front.Common.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Orders;
using Brarovo.Front.Controllers.Core.Interfaces;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Controllers.Interfaces.Delivery
{
    public interface IReservesScreenController : IDisposable
    {
        DateTime DateFrom { get; }
        DateTime DateTo { get; }
        void InitialLoadData(DateTime dateFrom, DateTime dateTo);
    }
}

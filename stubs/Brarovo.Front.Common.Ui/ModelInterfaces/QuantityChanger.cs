// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.QuantityChanger
{
    public interface IQuantityChangerModel : IDisposable
    {
        IEnumerable<IQuantityItemModel> Items { get; }
    }
    public interface IQuantityItemModel
    {
        int Quantity { get; }
    }
}

// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

namespace Brarovo.CashServer.Services.Data
{
    public interface IDeliveryProblemDataEditModel : IDisposable { }
}

// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware
{
    public class CashDrawerHolder { }
    public interface IManageCashDrawersModel : IDisposable { }
}

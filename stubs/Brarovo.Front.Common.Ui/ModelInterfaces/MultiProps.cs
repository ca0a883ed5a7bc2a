// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.MultiProps
{
    public interface ICustomerMultiPropertyValueEditModel { }
    public interface IStringListEditModel
    {
        IEnumerable<ICustomerMultiPropertyValueEditModel> Values { get; }
    }
}

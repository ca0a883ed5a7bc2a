// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Combos
{
    public class BaseComboInputParams { }
    public interface IComboSimpleProductEditModel { }
    public interface IOrderComboBuilder { }
}

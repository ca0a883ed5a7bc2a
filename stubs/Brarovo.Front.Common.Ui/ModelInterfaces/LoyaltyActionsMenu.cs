// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.LoyaltyActionsMenu
{
    public interface ILoyaltyModel { }
}

// Stand-in for the product's shared UI library (Brarovo.Common.Ui): the front-end names its base window only in an
// unused alias, so this stands in with no members.
namespace Brarovo.Common.Ui
{
    public class BaseWindow
    {
    }
}

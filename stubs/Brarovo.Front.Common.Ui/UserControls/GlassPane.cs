// Stand-in for the product's GlassPane: the translucent layer the view manager lays over the window while a popup is open.
using System.Windows.Controls;

namespace Brarovo.Front.Common.Ui.UserControls
{
    public class GlassPane : UserControl
    {
    }
}

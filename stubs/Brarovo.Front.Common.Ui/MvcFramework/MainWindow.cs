// Stand-in for the product's main-window and view-state contracts (Brarovo.Front.Common.Ui.MvcFramework).
using System;
using System.Windows.Controls;
using System.Windows.Input;
using Brarovo.Front.Common.Ui.UserControls;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    public interface IMainWindow
    {
        Panel MainPanel { get; }
        GlassPane GlassPane { get; }
        GlassPane TransparentGlassPane { get; }
        event KeyEventHandler KeyDown;
        IDisposable PauseHotkeys();
    }

    public interface IViewState
    {
    }
}

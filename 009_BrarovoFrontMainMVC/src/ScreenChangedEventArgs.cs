using System;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Main.MVC.States;

namespace Brarovo.Front.Main.MVC
{
    /// <summary>
    /// The screen the view manager has just entered, with its view.
    /// </summary>
    public sealed class ScreenChangedEventArgs : EventArgs
    {
        public ScreenChangedEventArgs(IScreenState screenState, View view)
        {
            ScreenState = screenState;
            View = view;
        }

        public IScreenState ScreenState { get; }

        public View View { get; }
    }
}

// Stand-in for the product's MVC view base (Brarovo.Front.Common.Ui.MvcFramework.View): a UserControl whose exit command closes the popup it is shown in; disposing it lets go of its model.
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Brarovo.Front.Common.Ui.MvcFramework
{
    public class View : UserControl, IDisposable
    {
        public static readonly RoutedCommand ExitCommand = new RoutedCommand("Exit", typeof(View));

        public View()
        {
            ExitCommandBinding = new CommandBinding(ExitCommand);
            CommandBindings.Add(ExitCommandBinding);
        }

        public CommandBinding ExitCommandBinding { get; }

        /// <summary>Drops the model and the exit binding when the view is thrown away.</summary>
        public virtual void Dispose()
        {
            CommandBindings.Remove(ExitCommandBinding);
            DataContext = null;
        }
    }
}

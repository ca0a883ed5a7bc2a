// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons
{
    public interface IButtonsModel : IDisposable
    {
        IEnumerable<ButtonBase> Buttons { get; set; }
        string Title { get; set; }
    }
    public interface IChooserModel<T> : IDisposable
    {
        string Title { get; set; }
        object HelpMessage { get; set; }
        string CloseButtonText { get; set; }
        int ColumnsCount { get; set; }
        IList<IButtonItemModel<T>> Items { get; }
        IButtonItemModel<T> SelectedItem { get; set; }
        IChooserModel<T> AddItem(T item, string description = null, bool isEnabled = true, string text = null, bool isSelected = false, string caption = null, string name = null);
    }
    public interface IChooserScreenState { }
    public interface IMultipleChooserModel<T> : IDisposable
    {
        string Title { get; set; }
        object HelpMessage { get; set; }
        string CloseButtonText { get; set; }
        int ColumnsCount { get; set; }
        IList<IButtonItemModel<T>> Items { get; }
    }
}

// Stand-in for the product's chooser models (Brarovo.Front.Model): the items of a chooser popup, the selected one, and
// the model factory's methods that fill a chooser from a list or make a search result row.
using System;
using System.Collections.Generic;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Search;
using Brarovo.Framework.Common.Search;

namespace Brarovo.Front.Model
{
    public class ButtonItemModel<T> : IButtonItemModel<T>
    {
        public ButtonItemModel(T item, string name, bool isEnabled = true, string description = null)
        {
            Object = item;
            Name = name;
            IsEnabled = isEnabled;
            Description = description;
        }

        public T Object { get; }
        public string Name { get; }
        public string Description { get; }
        public bool IsEnabled { get; }
        public bool Selected { get; set; }

        public string GetInfoForLog() => $"\"{Name}\"";
    }

    public class ChooserModel<T> : IChooserModel<T>
    {
        public string Title { get; set; }
        public object HelpMessage { get; set; }
        public string CloseButtonText { get; set; }
        public int ColumnsCount { get; set; }
        public IList<IButtonItemModel<T>> Items { get; } = new List<IButtonItemModel<T>>();
        public IButtonItemModel<T> SelectedItem { get; set; }

        public IChooserModel<T> AddItem(T item, string description = null, bool isEnabled = true, string text = null,
            bool isSelected = false, string caption = null, string name = null)
        {
            var button = new ButtonItemModel<T>(item, text ?? caption ?? name ?? item?.ToString(), isEnabled, description);
            Items.Add(button);
            if (isSelected)
                SelectedItem = button;
            return this;
        }

        public void Dispose() { }
    }

    /// <summary>The model factory's methods that take their items from the caller.</summary>
    internal sealed class ModelFactoryMethods
    {
        public StringSearchModel<T> GetSearchResultItem<T>(SearchMatches<T> matches, Func<T, string> getName, bool highlight)
            => new StringSearchModel<T>(matches, getName(matches.Object), highlight);

        public IChooserModel<T> GetChooser<T>(IEnumerable<IButtonItemModel<T>> items)
        {
            var model = new ChooserModel<T>();
            foreach (var item in items ?? new IButtonItemModel<T>[0])
                model.Items.Add(item);
            return model;
        }

        public IChooserModel<T> GetChooser<T>(IEnumerable<T> items, Func<T, string> nameFunc, int maxColumns)
        {
            var model = new ChooserModel<T> { ColumnsCount = maxColumns };
            foreach (var item in items)
                model.AddItem(item, text: nameFunc(item));
            return model;
        }
    }
}

// Stand-in for the product's WPF helpers around views: the attached title of popup views, the resource dictionaries with a cache,
// the kitchen screen resources and the application helper (Brarovo.Front.Common.Ui.*, Brarovo.Common.Ui.Helpers).
using System.Windows;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Common.Ui.AttachedServices
{
    /// <summary>Extra properties a view carries for the popup that shows it.</summary>
    public static class AdditionalProps
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.RegisterAttached("Title", typeof(string), typeof(AdditionalProps), new PropertyMetadata(null));

        public static void SetTitle(DependencyObject element, string value) => element.SetValue(TitleProperty, value);
    }
}

namespace Brarovo.Front.Common.Ui.Resources
{
    /// <summary>A resource dictionary loaded from its source; resetting the cache loads it again.</summary>
    public class AdvancedResourceDictionary : ResourceDictionary
    {
        public void ResetCache()
        {
            var source = Source;
            if (source == null)
                return;
            Clear();
            Source = source;
        }
    }

    /// <summary>Loads the kitchen screens' resources once per run.</summary>
    public static class KitchenResourceManager
    {
        /// <summary>The stand-in views need no resources of their own: there is nothing to load.</summary>
        public static void EnsureResourcesLoaded()
        {
        }
    }
}

namespace Brarovo.Common.Ui.Helpers
{
    public sealed class WpfApplicationHelper : IApplicationHelper
    {
        public WpfApplicationHelper(bool useUiAutomationPeer)
        {
            UseUiAutomationPeer = useUiAutomationPeer;
        }

        public bool UseUiAutomationPeer { get; }
    }
}

// Stand-in for the product's view factory (Brarovo.Front.Views): creates the requested view with the model as its DataContext.
using Brarovo.Front.Common.Ui.MvcFramework;
using Microsoft.Extensions.DependencyInjection;

namespace Brarovo.Front.Views
{
    internal sealed class ViewFactory : IViewFactory
    {
        public TView GetView<TView>(object dataContext) where TView : View, new()
        {
            return new TView { DataContext = dataContext };
        }

        /// <summary>Views are created anew for every request, so no cached view or resource is left to drop.</summary>
        public void ResetCache()
        {
        }
    }

    public static class ViewFactoryServiceCollectionExtensions
    {
        public static IServiceCollection RegisterViewFactory(this IServiceCollection services)
            => services.AddSingleton<IViewFactory, ViewFactory>();
    }
}

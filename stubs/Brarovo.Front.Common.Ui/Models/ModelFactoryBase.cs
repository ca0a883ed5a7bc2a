// Stand-in for the product's model factory (Brarovo.Front.Model): the factory hands out plain models (PropertyBag), and
// its registration puts the factory and its session-wide models into the host's services.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Brarovo.Front.Model
{
    public abstract class ModelFactoryBase
    {
        private static IModelFactory instance;

        public static IModelFactory Instance
        {
            get { return instance ?? (instance = PropertyBag.Create<IModelFactory>(new ModelFactoryMethods())); }
        }
    }

    public static class ModelServiceCollectionExtensions
    {
        public static IServiceCollection RegisterModelFactory(this IServiceCollection services)
            => services.AddSingleton(_ => ModelFactoryBase.Instance);

        public static IServiceCollection RegisterModels(this IServiceCollection services)
            => services
                .AddSingleton(_ => ModelFactoryBase.Instance.ActiveSession)
                .AddSingleton(_ => ModelFactoryBase.Instance.CookedProducts);
    }
}

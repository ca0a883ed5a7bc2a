// Stand-in for the product's model factory (Brarovo.Front.Model): the factory hands out plain models (PropertyBag).
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;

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
}

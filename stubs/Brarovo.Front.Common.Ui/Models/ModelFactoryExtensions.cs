// Stand-in for the product's model factory (Brarovo.Front.Model): the buttons popup model. It stands outside
// IModelFactory because its WPF parameter type would keep the factory interface from loading where WPF is absent
// (Mono), which the front-end's non-UI classes and their tests reach through ModelFactoryBase.
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Buttons;
using Brarovo.Front.Model;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces
{
    public static class ModelFactoryExtensions
    {
        public static IButtonsModel GetButtons(this IModelFactory modelFactory, IEnumerable<ButtonBase> buttons)
        {
            var model = PropertyBag.Create<IButtonsModel>();
            model.Buttons = buttons;
            return model;
        }
    }
}

// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CompoundOrderItems
{
    public class ComboGroupResrictions
    {
        public ComboGroupResrictions(IGroupSpecificationModel groupSpecification)
        {
            GroupSpecification = groupSpecification;
        }
        public IGroupSpecificationModel GroupSpecification { get; }
    }
    public class CompoundItemCreateParams { }
    public interface IComboCompoundProductEditModel
    {
        object CompoundEditModel { get; set; }
        IGroupSpecificationModel GroupSpecification { get; }
    }
    public interface ICompoundOrderItem { }
    public interface IGroupSpecificationModel { }
    public interface IOrderItemComboModel { }
    public interface IOrderItemCompoundModel { }
}

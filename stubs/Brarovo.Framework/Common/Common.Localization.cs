// Stand-in for the product's shared framework library (Brarovo.Common.*): namespace Brarovo.Common.Localization.
namespace Brarovo.Common.Localization
{
    /// <summary>Marks the popup that asks for the change to give back.</summary>
    public interface IChangeState
    {
    }
}

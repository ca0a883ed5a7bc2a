// Stand-in for the product's synchronization contracts (Brarovo.Contracts.Synchronization.Data): the card usage mode of a venue.
namespace Brarovo.Contracts.Synchronization.Data
{
    public enum BraratroCard5Usage
    {
        None = 0,
    }
}

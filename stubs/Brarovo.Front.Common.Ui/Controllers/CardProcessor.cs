// Stand-in for the product's card processor (Brarovo.Front.Controllers): the magnetic card and key readers are devices
// this machine lacks, so the processor is a plain one (PropertyBag) that stores what is set and reads no card.
using Brarovo.Framework.Common.CardProcessor;
using Brarovo.Front.Model;

namespace Brarovo.Front.Controllers
{
    public static class CardProcessor
    {
        public static ICardProcessor Instance { get; } = PropertyBag.Create<ICardProcessor>();
    }
}

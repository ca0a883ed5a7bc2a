// Stand-in for the product's shared framework library (Brarovo.Framework.*, Brarovo.Common.*): namespace Brarovo.Framework.Common.CardProcessor, only the members the front-end calls.
using System;

namespace Brarovo.Framework.Common.CardProcessor
{
    public interface ICardProcessor
    {
    }

    public interface IDiscountCard
    {
    }

    public class MultiCardRolledEventArgs : EventArgs
    {
    }

    public class ReaderDevice
    {
    }
}

// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Api,
// what a plug-in's input request gets back from the front-end.
using Brarovo.CashServer.Services.Data;

namespace Brarovo.CashServer.Services.Api
{
    public interface IInputResult
    {
    }
}

namespace Brarovo.CashServer.Services.Api.Input
{
    public class CardInputResult : IInputResult
    {
        public CardInputResult(MagnetTrackData card)
        {
            Card = card;
        }

        public MagnetTrackData Card { get; }
    }

    public class NumberInputResult : IInputResult
    {
        public NumberInputResult(decimal number)
        {
            Number = number;
        }

        public decimal Number { get; }
    }
}

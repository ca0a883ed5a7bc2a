// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Api,
// what a plug-in's input request gets back from the front-end.
using Brarovo.CashServer.Services.Data;

namespace Brarovo.CashServer.Services.Api
{
    public interface IInputResult
    {
    }

    /// <summary>Where a plug-in's action wants the front-end to go next.</summary>
    public interface IScreenToNavigate
    {
    }

    /// <summary>The order screen of an order.</summary>
    public class ScreenWithOrderToNavigate : IScreenToNavigate
    {
        public ScreenWithOrderToNavigate(Data.Orders.IBaseOrder order)
        {
            Order = order;
        }

        public Data.Orders.IBaseOrder Order { get; }
    }
}

namespace Brarovo.CashServer.Services.Api.Buttons
{
    using System;

    /// <summary>A button a plug-in adds; clicking it runs the plug-in's action in the given context.</summary>
    public interface IPluginButton<in TContext, out TResult>
    {
        string Caption { get; }
        TResult OnClick(TContext context, Action<string> changeProgressMessage);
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

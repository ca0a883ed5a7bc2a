// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.ValueInput
{
    public interface IDigitStringValueInputModel : IDisposable
    {
        void SetValue(string defaultValue);
        string StringValue { get; }
    }
    public interface IMagnetCardListenerModel : IDisposable
    {
        MagnetTrackData Card { get; }
    }
    public interface IMoneyNumpadStateModel
    {
        decimal? DecimalValue { get; }
    }
    public interface IMoneyValueInputModel : IDisposable
    {
        decimal? DecimalValue { get; }
    }
    public interface INumberValueInputModel : IDisposable
    {
        int DecimalValue { get; }
        int Precision { get; set; }
        void SetValue(int value);
    }
    public interface IPayInOutModel : IDisposable
    {
        IMoneyNumpadStateModel MoneyNumpadState { get; }
    }
    public enum NumberValueInputModelMode
    {
        ByKeyboard,
        Int,
        Integer,
        Real,
        TableNumberInput,
    }
}

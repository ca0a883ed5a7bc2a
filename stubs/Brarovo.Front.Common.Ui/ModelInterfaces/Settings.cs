// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data.Settings;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Settings
{
    public interface IBaseValueInputModel
    {
        void SetValue(string code);
        string StringValue { get; }
    }
    public interface IServerConnectionSettingsModel : IDisposable
    {
        string Code { get; }
        IBaseValueInputModel PinpadNumpadState { get; }
    }
    public interface ISettingsStepModelBase
    {
        void Load(ISettings settings);
        void Save(ISettings settings);
    }
}

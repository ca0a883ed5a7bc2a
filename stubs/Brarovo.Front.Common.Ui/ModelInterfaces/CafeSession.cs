// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession
{
    public interface ICafeSessionInfoModel : IDisposable { }
    public interface ICloseCafeSessionModel : IDisposable { }
    public interface ICloseCafeSessionWizardModel : IDisposable
    {
        IOperationalDayWizardModel OperationalDayWizardModel { get; set; }
    }
    public interface IOpenCafeSessionWizardModel : IDisposable
    {
        bool GoBackOnFinish { get; set; }
        IOperationalDayWizardModel OperationalDayWizardModel { get; set; }
    }
    public class SessionStepCanceledException : Exception
    {
        public SessionStepCanceledException() { }
        public SessionStepCanceledException(string message) : base(message) { }
    }
}

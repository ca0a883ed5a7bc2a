// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.BraratroCard51
{
    public interface IBraratroCard51AuthByPhotoModel { }
    public interface IBraratroCard51AuthModel : IDisposable { }
    public interface IBraratroCard51PaymentModel : IDisposable
    {
        ISumNumpadStateModel SumNumpadState { get; }
    }
    public interface IBraratroCardCertificateAuthModel : IDisposable { }
    public interface ISumNumpadStateModel
    {
        decimal? DecimalValue { get; }
    }
}

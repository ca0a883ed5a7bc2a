using System;
using Brarovo.Front.Api.Devices;

namespace Brarovo.Front.Api.Tests.Framework
{
    /// <summary>
    /// Registered with the Front by a test process; the Front calls it back when the register is started and keeps
    /// the register it creates, which the tests then inspect.
    /// </summary>
    public sealed class SampleCashRegisterFactory : MarshalByRefObject, ICashRegisterFactory
    {
        public string CodeName => nameof(SampleCashRegister);

        public string DefaultDeviceFriendlyName => "Внешний фискальный регистратор";

        /// <summary>The register last created by the Front; null before the register is started.</summary>
        public SampleCashRegister SampleCashRegister { get; private set; }

        public ICashRegister Create(Guid deviceId)
        {
            SampleCashRegister = new SampleCashRegister();
            return SampleCashRegister;
        }

        public override object InitializeLifetimeService() => null;
    }
}

// Stand-in for the Front plugin API: fiscal registers that a plugin provides to the Front.
using System;
using Brarovo.Front.Api.Data.Device.Tasks;

namespace Brarovo.Front.Api.Devices
{
    public interface ICashRegisterInfo
    {
        Guid Id { get; }
        string FriendlyName { get; }
    }

    /// <summary>Registered by a plugin; the Front asks it for the register when the register is started.</summary>
    public interface ICashRegisterFactory
    {
        string CodeName { get; }
        string DefaultDeviceFriendlyName { get; }
        ICashRegister Create(Guid deviceId);
    }

    /// <summary>The register the Front sends its fiscal and text documents to. A fault is thrown back as an exception.</summary>
    public interface ICashRegister
    {
        /// <summary>A sale cheque, or a refund cheque when <see cref="ChequeTask.IsRefund"/> is set.</summary>
        void DoCheque(ChequeTask task);
        void DoPrepay(ChequeTask task);
        void DoCorrection(Ffd11CorrectionTask task);
        void PrintText(PrintTextTask task);
    }

    [Serializable]
    public sealed class CashRegisterInfo : Data.Entity, ICashRegisterInfo
    {
        public string FriendlyName { get; set; }
    }
}

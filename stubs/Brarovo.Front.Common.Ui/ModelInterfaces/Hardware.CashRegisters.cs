// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using Brarovo.CashServer.Services.Data;
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters
{
    public class CashDrawerOptions
    {
        public string Name { get; set; }
    }
    public enum CashRegisterCloseEncashmentSetup { }
    public class CashRegisterModelInfo
    {
        public string Name { get; set; }
    }
    public enum CorrectionChequePaymentType { }
    public enum CorrectionChequeTaxRate { }
    public enum CorrectionChequeTaxSystemType { }
    public interface ICommodityMarkEditModel : IDisposable
    {
        List<string> Codes { get; }
        ICommodityMarkInfo CommodityMarkInfo { get; }
    }
    public interface ICorrectionChequeItemModel { }
}

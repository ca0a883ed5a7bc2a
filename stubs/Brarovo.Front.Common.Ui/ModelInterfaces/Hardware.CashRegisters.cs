// Stand-in for the product's model interfaces library (Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces):
// only the members the front-end calls, typed as its callers use them.
using System;
using System.Collections.Generic;

namespace Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Hardware.CashRegisters
{
    public class CashDrawerOptions { }
    public class CashRegisterCloseEncashmentSetup { }
    public class CashRegisterModelInfo { }
    public interface ICommodityMarkEditModel
    {
        List<string> Codes { get; }
        string CommodityMarkInfo { get; }
    }
    public interface ICorrectionChequeItemModel { }
}

// Stand-in for the product's printing base of the front-end (Brarovo.Front.Common.Core.PrintManagerCore): bills are sent to the
// printing agent as the cheque templates lay them out for the terminal's default cash register; markup goes out as a report.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Brarovo.CashServer.Agent.Print;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Front.Controllers.Core.Interfaces;

namespace Brarovo.Front.Common.Core
{
    public abstract class PrintManagerCore : IPrintManagerCore
    {
        /// <summary>The cash register whose settings the bill is laid out for: the terminal's default one.</summary>
        protected ICashRegister GetDefaultCashRegisterRuntimeInfo() => ServiceFactory.Instance.LocalDevices.DefaultCashRegister;

        /// <summary>
        /// Prints what the bill factory lays out; the factory is told whether the terminal's own printer may stand in for the
        /// printer of the order's section.
        /// </summary>
        protected void PrintBill(Func<bool, IEnumerable<PrintItem>> printItemFactory, bool allowTerminalOverride, IBaseOrder order)
        {
            if (printItemFactory == null)
                throw new ArgumentNullException(nameof(printItemFactory));
            if (order == null)
                throw new ArgumentNullException(nameof(order));
            foreach (var printItem in printItemFactory(allowTerminalOverride))
                PrintManager.PrintBill(printItem.RestaurantSection, printItem.DocumentRoot, false).ContinueWithStandardPrintContinuation();
        }

        protected void PrintMarkupAsReport(XElement markup)
        {
            if (markup == null)
                throw new ArgumentNullException(nameof(markup));
            PrintManager.PrintBill(null, markup, false).ContinueWithStandardPrintContinuation();
        }
    }
}

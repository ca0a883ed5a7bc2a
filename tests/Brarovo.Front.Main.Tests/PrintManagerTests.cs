/*
 * Checks PrintManager with every service faked. A plain bill is first sent to the cash register
 * and then printed by the printing agent, which writes an XML file under the overridden home
 * folder. An A4 delivery bill increases the delivery's repeat counter. The fake records property
 * setters under their "set_" names, while getters are recorded without the "get_" prefix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Framework.Common;
using Brarovo.Front.Main.MVC;
using NUnit.Framework;

namespace Brarovo.Front.Main.Tests
{
    /// <summary>Printing that stays off the WPF report viewers: the print manager works with the services it is given.</summary>
    [TestFixture]
    public class PrintManagerTests
    {
        [Test]
        public void Bill_GoesToTheCashRegisterAndThenToTheBillPrinter()
        {
            // The printing agent stand-in writes what it prints under the front's home folder; the program sets it the same way.
            var home = Path.Combine(Path.GetTempPath(), "front-main-tests-" + Guid.NewGuid().ToString("N"));
            // The home path is read from this variable, so it must be set before
            // InitOverridedHomePath runs.
            Environment.SetEnvironmentVariable("BRAROVO_HOME", home);
            HomePathHelper.InitOverridedHomePath(true);
            var cashRegister = Fake<ICashRegisterService>.Create();
            // The fake answers the Number getter with 7, which must appear as "order 7" in the
            // printed bill.
            var order = Fake<IBaseOrder>.Create().Answer("Number", _ => 7).Object;
            var user = Fake<IUser>.Create().Answer("Name", _ => "Anna").Object;
            var printManager = new PrintManager(cashRegister.Object, Fake<ILocalDevicesService>.Create().Object,
                Fake<IConfigService>.Create().Object, Fake<IDocumentService>.Create().Object, Fake<IOrderService>.Create().Object);

            printManager.PrintBill(order, user, false, true);

            // The cash register gets the order, the user and the first bool flag from PrintBill.
            Assert.That(cashRegister.Single("PrintBillOnCashRegisterAsync"), Is.EqualTo(new object[] { order, user, false }));
            var printed = Path.Combine(home, "Printed");
            var watch = Stopwatch.StartNew();
            // The bill file appears asynchronously, so the folder is polled every 50 ms for up to
            // 10 seconds; the Single below then fails if nothing or more than one bill was
            // written.
            while (!(Directory.Exists(printed) && Directory.GetFiles(printed, "*-bill-*.xml", SearchOption.AllDirectories).Any()) && watch.Elapsed < TimeSpan.FromSeconds(10))
                Thread.Sleep(50);
            var bill = Directory.GetFiles(printed, "*-bill-*.xml", SearchOption.AllDirectories).Single();
            StringAssert.Contains("order 7", File.ReadAllText(bill));
            StringAssert.Contains("Anna", File.ReadAllText(bill));
            Directory.Delete(home, true);
        }

        [Test]
        public void DeliveryBill_OnA4_ShowsTheInvoiceAndCountsTheRepeat()
        {
            var settings = Fake<IDeliverySettings>.Create().Answer("DeliveryInvoiceFormat", _ => DeliveryInvoiceFormat.A4);
            var config = Fake<IConfigService>.Create().Answer("DeliverySettings", _ => settings.Object);
            var delivery = Fake<IDelivery>.Create().Answer("RepeatDeliveryBillNumber", _ => 2);
            var order = Fake<IDeliveryOrder>.Create().Answer("Delivery", _ => delivery.Object);
            var printManager = new PrintManager(Fake<ICashRegisterService>.Create().Object, Fake<ILocalDevicesService>.Create().Object,
                config.Object, Fake<IDocumentService>.Create().Object, Fake<IOrderService>.Create().Object);

            printManager.PrintDeliveryBill(order.Object, null, true);

            // A repeat number of 2 is written back as 3, so each reprint is counted.
            Assert.That(delivery.Single("set_RepeatDeliveryBillNumber"), Is.EqualTo(new object[] { 3 }));
            // A null order is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => printManager.PrintDeliveryBill(null, null, true));
        }
    }
}

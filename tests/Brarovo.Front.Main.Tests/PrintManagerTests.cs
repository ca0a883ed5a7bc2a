using System;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Config;
using Brarovo.CashServer.Services.Data;
using Brarovo.Front.Main.MVC;
using NUnit.Framework;

namespace Brarovo.Front.Main.Tests
{
    /// <summary>Printing that stays off the WPF report viewers: the print manager works with the services it is given.</summary>
    [TestFixture]
    public class PrintManagerTests
    {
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

            Assert.That(delivery.Single("set_RepeatDeliveryBillNumber"), Is.EqualTo(new object[] { 3 }));
            Assert.Throws<ArgumentNullException>(() => printManager.PrintDeliveryBill(null, null, true));
        }
    }
}

/*
 * Checks that the fiscal pre-cheque path raises the BeforeDoCheque notification with the right
 * order and payments. Each test builds a bar-section order with one product and adds a payment
 * covering the order total. It then prints the fiscal cheque before payment and pays the order,
 * which leaves no open order behind. Two tests capture the notification payload into a shared
 * field through a subscription. The other two count how often the notification fires using
 * Helper.Act.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Extensions;
using Brarovo.Front.Api.Tests.Framework;
using Brarovo.Front.Api.Tests.Framework.Common;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.FiscalPrecheque.NotificationTests
{
    [TestFixture]
    public sealed class BeforeDoChequeNotification : TestFixtureBase
    {
        /// <summary>
        /// Set once per fixture in WarmUp and reused by every test to authorise order, payment and
        /// print operations.
        /// </summary>
        private ICredentials adminCredentials;
        /// <summary>
        /// Reassigned at the start of each test; UpdateOrder takes it by ref, so the field, not a
        /// local, holds the refreshed order.
        /// </summary>
        private IOrder order;
        private IPaymentType paymentType;
        (IOrder order, IReadOnlyCollection<IPaymentItem> payments, IOperationService operationService, IViewManager viewManager)? actualNotificationData;

        /// <summary>
        /// Runs BeforeDoChequeTest once per payment type, and SetName gives each run a readable
        /// name instead of the raw Guid.
        /// </summary>
        private static IEnumerable PaymentTypeIds()
        {
            yield return new TestCaseData(TestConstants.CashPaymentTypeId).SetName("CashPaymentType");
            yield return new TestCaseData(TestConstants.DinersPaymentTypeId).SetName("DinersPaymentType");
        }

        [OneTimeSetUp]
        public void WarmUp()
        {
            // Runs once before any test in this fixture, after the namespace-level setup has
            // initialised PluginContext.
            this.adminCredentials = PluginContext.Operations.AuthenticateByPin("777");
        }

        [Test, TestCaseSource(nameof(PaymentTypeIds))]
        public void BeforeDoChequeTest(Guid paymentTypeId)
        {
            order = CommonMethods.CreateOrderInBarSection(adminCredentials);
            var product = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, product, order, order.Guests.First(), credentials: this.adminCredentials);
            // The lambda overwrites the shared actualNotificationData field, so the asserts below
            // read whatever payload the print raised.
            PluginContext.Notifications.BeforeDoCheque.Subscribe(data => { actualNotificationData = data; });
            this.paymentType = PluginContext.Operations.GetPaymentTypeById(paymentTypeId);

            // Refreshes the order through ref after the product is added, so the ResultSum read
            // next comes from the refreshed order.
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(order.ResultSum, null, paymentType, order, adminCredentials);
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, this.adminCredentials);
            // Refreshes again so IsFiscalizedBeforePayment and Payments reflect the print just
            // done and can be compared with the notification payload.
            CommonMethods.UpdateOrder(ref order);

            Assert.IsTrue(order.IsFiscalizedBeforePayment);
            Assert.NotNull(actualNotificationData);
            Assert.AreEqual(order, actualNotificationData.Value.order);
            // NUnit compares the two payment collections element by element in order, so the
            // notification must carry the same payments as the refreshed order.
            Assert.AreEqual(order.Payments, actualNotificationData.Value.payments);

            // Paying closes the order the test created.
            PluginContext.Operations.PayOrder(this.order, true, adminCredentials);
        }

        [Test]
        public void BeforeDoChequeTest_TwoPayments()
        {
            order = CommonMethods.CreateOrderInBarSection(adminCredentials);
            var product = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, product, this.order, this.order.Guests.First(), credentials: this.adminCredentials);
            PluginContext.Notifications.BeforeDoCheque.Subscribe(data => { actualNotificationData = data; });

            CommonMethods.UpdateOrder(ref order);
            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            var paymentTypeDiners = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            // Splits the total across two payment types: if ResultSum is 100 on both reads, cash
            // gets 50 and the card gets 50.
            PluginContext.Operations.AddPaymentItem(order.ResultSum / 2, null, paymentTypeCash, order, adminCredentials);
            CommonMethods.UpdateOrder(ref order);
            // Halves the ResultSum of the order re-read just above, not of the one read before the
            // cash payment.
            PluginContext.Operations.AddPaymentItem(order.ResultSum / 2, null, paymentTypeDiners, order, adminCredentials);
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, this.adminCredentials);
            CommonMethods.UpdateOrder(ref order);

            Assert.IsTrue(order.IsFiscalizedBeforePayment);
            Assert.NotNull(actualNotificationData);
            Assert.AreEqual(order, actualNotificationData.Value.order);
            Assert.AreEqual(order.Payments, actualNotificationData.Value.payments);

            PluginContext.Operations.PayOrder(this.order, true, adminCredentials);
        }

        [Test]
        public void BeforeDoChequePrintCountTest()
        {
            order = CommonMethods.CreateOrderInBarSection(adminCredentials);
            var product = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, product, this.order, this.order.Guests.First(), credentials: this.adminCredentials);

            this.paymentType = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            // Fetches the order by id for both the amount and the target, so the payment uses the
            // current order state rather than the object captured at creation.
            PluginContext.Operations.AddPaymentItem(PluginContext.Operations.GetOrderById(this.order.Id).ResultSum, null, paymentType, PluginContext.Operations.GetOrderById(this.order.Id), adminCredentials);
            // Passing 0 explicitly selects the counting overload of Act; exactly one firing is
            // expected for a single print.
            Assert.True(Helper.Act(PluginContext.Notifications.BeforeDoCheque, () => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, this.adminCredentials), 0) == 1, "Подписка сработала не 1 раз");
            PluginContext.Operations.PayOrder(this.order, true, adminCredentials);
        }

        [Test]
        public void BeforeDoChequePrintAndPayCountTest()
        {
            order = CommonMethods.CreateOrderInBarSection(adminCredentials);
            var product = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, product, this.order, this.order.Guests.First(), credentials: this.adminCredentials);

            this.paymentType = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            PluginContext.Operations.AddPaymentItem(PluginContext.Operations.GetOrderById(this.order.Id).ResultSum, null, paymentType, PluginContext.Operations.GetOrderById(this.order.Id), adminCredentials);
            // Print and payment share one action, so a count of 1 means paying an order already
            // fiscalised before payment does not raise BeforeDoCheque again.
            Assert.True(Helper.Act(PluginContext.Notifications.BeforeDoCheque, () =>
            {
                PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, this.adminCredentials);
                PluginContext.Operations.PayOrder(this.order, true, adminCredentials);
            }, 0) == 1, "Подписка сработала не 1 раз");
        }
    }
}

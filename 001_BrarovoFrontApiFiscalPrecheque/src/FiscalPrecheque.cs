/*
 * Runs NUnit scenarios for printing a fiscal cheque before payment. Each scenario builds an order
 * through PluginContext.Operations, prints or tries to print the cheque, and checks both the
 * order's IsFiscalizedBeforePayment state and the tasks or documents that the shared sample cash
 * register records. The register and the admin credentials are set up once in WarmUp, and every
 * test reuses them. The register's printed documents are cleared after each test. Scenarios cover
 * plain bar orders, banquets, reserves, pickup and courier deliveries, prepayments, bill
 * cancellation followed by correction cheques, cafe session reopening, storno, missing rights and
 * injected register failures. Most scenarios finish with PayOrder, so the order they opened ends
 * up paid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Device.Tasks;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.Extensions;
using Brarovo.Front.Api.Tests.Framework.Common;
using Brarovo.Front.Api.Tests.Framework;
using NUnit.Framework;

namespace Brarovo.Front.Api.FiscalPrecheque
{
    /// <summary>
    /// The fixture keeps little state: one register and one set of admin credentials for all tests,
    /// plus field-initialized products. Tests that change the register's failure flags or
    /// authenticate other users have to undo or limit that themselves, because TearDown only clears
    /// printed documents.
    /// </summary>
    [TestFixture]
    public sealed class FiscalPrecheque : TestFixtureBase
    {
        #region preparation 

        /// <summary>
        /// Assigned once in WarmUp and never replaced. Every assertion on cheque tasks, prepay
        /// tasks, refund tasks and non-fiscal documents reads from this object. Two tests also
        /// switch its exception flags on and off through it.
        /// </summary>
        private SampleCashRegister cashRegister;
        /// <summary>
        /// Assigned once in WarmUp and passed to nearly every operation. Tests that need a user
        /// without the fiscal right, or a second user, authenticate locally instead of changing
        /// this field.
        /// </summary>
        private ICredentials adminCredentials;
        /// <summary>
        /// Only PrintFiscalPrechequeByWaiter assigns this field, just before it uses it. No other
        /// test reads it.
        /// </summary>
        private ICredentials waiterCredentials;
        /// <summary>
        /// Passed as the second argument of every PayOrder call in the fixture, so all payments
        /// here go through the same payment path.
        /// </summary>
        private const bool IsLocalPayment = true;

        /// <summary>
        /// One shared instance passed to every AddPaymentItem, AddExternalPaymentItem and
        /// CreateFiscalizedOrder call. Only its first constructor argument carries a value; the
        /// other two are null.
        /// </summary>
        private readonly CardPaymentItemAdditionalData additionalData = new CardPaymentItemAdditionalData("AdditionalData", null, null);
        /// <summary>
        /// Instance field initializers run when NUnit constructs the fixture, before WarmUp.
        /// PluginContext.Operations must therefore already answer GetProductById at construction
        /// time. Several tests still fetch the same product again by TestConstants.SausageId into a
        /// local variable.
        /// </summary>
        public readonly IProduct Sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
        /// <summary>
        /// The second product. Tests use it when an order needs two lines, when a line is added
        /// after the precheque is cancelled, or as the only product of an order built by
        /// CreateFiscalizedOrder.
        /// </summary>
        public readonly IProduct Baguette = PluginContext.Operations.GetProductById(TestConstants.BaguetteId);

        /// <summary>
        /// OneTimeSetUp runs once before the first test of the fixture. The register and
        /// credentials it stores are shared by every test afterwards, so no test can rely on a
        /// fresh register object.
        /// </summary>
        [OneTimeSetUp]
        public void WarmUp()
        {
            cashRegister = ServiceProvider.GetCashRegister();
            adminCredentials = PluginContext.Operations.AuthenticateByPin("777");
        }

        /// <summary>
        /// Runs after every test, whether it passed or failed. It only clears printed documents. It
        /// leaves the register's exception flags alone, so ErrorWhileСorrection and
        /// PrintFiscalPrecheque_ExpectException switch their flags back off inside the test body.
        /// </summary>
        [TearDown]
        public void FiscalPrechequeTearDown()
        {
            cashRegister.ClearPrintedDocuments();
        }

        #endregion

        /// <summary>
        /// Baseline scenario: one sausage line paid in full by card, fiscal cheque printed before
        /// payment. The test checks that the recorded cheque task mirrors the order, then pays the
        /// order.
        /// </summary>
        [Test]
        public void PrintFiscalPrecheque()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            // Quantity 1, added to the first guest. Its Price is reused below as the payment sum,
            // so one line at price P gives one card payment of P that covers the whole order.
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            // The order is refreshed through its ref parameter before the payment is added. The
            // payment is then added to the order instance that already contains the sausage line.
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            // Precondition check. Without it, the IsTrue assertion after printing would not show
            // that printing changed the flag.
            Assert.IsFalse(order.IsFiscalizedBeforePayment);

            // The order is not refreshed between adding the payment and this call. The print
            // therefore receives the instance that UpdateOrder produced before the payment was
            // added.
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            //firstFiscalizeBeforePayment + updateOrder
            CommonMethods.UpdateOrder(ref order);

            // The task is found by order number, so the refreshed order's Number has to match the
            // one the register stored. The assertions after this compare sum, payment count,
            // number and line count between the refreshed order and that task.
            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            // Card and cash payments sit in separate lists on the task, so they are combined
            // before counting. With one card payment this gives 1 + 0 = 1, the same as
            // order.Payments.Count.
            var paymentsFromRks = taskOnRks.CardPayments.Concat(taskOnRks.CashPayments).ToList();
            Assert.AreEqual(order.FullSum, taskOnRks.ResultSum);
            Assert.AreEqual(order.Payments.Count, paymentsFromRks.Count);
            Assert.AreEqual(order.Number, taskOnRks.OrderNumber);
            Assert.AreEqual(order.Items.Count, taskOnRks.Sales.Count);
            Assert.IsTrue(order.IsFiscalizedBeforePayment);

            // Paying completes the scenario, so the order created here ends up paid.
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// Same flow as PrintFiscalPrecheque, but the line is sent to print and an ordinary bill
        /// cheque is printed first. This shows that neither of those steps sets
        /// IsFiscalizedBeforePayment.
        /// </summary>
        [Test]
        public void PrintRegularAndFiscalPrecheque()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            // Only the sausage item is printed, passed as a one-element array. This is the order's
            // only line.
            PluginContext.Operations.PrintOrderItems(order, new[] { sausageOrderItem }, adminCredentials);
            PluginContext.Operations.PrintBillCheque(order, adminCredentials);

            // Checked after PrintBillCheque, so an ordinary precheque alone must leave the flag
            // false.
            Assert.IsFalse(order.IsFiscalizedBeforePayment);

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            //firstFiscalizeBeforePayment + updateOrder
            CommonMethods.UpdateOrder(ref order);

            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            var paymentsFromRks = taskOnRks.CardPayments.Concat(taskOnRks.CashPayments).ToList();
            Assert.AreEqual(order.FullSum, taskOnRks.ResultSum);
            Assert.AreEqual(order.Payments.Count, paymentsFromRks.Count);
            Assert.AreEqual(order.Number, taskOnRks.OrderNumber);
            Assert.AreEqual(order.Items.Count, taskOnRks.Sales.Count);
            Assert.IsTrue(order.IsFiscalizedBeforePayment);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// After the fiscal precheque, the bill is cancelled. The order must keep its fiscalized
        /// flag while losing its payments. Paying with the same card type then has to produce a
        /// correction pair of cheque tasks.
        /// </summary>
        [Test]
        public void CancelFiscalPrechequeAndPayOrder()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment);

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            // CancelBill is called on the instance that was passed to the print call. The refresh
            // happens only afterwards, so the checks below see the state after both calls.
            PluginContext.Operations.CancelBill(order, adminCredentials);

            //firstFiscalizeBeforePayment + updateOrder
            CommonMethods.UpdateOrder(ref order);

            // The precheque task is still found by order number after the cancel, and its
            // ResultSum still equals the order's FullSum.
            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            Assert.AreEqual(order.FullSum, taskOnRks.ResultSum);
            // The cancel removed every payment, yet IsFiscalizedBeforePayment is asserted true
            // just below. These two assertions together express the cancel rule.
            Assert.AreEqual(0, order.Payments.Count);
            Assert.AreEqual(order.Number, taskOnRks.OrderNumber);
            Assert.AreEqual(order.Items.Count, taskOnRks.Sales.Count);
            Assert.IsTrue(order.IsFiscalizedBeforePayment);

            // The payment has to be added again, because CancelBill dropped the original one.
            // Without it, PayOrder would be called on an order with no payments.
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);

            // After payment the register must hold exactly two tasks for this order number. The
            // first must be a refund and the last a sale, both with CorrectionReason.Self. First
            // and Last depend on the order in which GetTasksByOrderNumber returns them.
            var allTasks = cashRegister.GetTasksByOrderNumber(order.Number);
            const int expectedTaskCount = 2;
            Assert.AreEqual(expectedTaskCount, allTasks.Count);
            var firstTask = allTasks.First().Task;
            var lastTask = allTasks.Last().Task;
            Assert.AreEqual(CorrectionReason.Self, firstTask.CorrectionReason);
            Assert.AreEqual(FfdDocumentType.Refund, firstTask.DocumentType);
            Assert.AreEqual(CorrectionReason.Self, lastTask.CorrectionReason);
            Assert.AreEqual(FfdDocumentType.Sale, lastTask.DocumentType);
        }

        /// <summary>
        /// Identical to CancelFiscalPrechequeAndPayOrder, except that the payment added after the
        /// cancel uses cash instead of card. The expected refund and sale pair is the same in both
        /// tests.
        /// </summary>
        [Test]
        public void CancelFiscalPrechequeAndChangePaymentType()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment);

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            PluginContext.Operations.CancelBill(order, adminCredentials);

            //firstFiscalizeBeforePayment + updateOrder
            CommonMethods.UpdateOrder(ref order);

            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            Assert.AreEqual(order.FullSum, taskOnRks.ResultSum);
            Assert.AreEqual(0, order.Payments.Count);
            Assert.AreEqual(order.Number, taskOnRks.OrderNumber);
            Assert.AreEqual(order.Items.Count, taskOnRks.Sales.Count);
            Assert.IsTrue(order.IsFiscalizedBeforePayment);

            // The cash type replaces the card type used before the cancel. The order's sum stays
            // the same and only the payment type changes.
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCash, order, adminCredentials);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);

            var allTasks = cashRegister.GetTasksByOrderNumber(order.Number);
            const int expectedTaskCount = 2;
            Assert.AreEqual(expectedTaskCount, allTasks.Count);
            var firstTask = allTasks.First().Task;
            var lastTask = allTasks.Last().Task;
            Assert.AreEqual(CorrectionReason.Self, firstTask.CorrectionReason);
            Assert.AreEqual(FfdDocumentType.Refund, firstTask.DocumentType);
            Assert.AreEqual(CorrectionReason.Self, lastTask.CorrectionReason);
            Assert.AreEqual(FfdDocumentType.Sale, lastTask.DocumentType);
        }

        /// <summary>
        /// Two products are paid by card and the fiscal precheque is printed. The bill is then
        /// cancelled, one printed line is deleted without write-off, and only the remaining product
        /// is paid. AssertCorrectionChequeTasks compares the final order with the one captured
        /// before the correction.
        /// </summary>
        [Test]
        public void DeletePrintedProductAndPayOrderAfterFiscalPrechequeCancellation()
        {
            var orderBeforeCorrection = CommonMethods.CreateOrderInBarSection(adminCredentials);
            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            var dishes = new[] { Sausage, Baguette };
            // dishes[0] is Sausage, so productPrice is the sausage price. It becomes the payment
            // sum once the second line is deleted.
            var productPrice = dishes[0].Price;
            // The helper fills the order with the given products. Its returned list is indexed
            // below, where element 1 is the line that gets deleted.
            var orderItemList = CommonMethods.FillAndGetOrderItemProductsList(orderBeforeCorrection, adminCredentials, dishes);

            // Refreshed so that FullSum includes both lines before the card payment for the full
            // sum is added.
            CommonMethods.UpdateOrder(ref orderBeforeCorrection);
            PluginContext.Operations.AddPaymentItem(orderBeforeCorrection.FullSum, additionalData, paymentTypeCard, orderBeforeCorrection, adminCredentials);
            Assert.IsFalse(orderBeforeCorrection.IsFiscalizedBeforePayment, "Заказ фискализирован");

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(orderBeforeCorrection, true, adminCredentials);
            // orderBeforeCorrection is refreshed here and once more after the cancel, then left
            // unchanged. It keeps the fiscalized state from before the line is deleted, which
            // AssertCorrectionChequeTasks compares against at the end.
            CommonMethods.UpdateOrder(ref orderBeforeCorrection);

            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, orderBeforeCorrection);

            // Cancelling the bill is what allows the printed line to be deleted and a different
            // payment to be added. The other cancel tests show that it leaves zero payments and
            // keeps the fiscalized flag.
            PluginContext.Operations.CancelBill(orderBeforeCorrection, adminCredentials);
            
            CommonMethods.UpdateOrder(ref orderBeforeCorrection);
            Assert.IsTrue(orderBeforeCorrection.IsFiscalizedBeforePayment, "После отмены пречека заказ должен остаться фискализированным");

            var writeOffTypeWithoutWritingOff = PluginContext.Operations.GetRemovalTypeById(TestConstants.WithoutWritingOffTypeId);
            // The removal type is fetched by TestConstants.WithoutWritingOffTypeId and wrapped
            // with WriteoffOptions.WithoutWriteoff. The first argument is the free-text reason for
            // the deletion.
            PluginContext.Operations.DeletePrintedOrderItems("Удаление без списания",
                WriteoffOptions.WithoutWriteoff(writeOffTypeWithoutWritingOff), orderBeforeCorrection, new[] { orderItemList[1] },
                adminCredentials);

            // A separate order object is read after the deletion, so the pre-correction variable
            // stays as it was for the final comparison.
            var orderAfterCorrection = PluginContext.Operations.GetOrderById(orderBeforeCorrection.Id);
            // Worked example: with a sausage at 150 and a baguette at 50, the precheque is for
            // 200. After the baguette line is deleted, a card payment of productPrice = 150 is
            // added, and the order is paid with that amount.
            PluginContext.Operations.AddPaymentItem(productPrice, additionalData, paymentTypeCard, orderAfterCorrection, adminCredentials);
            PluginContext.Operations.PayOrder(orderAfterCorrection, IsLocalPayment, adminCredentials);

            CommonMethods.AssertCorrectionChequeTasks(cashRegister, orderAfterCorrection, orderBeforeCorrection);
        }

        /// <summary>
        /// The reverse of the deletion case. A sausage order is paid in cash and fiscalized, the
        /// bill is cancelled, a baguette is added, and the new full sum is paid in cash, which
        /// should produce correction cheques.
        /// </summary>
        [Test]
        public void AddProductAndPayOrderAfterFiscalPrechequeCancellation()
        {
            var orderBeforeCorrection = CommonMethods.CreateOrderInBarSection(adminCredentials);
            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, orderBeforeCorrection,
                orderBeforeCorrection.Guests.First(), null, adminCredentials);

            CommonMethods.UpdateOrder(ref orderBeforeCorrection);
            // The cash payment equals FullSum read just after the refresh, so it covers exactly
            // the sausage line.
            PluginContext.Operations.AddPaymentItem(orderBeforeCorrection.FullSum, additionalData, paymentTypeCash, orderBeforeCorrection, adminCredentials);
            Assert.IsFalse(orderBeforeCorrection.IsFiscalizedBeforePayment, "Заказ фискализирован");

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(orderBeforeCorrection, true, adminCredentials);
            CommonMethods.UpdateOrder(ref orderBeforeCorrection);

            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, orderBeforeCorrection);

            PluginContext.Operations.CancelBill(orderBeforeCorrection, adminCredentials);

            CommonMethods.UpdateOrder(ref orderBeforeCorrection);
            Assert.IsTrue(orderBeforeCorrection.IsFiscalizedBeforePayment, "После отмены пречека заказ должен остаться фискализированным");

            // The baguette is added to the pre-correction instance after the cancel. That instance
            // is not refreshed again, so it still describes the order as it was when fiscalized.
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Baguette, orderBeforeCorrection,
                orderBeforeCorrection.Guests.First(), null, adminCredentials);

            var orderAfterCorrection = PluginContext.Operations.GetOrderById(orderBeforeCorrection.Id);
            // orderAfterCorrection is read after the baguette was added, so its FullSum is sausage
            // plus baguette. For example, 150 + 50 gives a cash payment of 200.
            PluginContext.Operations.AddPaymentItem(orderAfterCorrection.FullSum, additionalData, paymentTypeCash, orderAfterCorrection, adminCredentials);
            PluginContext.Operations.PayOrder(orderAfterCorrection, IsLocalPayment, adminCredentials);

            CommonMethods.AssertCorrectionChequeTasks(cashRegister, orderAfterCorrection, orderBeforeCorrection);
        }

        /// <summary>
        /// The single printed sausage line is split in half after the cancel. One half is deleted,
        /// and the remaining half price is paid in cash.
        /// </summary>
        [Test]
        public void DeletePrintedProductPartAndPayOrderAfterFiscalPrechequeCancellation()
        {
            var orderBeforeCorrection = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            // The returned item is kept because SplitOrderCookingItem needs the exact cooking item
            // to split.
            var itemToChange = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, orderBeforeCorrection,
                orderBeforeCorrection.Guests.First(), null, adminCredentials);

            CommonMethods.UpdateOrder(ref orderBeforeCorrection);

            PluginContext.Operations.AddPaymentItem(orderBeforeCorrection.FullSum, additionalData, paymentTypeCash, orderBeforeCorrection, adminCredentials);
            Assert.IsFalse(orderBeforeCorrection.IsFiscalizedBeforePayment, "Заказ фискализирован");

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(orderBeforeCorrection, true, adminCredentials);

            CommonMethods.UpdateOrder(ref orderBeforeCorrection);

            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, orderBeforeCorrection);

            PluginContext.Operations.CancelBill(orderBeforeCorrection, adminCredentials);

            CommonMethods.UpdateOrder(ref orderBeforeCorrection);
            Assert.IsTrue(orderBeforeCorrection.IsFiscalizedBeforePayment, "После отмены пречека заказ должен остаться фискализированным");

            // Splitting by 0.5 turns the quantity-1 line into two parts. The test then takes the
            // order's Items[1] as the part to delete, which relies on the position the split part
            // gets in Items.
            PluginContext.Operations.SplitOrderCookingItem(0.5m, orderBeforeCorrection, itemToChange, adminCredentials);

            // The order is re-read because the split changes its items, and Items[1] is taken from
            // this fresh instance.
            var orderAfterSplit = PluginContext.Operations.GetOrderById(orderBeforeCorrection.Id);
            var writeOffType = PluginContext.Operations.GetRemovalTypeById(TestConstants.WithoutWritingOffTypeId);
            // WriteoffOptions.Auto is used here, whereas the other deletion tests use
            // WithoutWriteoff, even though the removal type id is the same.
            PluginContext.Operations.DeletePrintedOrderItems("Удаление", WriteoffOptions.Auto(writeOffType), orderAfterSplit, new[] { orderAfterSplit.Items[1] },
                adminCredentials);

            var orderAfterCorrection = PluginContext.Operations.GetOrderById(orderAfterSplit.Id);
            // The remaining half of the line is paid. For a sausage priced at 180, the cash
            // payment is 180 / 2 = 90.
            PluginContext.Operations.AddPaymentItem(Sausage.Price / 2, additionalData, paymentTypeCash, orderAfterCorrection, adminCredentials);
            PluginContext.Operations.PayOrder(orderAfterCorrection, IsLocalPayment, adminCredentials);

            CommonMethods.AssertCorrectionChequeTasks(cashRegister, orderAfterCorrection, orderBeforeCorrection);
        }

        /// <summary>
        /// A fiscalized baguette order is paid and then reversed. The storno has to produce a new,
        /// unpaid order with the same items and sum, plus exactly one refund cheque task under the
        /// original order number.
        /// </summary>
        [Test]
        public void StornoAfterFiscalPrechequePrintedAndPayOrder()
        {
            var baguetteId = TestConstants.BaguetteId;
            // CreateFiscalizedOrder receives the credentials, a section name, the shared
            // additional data and the product ids. Other tests assert IsFiscalizedBeforePayment
            // true on its result, so the order comes back already fiscalized.
            var fiscalizedOrder = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new[] { baguetteId });
            CommonMethods.UpdateOrder(ref fiscalizedOrder);
            PluginContext.Operations.PayOrder(fiscalizedOrder, IsLocalPayment, adminCredentials);

            // StornoOrder is called on the order that was just paid, and the returned order is the
            // one examined below.
            var stornoOrder = PluginContext.Operations.StornoOrder(fiscalizedOrder, adminCredentials);

            // Assert.Multiple collects every failing assertion in the block and reports them
            // together, so one mismatch does not hide the others.
            Assert.Multiple(() =>
            {
                Assert.IsFalse(stornoOrder.IsFiscalizedBeforePayment, "Заказ не должен быть фискализирован");
                Assert.AreEqual(OrderStatus.New, stornoOrder.Status, "Статус заказа должен быть 'Новый'");
                Assert.AreEqual(0, stornoOrder.Payments.Count, "Заказ не должен содержать оплат");
                Assert.AreEqual(fiscalizedOrder.FullSum, stornoOrder.FullSum, "Сумма заказа должна быть равна сумме закрытого заказа");
                // CollectionAssert.AreEqual compares the two item sequences position by position,
                // using the items' own equality.
                CollectionAssert.AreEqual(fiscalizedOrder.Items, stornoOrder.Items, "Состав закрытого и нового заказа должен быть одинаковым");
            });

            // Refund tasks are looked up by the original order's number, not the storno order's
            // number.
            var refundChequeTask = cashRegister.GetRefundChequeTasks(fiscalizedOrder.Number);
            Assert.Multiple(() =>
            {
                const int expectedChequeTaskCount = 1;
                Assert.AreEqual(expectedChequeTaskCount, refundChequeTask.Count, "Должен быть один чек возврата");
                Assert.AreEqual(fiscalizedOrder.FullSum, refundChequeTask[0].ResultSum, "Сумма чека возврата должна быть равна сумме заказа");
                Assert.AreEqual(fiscalizedOrder.Number, refundChequeTask[0].OrderNumber, "Номер заказа должен быть равен номеру закзаа в чеке возврата");
                Assert.IsTrue(refundChequeTask[0].IsRefund, "Чек должен быть помечен как возврат");
            });
        }

        /// <summary>
        /// A fiscalized order has its bill cancelled, half its sum is prepaid by card through
        /// ProcessPrepay, and the rest is paid by card. The test checks the prepay cheque task, the
        /// prepay payment on the order, and finally the correction cheque tasks.
        /// </summary>
        [Test]
        public void PrepayAndPayAfterFiscalPrechequePrinted()
        {
            var baguetteId = TestConstants.BaguetteId;
            var cardPaymentType = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            var orderBeforeCorrection = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new[] { baguetteId });
            // Half of the fiscalized order's sum. For a FullSum of 100, the prepay is 50, and the
            // same 50 is added later as the ordinary payment, so the two together cover the order.
            var prepaySum = orderBeforeCorrection.FullSum / 2;
            CommonMethods.UpdateOrder(ref orderBeforeCorrection);

            // The cancel clears the payment that the helper added, so the only payment on the
            // order afterwards is the prepay checked below.
            PluginContext.Operations.CancelBill(orderBeforeCorrection, adminCredentials);
            CommonMethods.UpdateOrder(ref orderBeforeCorrection);
            // isPrepay: true marks the item as a prepayment, and organizationDetails is passed as
            // null. The returned payment item is what ProcessPrepay needs next.
            var prepayPaymentItem = PluginContext.Operations.AddExternalPaymentItem(prepaySum, isPrepay: true,
                additionalDataHolder: additionalData, organizationDetails: null, paymentType: cardPaymentType,
                order: orderBeforeCorrection, credentials: adminCredentials);
            // ProcessPrepay gets an order freshly read by id rather than the local variable, which
            // was last refreshed before the external payment item was added.
            PluginContext.Operations.ProcessPrepay(PluginContext.Operations.GetOrderById(orderBeforeCorrection.Id), prepayPaymentItem, adminCredentials);

            var orderAfterCorrection = PluginContext.Operations.GetOrderById(orderBeforeCorrection.Id);

            // Reading prepayTasks[0] assumes at least one prepay task exists. The following block
            // asserts that there is exactly one.
            var prepayTasks = cashRegister.GetPrepayChequeTasks(orderBeforeCorrection.Number);
            var prepayTask = prepayTasks[0];
            Assert.Multiple(() =>
            {
                Assert.AreEqual(1, prepayTasks.Count, "Должен быть один чек предоплаты");
                Assert.AreEqual(prepaySum, prepayTask.ResultSum, "Сумма чека должна быть равна сумме внесенной предоплаты");
                Assert.AreEqual(orderBeforeCorrection.Number, prepayTask.OrderNumber, "Номер заказа должен быть равен номеру заказа в чеке предоплаты");
                // At this point the order holds only the prepay, so its payment count must equal
                // the number of card payments in the prepay task, which is 1.
                Assert.AreEqual(orderAfterCorrection.Payments.Count, prepayTask.CardPayments.Count, "Должна быть одна оплата картой");
                Assert.AreEqual(cardPaymentType.Name, prepayTask.CardPayments[0].Name, "Наименование типа оплаты должно совпадать с наименование типа внесенной оплаты");
                Assert.AreEqual(1, prepayTask.PrepaymentIds.Count, "Количество id предоплат должно быть 1");
                // The prepay cheque lists the same number of lines as the order. For this
                // one-product order that number is 1.
                Assert.AreEqual(orderBeforeCorrection.Items.Count, prepayTask.Sales.Count, "Количество позиций в чеке предоплаты должно быть 1");
                Assert.AreEqual(orderBeforeCorrection.Id, prepayTask.OrderId, "orderId в чеке предоплаты должен быть равен id заказа");
            });

            // The prepayment must not clear the fiscalized flag set by the precheque.
            Assert.IsTrue(orderAfterCorrection.IsFiscalizedBeforePayment, "После внесения предоплаты заказ должен остаться фискализированным");
            var payments = orderAfterCorrection.Payments;
            var prepayPayment = payments[0];
            Assert.Multiple(() =>
            {
                Assert.AreEqual(1, payments.Count, "Должна быть одна оплата в заказе");
                Assert.IsTrue(prepayPayment.IsPrepay, "Оплата должна быть помечена как предоплата");
                Assert.AreEqual(prepaySum, prepayPayment.Sum, "Сумма оплаты должна быть равна внесенной сумме");
                // The payment's Type is compared with the payment type object that was fetched,
                // not only its name.
                Assert.AreEqual(cardPaymentType, prepayPayment.Type, "Тип оплаты соответствует типу внесенной предоплаты");
            });

            // Pays the second half with the same card type. Prepay plus this payment equals the
            // fiscalized order's sum.
            PluginContext.Operations.AddPaymentItem(prepaySum, additionalData, cardPaymentType, orderAfterCorrection, adminCredentials);
            PluginContext.Operations.PayOrder(orderAfterCorrection, IsLocalPayment, adminCredentials);

            CommonMethods.AssertCorrectionChequeTasks(cashRegister, orderAfterCorrection, orderBeforeCorrection);
        }

        /// <summary>
        /// A fiscalized order must survive closing and reopening the cafe session with its status,
        /// flag, number, sum, items and payments unchanged, and must still be payable afterwards.
        /// </summary>
        [Test]
        public void ReopenCafeSessionWithFiscalPrechequePrintedAndPay()
        {
            var baguetteId = TestConstants.BaguetteId;
            var orderBeforeChanges = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new[] { baguetteId });
            CommonMethods.UpdateOrder(ref orderBeforeChanges);

            // The helper names describe each step as checking the session state before changing
            // it. The order of the two calls matters: the session is closed first and then
            // reopened.
            CommonMethods.CheckIsCafeSessionOpenedAndCloseIt(adminCredentials);
            CommonMethods.CheckIsCafeSessionClosedAndOpenIt(adminCredentials);

            // Re-read by id after the reopen, so the comparison uses the state the session change
            // left behind and not the earlier instance.
            var orderAfterChanges = PluginContext.Operations.GetOrderById(orderBeforeChanges.Id);
            Assert.AreEqual(orderBeforeChanges.Status, orderAfterChanges.Status, "Статус заказа не должен измениться");
            Assert.IsTrue(orderAfterChanges.IsFiscalizedBeforePayment, "Заказ должен остаться фискализированным");
            Assert.AreEqual(orderBeforeChanges.Number, orderAfterChanges.Number, "Номер заказа не должен измениться");
            Assert.AreEqual(orderBeforeChanges.FullSum, orderAfterChanges.FullSum, "Сумма заказа не должна измениться");
            CollectionAssert.AreEqual(orderBeforeChanges.Items, orderAfterChanges.Items, "Состав заказа не должен измениться");
            // Payments are compared as well, so the reopen must keep the payment that
            // CreateFiscalizedOrder added. Without it, the PayOrder call below would have nothing
            // to pay with.
            CollectionAssert.AreEqual(orderBeforeChanges.Payments, orderAfterChanges.Payments, "Оплаты заказа не должны измениться");

            PluginContext.Operations.PayOrder(orderAfterChanges, IsLocalPayment, adminCredentials);

            CommonMethods.UpdateOrder(ref orderAfterChanges);
            // Refreshed after PayOrder so that Status reflects the payment.
            Assert.AreEqual(orderAfterChanges.Status, OrderStatus.Closed, "Статус заказа должен быть Закрыт");
        }

        /// <summary>
        /// Same session close and reopen as the pay variant, but the fiscalized order is then
        /// deleted through the helper, which must leave it in the Deleted status.
        /// </summary>
        [Test]
        public void ReopenCafeSessionWithFiscalPrechequePrintedAndDeleteOrder()
        {
            var baguetteId = TestConstants.BaguetteId;
            var orderBeforeChanges = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new[] { baguetteId });
            CommonMethods.UpdateOrder(ref orderBeforeChanges);

            CommonMethods.CheckIsCafeSessionOpenedAndCloseIt(adminCredentials);
            CommonMethods.CheckIsCafeSessionClosedAndOpenIt(adminCredentials);

            var orderAfterChanges = PluginContext.Operations.GetOrderById(orderBeforeChanges.Id);
            // The helper takes only the order id and credentials and returns the resulting order,
            // whose Status is checked.
            var deletedOrder = CommonMethods.DeleteFiscalizedOrder(orderAfterChanges.Id, adminCredentials);
            Assert.AreEqual(OrderStatus.Deleted, deletedOrder.Status, "Статус заказа должен быть Удален");
        }

        /// <summary>
        /// A pickup delivery gets half its sum as a processed card prepayment and the other half as
        /// a cash payment. It is fiscalized before payment and then paid, which must close it.
        /// </summary>
        [Test]
        public void CreatePickupDeliveryWithPrepaymentAndPrintFiscalPrecheque()
        {
            var client = CommonMethods.CreateClient(adminCredentials);
            // A pickup delivery with prepaid set, no preorder time, a cooking offset of 2 minutes,
            // and a customer-info list whose first entry is null.
            var deliveryOrder = CommonMethods.CreateDelivery(adminCredentials: adminCredentials,
                isPickUp: true, preorderedTaminutes: null, prepaid: true, callCenterPickup: false, personalClient: client,
                cookingTimeOffsetMinutes: 2, customerNameAndAdditionalInfo: new List<string>()
                {null, "Иван Андреевич"}, orderServiceTypes: OrderServiceTypes.DeliveryPickUp);
            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            // Half the delivery's sum. For 400 this gives 200 prepaid by card and 200 added in
            // cash.
            var prepaySum = deliveryOrder.FullSum / 2;

            var prepayPayment = PluginContext.Operations.AddExternalPaymentItem(sum: prepaySum, isPrepay: true,
                additionalDataHolder: additionalData, organizationDetails: null, paymentType: paymentTypeCard,
                order: deliveryOrder, credentials: adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);

            // Both ProcessPrepay and AddPaymentItem receive orders freshly read by id. The local
            // deliveryOrder stays unchanged until it is replaced just below.
            PluginContext.Operations.ProcessPrepay(PluginContext.Operations.GetOrderById(deliveryOrder.Id), prepayPayment,
                adminCredentials);
            PluginContext.Operations.AddPaymentItem(prepaySum, additionalData, paymentTypeCash,
                PluginContext.Operations.GetOrderById(deliveryOrder.Id), adminCredentials);

            // Deliveries are re-read with GetDeliveryOrderById. The local variable is reassigned
            // after each step that changes the order.
            deliveryOrder = PluginContext.Operations.GetDeliveryOrderById(deliveryOrder.Id);
            Assert.IsFalse(deliveryOrder.IsFiscalizedBeforePayment, "Заказ фискализирован");
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(deliveryOrder, true, adminCredentials);

            deliveryOrder = PluginContext.Operations.GetDeliveryOrderById(deliveryOrder.Id);
            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, deliveryOrder);
            Assert.IsTrue(deliveryOrder.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            // The pay call receives the instance read right after printing. The following read
            // confirms the Closed status.
            PluginContext.Operations.PayOrder(deliveryOrder, IsLocalPayment, adminCredentials);
            deliveryOrder = PluginContext.Operations.GetDeliveryOrderById(deliveryOrder.Id);
            Assert.AreEqual(OrderStatus.Closed, deliveryOrder.Status, "Статус заказа должен быть Закрыт");
        }

        /// <summary>
        /// A reserve is created and bound to an order through an edit session. The order gets a
        /// sausage line, a half card prepay and a half cash payment, and is fiscalized and paid,
        /// which must close it.
        /// </summary>
        [Test]
        public void CreateReserveWithPrepaymentAndPrintFiscalPrecheque()
        {
            var reservationTable = CommonMethods.GetRandomTableFromBarSection();
            var dateTime = Rand.GetRandomDateTimeFromNow();
            var client = CommonMethods.CreateClient(adminCredentials);

            // Changes made in the edit session take effect only when SubmitChanges is called
            // below. The stub returned by CreateReserve refers to the pending reserve.
            var session = PluginContext.Operations.CreateEditSession();
            var newReserveStub = session.CreateReserve(dateTime, "party", client, reservationTable, default);
            // Activating the reserve and binding it to an order is what gives the reserve an
            // Order, which is read after the submit.
            session.ActivateReserveAndBindToOrder(newReserveStub);

            // Get resolves the stub into the reserve that was created by the submit, and its
            // Order.Id identifies the order to work on.
            var reserve = PluginContext.Operations.SubmitChanges(session, adminCredentials).Get(newReserveStub);
            var order = PluginContext.Operations.GetOrderById(reserve.Order.Id);
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, order, order.Guests.First(), null, adminCredentials);

            CommonMethods.UpdateOrder(ref order);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            // Computed after the refresh, so FullSum already includes the sausage line. For a
            // sausage at 200, the prepay is 100 and the cash payment is 100.
            var prepaySum = order.FullSum / 2;
            var prepayPayment = PluginContext.Operations.AddExternalPaymentItem(sum: prepaySum, isPrepay: true,
                additionalDataHolder: additionalData, organizationDetails: null, paymentType: paymentTypeCard,
                order: order, credentials: adminCredentials);
            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            PluginContext.Operations.ProcessPrepay(PluginContext.Operations.GetOrderById(order.Id), prepayPayment,
                adminCredentials);
            PluginContext.Operations.AddPaymentItem(prepaySum, additionalData, paymentTypeCash,
                PluginContext.Operations.GetOrderById(order.Id), adminCredentials);
            
            // Refreshed after both payments, so the local order carries the prepay and the cash
            // payment when it is printed.
            CommonMethods.UpdateOrder(ref order);
            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            CommonMethods.UpdateOrder(ref order);
            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, order);

            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);

            order = PluginContext.Operations.GetOrderById(order.Id);
            Assert.AreEqual(OrderStatus.Closed, order.Status, "Статус заказа должен быть Закрыт");
        }

        /// <summary>
        /// After the fiscal precheque and a bill cancel, the only printed line is removed without
        /// write-off and the order is deleted. Its final status must be Deleted.
        /// </summary>
        [Test]
        public void PrintFiscalPrechequeAndDeleteOrder()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var orderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            // The card payment equals the single line's price, so it covers the order.
            PluginContext.Operations.AddPaymentItem(orderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);
            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);
            CommonMethods.UpdateOrder(ref order);
            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, order);
            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            PluginContext.Operations.CancelBill(order, adminCredentials);
            CommonMethods.UpdateOrder(ref order);

            var writeoffOption = PluginContext.Operations.GetRemovalTypeById(TestConstants.WithoutWritingOffTypeId);
            // Deletes the single printed line, so the order has no lines left when DeleteOrder
            // runs on the next line.
            PluginContext.Operations.DeletePrintedOrderItems("Guest refused.", WriteoffOptions.WithoutWriteoff(writeoffOption), order, new[] { orderItem }, adminCredentials);
            PluginContext.Operations.DeleteOrder(order, adminCredentials);

            // Refreshed after DeleteOrder, so Status reflects the deletion.
            CommonMethods.UpdateOrder(ref order);
            Assert.IsTrue(order.Status == OrderStatus.Deleted, "Статус заказа должен быть Удален");
        }

        /// <summary>
        /// The single line is paid half by a processed card prepay and half in cash. It is then
        /// fiscalized before payment and paid.
        /// </summary>
        [Test]
        public void PrintFiscalPrechequeWithPartialPrepayment()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var orderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            // Half the line price as a prepay. For a price of 200, the card prepay is 100 and the
            // cash payment added just below is the other 100.
            var prepayPayment = PluginContext.Operations.AddExternalPaymentItem(sum: orderItem.Price / 2, isPrepay: true,
                additionalDataHolder: additionalData, organizationDetails: null, paymentType: paymentTypeCard,
                order: order, credentials: adminCredentials);
            PluginContext.Operations.ProcessPrepay(PluginContext.Operations.GetOrderById(order.Id), prepayPayment,
                adminCredentials);
            PluginContext.Operations.AddPaymentItem(orderItem.Price / 2, additionalData, paymentTypeCash,
                               PluginContext.Operations.GetOrderById(order.Id), adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            CommonMethods.UpdateOrder(ref order);
            // The helper receives the order after the refresh that follows printing.
            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, order);
            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// The whole line price is prepaid in cash through ProcessPrepay, and no other payment is
        /// added. The fiscal cheque before payment must still print, and the order must then pay.
        /// </summary>
        [Test]
        public void PrintFiscalPrechequeWithFullPrepayment()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var orderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            // The prepay sum equals the item price, so this prepayment alone covers the one-line
            // order.
            var prepayPayment = PluginContext.Operations.AddExternalPaymentItem(sum: orderItem.Price, isPrepay: true,
                additionalDataHolder: additionalData, organizationDetails: null, paymentType: paymentTypeCash,
                order: order, credentials: adminCredentials);
            
            PluginContext.Operations.ProcessPrepay(PluginContext.Operations.GetOrderById(order.Id), prepayPayment,
                adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            CommonMethods.UpdateOrder(ref order);
            // Here the flag is checked before the task assertion. The refresh just above is what
            // makes the check meaningful.
            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");
            CommonMethods.AssertFiscalizedBeforePaymentChequeTask(cashRegister, order);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// A reserve's order gets a sausage line paid in cash. After the fiscal precheque, the
        /// recorded task must match the order.
        /// </summary>
        [Test]
        public void ReservePrintFiscalPrecheque()
        {
            var reservationTable = CommonMethods.GetRandomTableFromBarSection();
            var dateTime = Rand.GetRandomDateTimeFromNow();
            var client = CommonMethods.CreateClient(adminCredentials);

            var session = PluginContext.Operations.CreateEditSession();
            var newReserveStub = session.CreateReserve(dateTime, "party", client, reservationTable, default);
            session.ActivateReserveAndBindToOrder(newReserveStub);

            var reserve = PluginContext.Operations.SubmitChanges(session, adminCredentials).Get(newReserveStub);
            var order = PluginContext.Operations.GetOrderById(reserve.Order.Id);
            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCash, order, adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");
            // The refresh happens before printing, not after. The local order's sum, payments,
            // number and items used below are therefore those from before the print.
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            var paymentsFromRks = taskOnRks.CardPayments.Concat(taskOnRks.CashPayments).ToList();
            Assert.AreEqual(order.FullSum, taskOnRks.ResultSum, "Сумма заказа должна быть равна сумме в чектаске");
            Assert.AreEqual(order.Payments.Count, paymentsFromRks.Count, "Количество оплат в заказе должно быть равно количеству оплат в чектаске");
            Assert.AreEqual(order.Number, taskOnRks.OrderNumber, "Номер заказа должен быть равен номеру заказа в чектаске");
            Assert.AreEqual(order.Items.Count, taskOnRks.Sales.Count, "Количество позиций в заказе должно быть равно количеству позиций в чектаске");
            // The local order was not refreshed after printing, so the flag is read from a freshly
            // fetched order instead.
            Assert.IsTrue(PluginContext.Operations.GetOrderById(order.Id).IsFiscalizedBeforePayment);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// A pickup delivery receives a preliminary card payment for its full sum, is fiscalized
        /// before payment, and the task is compared with the order read back afterwards.
        /// </summary>
        [Test]
        public void CreatePickupDeliveryAndPrintFiscalPrecheque()
        {
            var client = CommonMethods.CreateClient(adminCredentials);
            var deliveryOrder = CommonMethods.CreateDelivery(adminCredentials: adminCredentials,
                isPickUp: true, preorderedTaminutes: null, prepaid: true, callCenterPickup: false, personalClient: client,
                cookingTimeOffsetMinutes: 2, customerNameAndAdditionalInfo: new List<string>()
                    { null, "Иван Андреевич" }, orderServiceTypes: OrderServiceTypes.DeliveryPickUp);
            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
    
            // A preliminary payment for the whole sum with null additional data, added directly to
            // the delivery instance that was created.
            PluginContext.Operations.AddPreliminaryPaymentItem(deliveryOrder.FullSum, null, paymentTypeCard, deliveryOrder, adminCredentials);
            Assert.IsFalse(deliveryOrder.IsFiscalizedBeforePayment, "Заказ фискализирован");

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(deliveryOrder, true, adminCredentials);

            // The comparisons use this re-read order, because the local deliveryOrder predates
            // both the preliminary payment and the print.
            var changedOrder = PluginContext.Operations.GetOrderById(deliveryOrder.Id);
            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(changedOrder.Number);
            var paymentsFromRks = taskOnRks.CardPayments.Concat(taskOnRks.CashPayments).ToList();
            Assert.AreEqual(changedOrder.FullSum, taskOnRks.ResultSum, "Сумма заказа должна быть равна сумме в чектаске");
            Assert.AreEqual(changedOrder.Payments.Count, paymentsFromRks.Count, "Количество оплаты должно быть равно количеству оплат в чектаске");
            Assert.AreEqual(changedOrder.Number, taskOnRks.OrderNumber, "Номер заказа должен быть равен номеру заказа в чектаске");
            Assert.AreEqual(changedOrder.Items.Count, taskOnRks.Sales.Count, "Количество позиций в заказе должно быть равно количеству позиций в чектаске");
            Assert.IsTrue(changedOrder.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            PluginContext.Operations.PayOrder(deliveryOrder, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// Source for the parameterized test below. It yields four ChequeAdditionalInfo cases that
        /// vary the first flag, the phone and the email, and each case gets its own test name
        /// through SetName.
        /// </summary>
        public static IEnumerable<TestCaseData> ValidChequeAdditionalInfo()
        {
            yield return new TestCaseData(new ChequeAdditionalInfo(true, "", "", "", "", false)).SetName("FiscalPrechequeWithAdditionalInfoReceiptOnly");
            yield return new TestCaseData(new ChequeAdditionalInfo(false, "+79001234567", "", "", "", false)).SetName("FiscalPrechequeWithAdditionalInfoPhoneOnly");
            yield return new TestCaseData(new ChequeAdditionalInfo(false, "", "email@mail.example", "", "", false)).SetName("FiscalPrechequeWithAdditionalInfoEmailOnly");
            yield return new TestCaseData(new ChequeAdditionalInfo(true, "+79001234567", "email@mail.example", "", "", false)).SetName("FiscalPrechequeWithAdditionalInfoAllCheques");
        }

        /// <summary>
        /// Runs once per case from ValidChequeAdditionalInfo. Apart from the usual
        /// task-versus-order checks, it asserts that the case's Email and Phone appear unchanged as
        /// the task's OfdEmail and OfdPhoneNumber.
        /// </summary>
        [Test]
        [TestCaseSource(nameof(ValidChequeAdditionalInfo))]
        public void FiscalPrechequeWithValidChequeAdditionalInfo(ChequeAdditionalInfo chequeAdditionalInfo)
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");

            // This overload also takes the additional info, which is the only thing that differs
            // between the cases.
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials, chequeAdditionalInfo);

            //firstFiscalizeBeforePayment + updateOrder
            CommonMethods.UpdateOrder(ref order);

            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            var paymentsFromRks = taskOnRks.CardPayments.Concat(taskOnRks.CashPayments).ToList();

            Assert.AreEqual(order.FullSum, taskOnRks.ResultSum, "Сумма заказа должна быть равна сумме в чеке");
            Assert.AreEqual(order.Payments.Count, paymentsFromRks.Count, "Количество оплат в заказе должно быть равно количеству оплату в чеке");
            Assert.AreEqual(order.Number, taskOnRks.OrderNumber, "Номер заказа должен быть равен номеру заказа в чеке");
            Assert.AreEqual(order.Items.Count, taskOnRks.Sales.Count, "Количество позиций должно быть равно количеству позиций в чеке");

            // Email is compared with OfdEmail and Phone with OfdPhoneNumber. Whatever value a case
            // passes, the task must hold the same value.
            Assert.AreEqual(chequeAdditionalInfo.Email, taskOnRks.OfdEmail, "Некорректная информация о почте в чеке");
            Assert.AreEqual(chequeAdditionalInfo.Phone, taskOnRks.OfdPhoneNumber, "Некорректная информация о номере телефона в чеке");

            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// The Ignore attribute keeps NUnit from running this test and reports the given reason
        /// instead. When enabled, it expects no service cheque after fiscalization and one after
        /// payment.
        /// </summary>
        [Test]
        [Ignore("Сейчас после печати фчдо печатается сервисный чек независимо от настройки, будет исправлено в RMS-60183")]
        public void AutomaticServicePrintAfterOrderIsPaidTest()
        {
            var order = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Зал", additionalData, new Guid[] { TestConstants.BaguetteId });
            // Non-fiscal documents are captured before the refresh and the payment. The later
            // check reads a new list from the register after PayOrder.
            var tasksBeforePay = cashRegister.GetNonFiscalDocuments();
            
            CommonMethods.UpdateOrder(ref order);
            CommonMethods.AssertServiceChequePrinted(tasksBeforePay, false);

            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
            
            CommonMethods.AssertServiceChequePrinted(cashRegister.GetNonFiscalDocuments(), true);
        }

        /// <summary>
        /// Also ignored. It mirrors the test above, but deletes the fiscalized order instead of
        /// paying it, and expects the service cheque to appear after the deletion.
        /// </summary>
        [Test]
        [Ignore("Сейчас после печати фчдо печатается сервисный чек независимо от настройки, будет исправлено в RMS-60183")]
        public void DeleteFiscalizesOrderWithAutomaticServicePrintAfterOrderIsPaid()
        {
            var order = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Зал", additionalData, new Guid[] { TestConstants.BaguetteId });
            var tasksBeforePay = cashRegister.GetNonFiscalDocuments();
            
            CommonMethods.UpdateOrder(ref order);
            CommonMethods.AssertServiceChequePrinted(tasksBeforePay, false);

            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");
            CommonMethods.DeleteFiscalizedOrder(order.Id, adminCredentials);
            
            CommonMethods.AssertServiceChequePrinted(cashRegister.GetNonFiscalDocuments(), true);
        }

        /// <summary>
        /// Using the bar section, it expects a service cheque among the non-fiscal documents right
        /// after the fiscal precheque, and then pays the order.
        /// </summary>
        [Test]
        public void AutomaticServicePrintOnFiscalPrecheque()
        {
            var order = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new Guid[] { TestConstants.BaguetteId });

            CommonMethods.UpdateOrder(ref order);
            // The second argument to WaitForNonFiscalDocuments is passed as null here, while other
            // tests pass a count or omit it.
            CommonMethods.AssertServiceChequePrinted(CommonMethods.WaitForNonFiscalDocuments(cashRegister, null), true);
            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// Expects no payment receipt among the non-fiscal documents after fiscalization. After
        /// payment, it expects one once the helper has waited for countTasks: 3.
        /// </summary>
        [Test]
        public void PaymentReceiptPrintAfterOrderIsPaid()
        {
            // Waiting and then clearing runs in this order, so the clear comes after whatever the
            // wait covered and the documents read below come from this test's actions.
            CommonMethods.WaitForNonFiscalDocuments(cashRegister);
            cashRegister.ClearPrintedDocuments();

            var order = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new Guid[] { TestConstants.BaguetteId });

            CommonMethods.UpdateOrder(ref order);
            CommonMethods.AssertPaymentReceiptPrinted(CommonMethods.WaitForNonFiscalDocuments(cashRegister), false);
            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
            // The wait count 3 is the number of non-fiscal documents this test waits for after
            // payment before checking for the receipt.
            CommonMethods.AssertPaymentReceiptPrinted(CommonMethods.WaitForNonFiscalDocuments(cashRegister, countTasks: 3), true);
        }

        /// <summary>
        /// Uses a different section name than the bar tests. It expects a non-fiscal precheque
        /// among the documents both after fiscalization and after payment.
        /// </summary>
        [Test]
        public void PrintNonFiscalPrechequeWithFiscalPrecheque()
        {
            CommonMethods.WaitForNonFiscalDocuments(cashRegister);
            cashRegister.ClearPrintedDocuments();

            var order = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Балкон", additionalData, new Guid[] { TestConstants.BaguetteId });

            CommonMethods.UpdateOrder(ref order);
            CommonMethods.AssertNonFiscalPrechequePrinted(CommonMethods.WaitForNonFiscalDocuments(cashRegister), true);
            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
            // The expected value is true here as well as before payment, with a wait for
            // countTasks: 3.
            CommonMethods.AssertNonFiscalPrechequePrinted(CommonMethods.WaitForNonFiscalDocuments(cashRegister, countTasks: 3), true);
        }

        /// <summary>
        /// Expects no cash memo cheque after fiscalization. After payment, it expects one once the
        /// helper has waited for 4 non-fiscal documents.
        /// </summary>
        [Test]
        public void CashMemoChequeNotPrintedOnFiscalPrecheque()
        {
            CommonMethods.WaitForNonFiscalDocuments(cashRegister, null);
            cashRegister.ClearPrintedDocuments();

            var order = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new[] { TestConstants.BaguetteId });

            CommonMethods.UpdateOrder(ref order);
            CommonMethods.AssertCashMemoChequePrinted(CommonMethods.WaitForNonFiscalDocuments(cashRegister), false);
            Assert.IsTrue(order.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
            // The count is passed positionally here. It is 4, one more than in the receipt and
            // precheque tests.
            CommonMethods.AssertCashMemoChequePrinted(CommonMethods.WaitForNonFiscalDocuments(cashRegister, 4), true);
        }

        /// <summary>
        /// A pickup delivery with a full preliminary card payment is fiscalized. It must survive a
        /// cafe session close and reopen unchanged and must close when paid.
        /// </summary>
        [Test]
        public void PayFiscalizedPickupDeliveryAfterCafeSessionReopened()
        {
            // A fixed client fetched by TestConstants.TrofimovId is used here instead of one
            // created by CreateClient.
            var trofimov = PluginContext.Operations.GetClientById(TestConstants.TrofimovId);

            var deliveryOrder = CommonMethods.CreateDelivery(adminCredentials: adminCredentials,
                isPickUp: true, preorderedTaminutes: null, prepaid: true, callCenterPickup: false, personalClient: trofimov,
                cookingTimeOffsetMinutes: 2, customerNameAndAdditionalInfo: new List<string>()
                    { null, "Иван Андреевич" }, orderServiceTypes: OrderServiceTypes.DeliveryPickUp);
            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);

            PluginContext.Operations.AddPreliminaryPaymentItem(deliveryOrder.FullSum, null, paymentTypeCard, deliveryOrder, adminCredentials);
            Assert.IsFalse(deliveryOrder.IsFiscalizedBeforePayment, "Заказ фискализирован");

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(deliveryOrder, true, adminCredentials);

            // Read after printing, so this snapshot carries the fiscalized flag. The reopen
            // comparisons are made against it.
            var orderBeforeChanges = PluginContext.Operations.GetOrderById(deliveryOrder.Id);
            Assert.IsTrue(orderBeforeChanges.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            CommonMethods.CheckIsCafeSessionOpenedAndCloseIt(adminCredentials);
            CommonMethods.CheckIsCafeSessionClosedAndOpenIt(adminCredentials);

            var orderAfterChanges = PluginContext.Operations.GetOrderById(deliveryOrder.Id);
            Assert.AreEqual(orderBeforeChanges.Status, orderAfterChanges.Status, "Статус заказа не должен измениться");
            Assert.IsTrue(orderAfterChanges.IsFiscalizedBeforePayment, "Заказ должен остаться фискализированным");
            Assert.AreEqual(orderBeforeChanges.Number, orderAfterChanges.Number, "Номер заказа не должен измениться");
            Assert.AreEqual(orderBeforeChanges.FullSum, orderAfterChanges.FullSum, "Сумма заказа не должна измениться");
            CollectionAssert.AreEqual(orderBeforeChanges.Items, orderAfterChanges.Items, "Состав заказа не должен измениться");
            CollectionAssert.AreEqual(orderBeforeChanges.Payments, orderAfterChanges.Payments, "Оплаты заказа не должны измениться");

            // Pays the instance read after the reopen, then refreshes it to check for the Closed
            // status.
            PluginContext.Operations.PayOrder(orderAfterChanges, IsLocalPayment, adminCredentials);

            CommonMethods.UpdateOrder(ref orderAfterChanges);
            Assert.AreEqual(orderAfterChanges.Status, OrderStatus.Closed, "Статус заказа должен быть Закрыт");
        }

        /// <summary>
        /// The reserve variant of the session reopen check. A reserve order paid in cash is
        /// fiscalized, the session is closed and reopened, and the order must be unchanged and
        /// payable.
        /// </summary>
        [Test]
        public void PayFiscalizedReserveAfterCafeSessionReopened()
        {
            var reservationTable = CommonMethods.GetRandomTableFromBarSection();
            var dateTime = Rand.GetRandomDateTimeFromNow();
            var client = PluginContext.Operations.GetClientById(TestConstants.TrofimovId);

            var session = PluginContext.Operations.CreateEditSession();
            var newReserveStub = session.CreateReserve(dateTime, "party", client, reservationTable, default);
            session.ActivateReserveAndBindToOrder(newReserveStub);

            var reserve = PluginContext.Operations.SubmitChanges(session, adminCredentials).Get(newReserveStub);
            var order = PluginContext.Operations.GetOrderById(reserve.Order.Id);
            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCash, order, adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            // This refresh captures the post-print state, which the comparison after the reopen
            // uses as its reference.
            CommonMethods.UpdateOrder(ref order);

            CommonMethods.CheckIsCafeSessionOpenedAndCloseIt(adminCredentials);
            CommonMethods.CheckIsCafeSessionClosedAndOpenIt(adminCredentials);

            var orderAfter = PluginContext.Operations.GetOrderById(order.Id);
            Assert.AreEqual(order.Status, orderAfter.Status, "Статус заказа не должен измениться");
            Assert.IsTrue(orderAfter.IsFiscalizedBeforePayment, "Заказ должен остаться фискализированным");
            Assert.AreEqual(order.Number, orderAfter.Number, "Номер заказа не должен измениться");
            Assert.AreEqual(order.FullSum, orderAfter.FullSum, "Сумма заказа не должна измениться");
            CollectionAssert.AreEqual(order.Items, orderAfter.Items, "Состав заказа не должен измениться");
            CollectionAssert.AreEqual(order.Payments, orderAfter.Payments, "Оплаты заказа не должны измениться");

            PluginContext.Operations.PayOrder(orderAfter, IsLocalPayment, adminCredentials);

            CommonMethods.UpdateOrder(ref orderAfter);
            Assert.AreEqual(orderAfter.Status, OrderStatus.Closed, "Статус заказа должен быть Закрыт");
        }

        /// <summary>
        /// The banquet variant of the session reopen check. An order started as a banquet gets a
        /// sausage line paid in cash, is fiscalized, survives the session reopen unchanged, and is
        /// paid.
        /// </summary>
        [Test]
        public void PayFiscalizedBanquetAfterCafeSessionReopened()
        {
            var dateTime = Rand.GetRandomDateTimeFromNow();
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials, 2);

            var client = PluginContext.Operations.GetClientById(TestConstants.TrofimovId);
            var user = PluginContext.Operations.GetUser(adminCredentials);
            // The banquet is created for the existing order and then started by the user that the
            // admin credentials resolve to.
            var banquet = PluginContext.Operations.CreateBanquet(dateTime, "Party", client, order, adminCredentials);
            PluginContext.Operations.StartBanquet(banquet, user, adminCredentials);

            // Re-read after StartBanquet and refreshed once more. All later steps use orderStarted
            // instead of the original order.
            var orderStarted = PluginContext.Operations.GetOrderById(order.Id);
            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            CommonMethods.UpdateOrder(ref orderStarted);
            // The guest is still taken from the original order variable, while the line is added
            // to orderStarted.
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, orderStarted, order.Guests.First(), null, adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref orderStarted);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCash, orderStarted, adminCredentials);

            Assert.IsFalse(orderStarted.IsFiscalizedBeforePayment);
            // Printing receives a freshly read order, not the local orderStarted, which was last
            // refreshed before the payment was added.
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(PluginContext.Operations.GetOrderById(orderStarted.Id), true, adminCredentials);

            CommonMethods.UpdateOrder(ref orderStarted);

            CommonMethods.CheckIsCafeSessionOpenedAndCloseIt(adminCredentials);
            CommonMethods.CheckIsCafeSessionClosedAndOpenIt(adminCredentials);

            var orderAfter = PluginContext.Operations.GetOrderById(orderStarted.Id);
            Assert.AreEqual(orderStarted.Status, orderAfter.Status, "Статус заказа не должен измениться");
            Assert.IsTrue(orderAfter.IsFiscalizedBeforePayment, "Заказ должен остаться фискализированным");
            Assert.AreEqual(orderStarted.Number, orderAfter.Number, "Номер заказа не должен измениться");
            Assert.AreEqual(orderStarted.FullSum, orderAfter.FullSum, "Сумма заказа не должна измениться");
            CollectionAssert.AreEqual(orderStarted.Items, orderAfter.Items, "Состав заказа не должен измениться");
            CollectionAssert.AreEqual(orderStarted.Payments, orderAfter.Payments, "Оплаты заказа не должны измениться");

            PluginContext.Operations.PayOrder(orderAfter, IsLocalPayment, adminCredentials);

            CommonMethods.UpdateOrder(ref orderAfter);
            Assert.AreEqual(orderAfter.Status, OrderStatus.Closed, "Статус заказа должен быть Закрыт");
        }

        /// <summary>
        /// Two products from different tax categories are printed to the kitchen and on a bill
        /// cheque, and then fiscalized. Each sale in the cheque task must carry the tax that
        /// matches its product.
        /// </summary>
        [Test(Description = "Печать фискального пречека c обычным пречеком и регистрами ФР по умолчанию для налоговых категорий")]
        public void FiscalPrechequeWithDefaultFrRegisters()
        {
            var productVat10 = PluginContext.Operations.GetProductById(TestConstants.Nds10ProductId);
            var productVat20 = PluginContext.Operations.GetProductById(TestConstants.Nds20ProductId);
            var products = new[] { productVat10, productVat20 };

            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);
            // The order is refreshed between the two additions, so the second line is added to an
            // instance that already holds the first.
            var firstOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, products[0], order, order.Guests.First(), null, adminCredentials);

            CommonMethods.UpdateOrder(ref order);
            var secondOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, products[1], order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            // The cash payment is the sum of both product prices. For example, 100 + 200 gives a
            // payment of 300.
            PluginContext.Operations.AddPaymentItem(products.Sum(p => p.Price), additionalData, paymentTypeCash, order, adminCredentials);

            // Both cooking items are printed together, followed by the ordinary bill cheque,
            // before the fiscal precheque.
            var items = new List<IOrderCookingItem> { firstOrderItem, secondOrderItem };
            PluginContext.Operations.PrintOrderItems(order, items, adminCredentials);
            PluginContext.Operations.PrintBillCheque(order, adminCredentials);

            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            CommonMethods.UpdateOrder(ref order);
            Assert.IsTrue(order.IsFiscalizedBeforePayment);//firstFiscalizeBeforePayment + updateOrder

            var chequeTask = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            // Sales are matched by product name. First throws if no sale has that name, which also
            // fails the test.
            var firstSale = chequeTask.Sales.First(sale => sale.Name == productVat10.Name);
            var secondSale = chequeTask.Sales.First(sale => sale.Name == productVat20.Name);
            // AssertSaleTax receives the expected rate for each sale. The 10 and 20 values follow
            // the product constants that were fetched.
            CommonMethods.AssertSaleTax(firstSale, 10, string.Empty);
            CommonMethods.AssertSaleTax(secondSale, 20, string.Empty);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// A user without the fiscal-before-payment right must fail with a specific reason, details
        /// and message, and the order must stay unfiscalized. A second user then prints
        /// successfully, and the first user pays.
        /// </summary>
        [Test]
        public void PrintFiscalPrechequeWithoutFiscBpRight()
        {
            // Credentials obtained here are used only in this test. A personal session is opened
            // for them before they create the order.
            var cashCredentials = PluginContext.Operations.AuthenticateByPin("5698");
            PluginContext.Operations.OpenPersonalSession(cashCredentials);

            var orderNoFiscalizedOrder = CommonMethods.CreateOrderInBarSection(cashCredentials);

            var orderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, orderNoFiscalizedOrder, orderNoFiscalizedOrder.Guests.First(), null,
                cashCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref orderNoFiscalizedOrder);
            PluginContext.Operations.AddPaymentItem(orderItem.Price, additionalData, paymentTypeCash, orderNoFiscalizedOrder, cashCredentials);
            CommonMethods.UpdateOrder(ref orderNoFiscalizedOrder);

            // Assert.Throws returns the caught exception, so its Reason, Details and Message can
            // be inspected below.
            var exception = Assert.Throws<PaymentActionFailedException>(() => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(orderNoFiscalizedOrder, true, cashCredentials),
                "При печати фискального чека до оплаты должна быть ошибка");

            CommonMethods.UpdateOrder(ref orderNoFiscalizedOrder);
            Assert.Multiple(() =>
                {
                    Assert.AreEqual(PaymentActionFailedExceptionReason.UnsufficientRightsForRussianFiscalInt, exception.Reason,
                        "Некорректная причина ошибки при печати фискального чека до оплаты");
                    const string expectedMessage = "У сотрудника недостатовно прав для печати фискального чека перед оплатой";
                    Assert.AreEqual(expectedMessage, exception.Details, "Некорректные детали ошибки при печати фискального чека до оплаты");
                    // Built from the refreshed order. For order number 12, the expected text is
                    // "Print fiscal cheque before payment for order #12 (" followed by the order's
                    // Id and ") failed."
                    string actionDescription = string.Format("Print fiscal cheque before payment for order #{0} ({1}) failed.", orderNoFiscalizedOrder.Number, orderNoFiscalizedOrder.Id);
                    Assert.AreEqual(actionDescription, exception.Message,  "Некорректное сообщение об ошибке при печати фискального чека до оплаты");
                }
            );
            // The failed attempt must leave the flag false. It is read on the order refreshed
            // after the exception.
            Assert.IsFalse(orderNoFiscalizedOrder.IsFiscalizedBeforePayment, "Заказ фискализирован");

            // A second user is authenticated and gets a personal session before it can print. With
            // it, the same order is fiscalized.
            var adminCredentialsForFiscBp = PluginContext.Operations.AuthenticateByPin("0821");
            PluginContext.Operations.OpenPersonalSession(adminCredentialsForFiscBp);

            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(orderNoFiscalizedOrder, true, adminCredentialsForFiscBp);

            CommonMethods.UpdateOrder(ref orderNoFiscalizedOrder);
            Assert.IsTrue(orderNoFiscalizedOrder.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            // The order is paid with the first user's credentials, so that user lacked only the
            // fiscal-before-payment right, not the right to pay.
            PluginContext.Operations.PayOrder(orderNoFiscalizedOrder, IsLocalPayment, cashCredentials);
            // Repeats the authentication that WarmUp performs. The returned credentials are not
            // stored.
            PluginContext.Operations.AuthenticateByPin("777");
        }

        /// <summary>
        /// An order with a hundred-percent discount has nothing to fiscalize. Printing must fail
        /// with the NoPrecheckPrinted reason and the given texts, the order must stay New, and the
        /// register must hold no task for it.
        /// </summary>
        [Test]
        public void PrintFiscalPrechequeWithOneHundredPercentDiscount()
        {
            var order = CommonMethods.TryCreateOrderAndAddDiscount(TestConstants.BaguetteId, TestConstants.OneHundredPercentDiscountId, adminCredentials);

            var exception = Assert.Throws<PaymentActionFailedException>(() => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials));

            Assert.Multiple(() =>
            {
                Assert.AreEqual(PaymentActionFailedExceptionReason.NoPrecheckPrinted, exception.Reason,
                    "Некорректная причина ошибки при печати фискального чека до оплаты с нулевой суммой");
                Assert.AreEqual("Для заказа не был напечатан фискальный чек.", exception.Details,
                    "Некорректные детали ошибки при печати фискального чека до оплаты с нулевой суммой");
                // The message is built from the order's Number and Id. For order 7, it starts
                // "Print fiscal cheque before payment for order #7 (".
                string actionDescription = string.Format("Print fiscal cheque before payment for order #{0} ({1}) is not available. The order must have positive russian fiscal payments.", order.Number, order.Id);
                Assert.AreEqual(actionDescription, exception.Message,  "Некорректное сообщение об ошибке при печати фискального чека до оплаты с нулевой суммой");
            });
            Assert.IsFalse(order.IsFiscalizedBeforePayment, "Заказ фискализирован");
            Assert.AreEqual(OrderStatus.New, order.Status, "Статус заказа должен быть New");

            // Both lookups are made by order number. An empty prepay list and a null cheque task
            // together mean that the register recorded nothing for the order.
            var newStatusChequeTasks = cashRegister.GetPrepayChequeTasks(order.Number);
            var billStatusChequeTasks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            Assert.Multiple(() =>
            {
                Assert.IsEmpty(newStatusChequeTasks, "Чеков быть не должно");
                Assert.IsNull(billStatusChequeTasks, "Чеков быть не должно");
            });
        }

        /// <summary>
        /// Storno on a fiscalized order that has not been paid yet must fail with
        /// OrderStatusIsNotClosed and leave the order fiscalized. The order is then paid.
        /// </summary>
        [Test]
        public void StornoAfterFiscalPrechequePrinted()
        {
            var baguetteId = TestConstants.BaguetteId;
            var fiscalizedOrder = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new[] { baguetteId });
            CommonMethods.UpdateOrder(ref fiscalizedOrder);

            // Unlike StornoAfterFiscalPrechequePrintedAndPayOrder, no PayOrder comes before this
            // storno, so the order's status is not closed.
            var exception = Assert.Throws<PaymentActionFailedException>(() => PluginContext.Operations.StornoOrder(fiscalizedOrder, adminCredentials));
            Assert.AreEqual(PaymentActionFailedExceptionReason.OrderStatusIsNotClosed, exception.Reason, "Причина ошибки должна быть OrderStatusIsNotClosed");
            Assert.IsTrue(fiscalizedOrder.IsFiscalizedBeforePayment, "Заказ не фискализирован");
            PluginContext.Operations.PayOrder(fiscalizedOrder, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// The register is made to throw during the correction that runs at payment time. The
        /// failed payment must leave no tasks and keep the order fiscalized. Once the flag is
        /// cleared, payment must succeed with the expected correction tasks.
        /// </summary>
        [Test]
        public void ErrorWhileСorrection()
        {
            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            // A fiscalized order with only a sausage line. The correction comes from adding a
            // baguette after the bill is cancelled.
            var orderBeforeCorrection = CommonMethods.CreateFiscalizedOrder(adminCredentials, "Бар", additionalData, new[] { TestConstants.SausageId });

            //fiscalizeOrderCorrection
            PluginContext.Operations.CancelBill(orderBeforeCorrection, adminCredentials);
            CommonMethods.UpdateOrder(ref orderBeforeCorrection);
            PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Baguette, orderBeforeCorrection, orderBeforeCorrection.Guests.First(), null, adminCredentials);
            var orderAfterCorrection = PluginContext.Operations.GetOrderById(orderBeforeCorrection.Id);

            // The new total is computed from product prices rather than read from the order. For a
            // sausage at 150 and a baguette at 50, the cash payment is 200.
            var fullSum = Sausage.Price + Baguette.Price;
            PluginContext.Operations.AddPaymentItem(fullSum, additionalData, paymentTypeCash, orderAfterCorrection, adminCredentials);

            // From here on, the register throws while doing a correction. The flag is turned off
            // again before the successful payment, because TearDown does not reset it.
            cashRegister.SetThrowExceptionWhileDoFfdCorrection(true);
            Assert.Throws<PaymentActionFailedException>(() => PluginContext.Operations.PayOrder(orderAfterCorrection, IsLocalPayment, adminCredentials),
                "Оплата заказа должна упасть с исключением PaymentActionFailedException");

            // A failed correction must leave no tasks under this order number.
            var taskCorrectionOnRks = cashRegister.GetTasksByOrderNumber(orderAfterCorrection.Number);
            Assert.AreEqual(0, taskCorrectionOnRks.Count, "Список чеков коррекции должен быть пустым после исключения");
            Assert.IsTrue(orderAfterCorrection.IsFiscalizedBeforePayment, "Заказ не фискализирован");

            // Cleared before the retry, so the same PayOrder call on the same order object is
            // expected to succeed this time.
            cashRegister.SetThrowExceptionWhileDoFfdCorrection(false);
            PluginContext.Operations.PayOrder(orderAfterCorrection, IsLocalPayment, adminCredentials);

            CommonMethods.AssertCorrectionChequeTasks(cashRegister, orderAfterCorrection, orderBeforeCorrection);
        }

        /// <summary>
        /// Same task checks as PrintFiscalPrecheque, but on an order that has been turned into a
        /// started banquet and paid in cash.
        /// </summary>
        [Test]
        public void BanquetPrintFiscalPrecheque()
        {
            var dateTime = Rand.GetRandomDateTimeFromNow();
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials, 2);

            var client = CommonMethods.CreateClient(adminCredentials);
            var user = PluginContext.Operations.GetUser(adminCredentials);

            var banquet = PluginContext.Operations.CreateBanquet(dateTime, "Party", client, order, adminCredentials);
            PluginContext.Operations.StartBanquet(banquet, user, adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            // Refreshed after StartBanquet, so the line is added to the order in its banquet
            // state.
            CommonMethods.UpdateOrder(ref order);
            var productAppointedItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCash = PluginContext.Operations.GetPaymentTypeById(TestConstants.CashPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(productAppointedItem.Price, additionalData, paymentTypeCash, order, adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment);
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials);

            CommonMethods.UpdateOrder(ref order);
            var taskOnRks = cashRegister.GetChequeTaskByOrderNumber(order.Number);
            var paymentsFromRks = taskOnRks.CardPayments.Concat(taskOnRks.CashPayments).ToList();
            Assert.AreEqual(order.FullSum, taskOnRks.ResultSum);
            Assert.AreEqual(order.Payments.Count, paymentsFromRks.Count);
            Assert.AreEqual(order.Number, taskOnRks.OrderNumber);
            Assert.AreEqual(order.Items.Count, taskOnRks.Sales.Count);
            Assert.IsTrue(order.IsFiscalizedBeforePayment);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// A courier delivery with a full preliminary card payment must reject the fiscal precheque
        /// with InvalidOperationException. The delivery is then cancelled instead of paid.
        /// </summary>
        [Test]
        public void CreateCourierDeliveryAndPrintFiscalPrecheque()
        {
            var client = CommonMethods.CreateClient(adminCredentials);
            // Single throws unless exactly one cancel cause has this name, so the test depends on
            // that cause being set up exactly once.
            var deliveryCancelCause = PluginContext.Operations.GetDeliveryCancelCauses().Single(c => c.Name == "Отказ клиента");
            var deliveryOrder = CommonMethods.CreateDelivery(adminCredentials: adminCredentials, isPickUp: true,
                preorderedTaminutes: null, prepaid: true, callCenterPickup: true, personalClient: client,
                cookingTimeOffsetMinutes: 2, customerNameAndAdditionalInfo: new List<string>()
                    {null, "Иван Андреевич"},
                orderServiceTypes: OrderServiceTypes.DeliveryByCourier);
            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);

            PluginContext.Operations.AddPreliminaryPaymentItem(deliveryOrder.FullSum, null,
                paymentTypeCard, deliveryOrder, adminCredentials);
            Assert.IsFalse(deliveryOrder.IsFiscalizedBeforePayment);
            // This case expects InvalidOperationException, whereas the bar-order failures in this
            // fixture expect PaymentActionFailedException.
            Assert.Throws<InvalidOperationException>(() => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(deliveryOrder, true, adminCredentials));
            // The delivery is cancelled with the cause found above and null for the third
            // argument, so it is not left open.
            PluginContext.Operations.CancelNewDelivery(deliveryOrder, deliveryCancelCause, null, adminCredentials);
        }

        /// <summary>
        /// An order paid only with a non-fiscal payment type must reject the fiscal precheque, stay
        /// unfiscalized, and still be payable.
        /// </summary>
        [Test]
        public void PrintFiscalPrechequeWithNonFiscalPayment()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);
            var orderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, Sausage, order, order.Guests.First(), null, adminCredentials);

            var nonFiscalPaymentType = PluginContext.Operations.GetPaymentTypeById(TestConstants.NonFiscalPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(orderItem.Price, additionalData, nonFiscalPaymentType, order, adminCredentials);

            Assert.IsFalse(order.IsFiscalizedBeforePayment);
            Assert.Throws<PaymentActionFailedException>(() => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials));

            // Re-read by id after the failed attempt, so the flag check sees the stored state.
            order = PluginContext.Operations.GetOrderById(order.Id);
            Assert.IsFalse(order.IsFiscalizedBeforePayment);
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// The register is set to throw while doing a cheque. Printing must then fail with
        /// PaymentActionFailedException and leave the order unfiscalized, and payment succeeds once
        /// the flag is cleared.
        /// </summary>
        [Test]
        public void PrintFiscalPrecheque_ExpectException()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            // Set before the payment item is added. AddPaymentItem is still expected to succeed,
            // and only the print call below is expected to throw.
            cashRegister.SetThrowExceptionWhileDoCheque(true);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);
            Assert.Throws<PaymentActionFailedException>(() => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, adminCredentials));

            CommonMethods.UpdateOrder(ref order);
            Assert.IsFalse(order.IsFiscalizedBeforePayment);
            // Cleared before PayOrder, because TearDown does not reset this flag and the payment
            // itself also needs the register.
            cashRegister.SetThrowExceptionWhileDoCheque(false);
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// A waiter's credentials must not be allowed to print the fiscal precheque. The order,
        /// built and paid with admin credentials, stays unfiscalized.
        /// </summary>
        [Test]
        public void PrintFiscalPrechequeByWaiter()
        {
            // The waiter is authenticated only here, and the credentials are stored in the fixture
            // field.
            waiterCredentials = PluginContext.Operations.AuthenticateByPin("111");

            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            Assert.IsFalse(order.IsFiscalizedBeforePayment);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            Assert.Throws<PaymentActionFailedException>(() =>
            PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, waiterCredentials));

            CommonMethods.UpdateOrder(ref order);
            Assert.IsFalse(order.IsFiscalizedBeforePayment);

            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// Passing a null order must throw ArgumentNullException. The real order, which was never
        /// printed, must stay unfiscalized and is then paid.
        /// </summary>
        [Test]
        public void PrintFiscalPrecheque_OrderNull()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            // Only the order argument is null. The flag and credentials are the same as in the
            // successful tests.
            Assert.Throws<ArgumentNullException>(() => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(null, true, adminCredentials));

            CommonMethods.UpdateOrder(ref order);
            Assert.IsFalse(order.IsFiscalizedBeforePayment);
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }

        /// <summary>
        /// Passing null credentials must throw ArgumentNullException, with the same follow-up
        /// checks and payment as the null-order case.
        /// </summary>
        [Test]
        public void PrintFiscalPrecheque_CredentialsNull()
        {
            var order = CommonMethods.CreateOrderInBarSection(adminCredentials);

            var sausage = PluginContext.Operations.GetProductById(TestConstants.SausageId);
            var sausageOrderItem = PluginContext.Operations.AddOrderProductItem(Guid.NewGuid(), 1, sausage, order, order.Guests.First(), null, adminCredentials);

            var paymentTypeCard = PluginContext.Operations.GetPaymentTypeById(TestConstants.DinersPaymentTypeId);
            CommonMethods.UpdateOrder(ref order);
            PluginContext.Operations.AddPaymentItem(sausageOrderItem.Price, additionalData, paymentTypeCard, order, adminCredentials);

            // Here the order is valid and only the credentials argument is null.
            Assert.Throws<ArgumentNullException>(() => PluginContext.Operations.PrintFiscalChequeBeforePaymentOrder(order, true, null));

            CommonMethods.UpdateOrder(ref order);
            Assert.IsFalse(order.IsFiscalizedBeforePayment);
            PluginContext.Operations.PayOrder(order, IsLocalPayment, adminCredentials);
        }
    }
}

// Stand-in for the Front's API operation service: payments, prepayments, payment of orders, and the fiscal cheque
// printed before payment with the FFD 1.1 corrections it leads to when the bill is cancelled afterwards.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Device.Tasks;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Devices;
using Brarovo.Front.Api.Exceptions;

namespace Brarovo.Front.StandIn
{
    internal sealed partial class OperationService
    {
        private PaymentItem AddPayment(decimal sum, IPaymentType paymentType, IOrder order, ICredentials credentials, bool isPrepay = false, bool isProcessed = false)
        {
            var payment = new PaymentItem
            {
                Id = Guid.NewGuid(),
                Sum = sum,
                Type = Find(paymentTypes, paymentType.Id, "payment type"),
                IsPrepay = isPrepay,
                IsProcessed = isProcessed
            };
            GetOpenOrder(order.Id, credentials).Payments.Add(payment);
            return payment;
        }

        public IPaymentItem AddPaymentItem(decimal sum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrder order, ICredentials credentials)
            => AddPayment(sum, paymentType, order, credentials);

        public IPaymentItem AddPreliminaryPaymentItem(decimal sum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrder order, ICredentials credentials)
            => AddPayment(sum, paymentType, order, credentials);

        public IPaymentItem AddExternalPaymentItem(decimal sum, bool processed, IPaymentItemAdditionalData additionalData, IRelatedOrganizationDetails relatedOrganizationDetails,
            IPaymentType paymentType, IOrder order, ICredentials credentials)
            => AddPayment(sum, paymentType, order, credentials, isProcessed: processed);

        public IPaymentItem AddExternalPaymentItem(decimal sum, bool isPrepay, IPaymentItemAdditionalData additionalDataHolder, IOrganizationDetails organizationDetails,
            IPaymentType paymentType, IOrder order, ICredentials credentials)
            => AddPayment(sum, paymentType, order, credentials, isPrepay: isPrepay);

        public void ProcessPrepay(IOrder order, IPaymentItem paymentItem, ICredentials credentials)
        {
            var target = GetOpenOrder(order.Id, credentials);
            var prepay = GetPayment(target, paymentItem.Id);
            if (!prepay.IsPrepay || prepay.IsProcessed)
                throw new InvalidOperationException($"Payment {prepay.Id} of order #{target.Number} is not an unprocessed prepayment.");
            if (prepay.Type.Kind != PaymentTypeKind.NonFiscal)
            {
                var task = new ChequeTask { OrderId = target.Id, OrderNumber = target.Number, ResultSum = prepay.Sum };
                task.Sales.AddRange(Sales(target));
                task.PrepaymentIds.Add(prepay.Id);
                AddChequePayment(task, prepay);
                DoOnRegister(target, "Process prepay", register => register.DoPrepay(task));
            }
            prepay.IsProcessed = true;
        }

        public void UnprocessPayment(IOrder order, IPaymentItem paymentItem, ICredentials credentials)
            => GetPayment(GetOpenOrder(order.Id, credentials), paymentItem.Id).IsProcessed = false;

        public void DeleteExternalPaymentItem(IPaymentItem paymentItem, IOrder order, ICredentials credentials)
        {
            var target = GetOpenOrder(order.Id, credentials);
            var payment = GetPayment(target, paymentItem.Id);
            if (payment.IsProcessed)
                throw new InvalidOperationException($"Payment {payment.Id} of order #{target.Number} is processed; unprocess it first.");
            target.Payments.Remove(payment);
        }

        public void PrintFiscalChequeBeforePaymentOrder(IOrder order, bool pay, ICredentials credentials, ChequeAdditionalInfo chequeAdditionalInfo = null)
        {
            const string action = "Print fiscal cheque before payment";
            if (order == null)
                throw new ArgumentNullException(nameof(order));
            var employee = GetEmployee(credentials);
            var target = GetOpenOrder(order.Id, credentials);
            if (target.OrderType.OrderServiceType == OrderServiceTypes.DeliveryByCourier)
                throw new InvalidOperationException($"{action} is not available for courier delivery #{target.Number} ({target.Id}).");
            if (!employee.Rights.Contains(FiscalizeBeforePaymentRight))
                throw new PaymentActionFailedException($"{action} for order #{target.Number} ({target.Id}) failed.",
                    PaymentActionFailedExceptionReason.UnsufficientRightsForRussianFiscalInt, "У сотрудника недостатовно прав для печати фискального чека перед оплатой");
            if (FiscalPayments(target).Sum(p => p.Sum) <= 0)
                throw new PaymentActionFailedException(
                    $"{action} for order #{target.Number} ({target.Id}) is not available. The order must have positive russian fiscal payments.",
                    PaymentActionFailedExceptionReason.NoPrecheckPrinted, "Для заказа не был напечатан фискальный чек.");

            var task = BuildChequeTask(target, chequeAdditionalInfo);
            Notifications.RaiseBeforeDoCheque(target, target.Payments.ToList());
            DoOnRegister(target, action, register => register.DoCheque(task));
            fiscalized[target.Id] = new FiscalizedState { Sales = task.Sales, FullSum = task.ResultSum };
            target.IsFiscalizedBeforePayment = true;
            target.Status = OrderStatus.Bill;

            var sectionId = target.Table?.Section.Id ?? Guid.Empty;
            if (servicePrintOnPrecheque.Contains(sectionId))
                PrintService(target, target.Items.Where(i => !i.Deleted && !i.PrintTime.HasValue).ToList());
            if (billOnPrecheque.Contains(sectionId))
                Print(Printouts.GuestBill(target));
        }

        /// <summary>
        /// Registers the sale on the fiscal register, unless the order's fiscal cheque was printed before payment: then
        /// only a cancelled bill is corrected (a refund of what was registered, then a sale of the order as it is now),
        /// and the payment receipt and the cash memo are printed. If the register fails, the order stays as it was.
        /// </summary>
        public void PayOrder(IOrder order, bool isProcessed, ICredentials credentials)
        {
            const string action = "Pay";
            var target = GetOpenOrder(order.Id, credentials);
            var paid = target.Payments.Sum(p => p.Sum);
            if (paid < target.ResultSum)
                throw new InvalidOperationException($"The payments of order #{target.Number} ({paid}) do not cover its sum {target.ResultSum}.");

            if (fiscalized.TryGetValue(target.Id, out var state))
            {
                if (state.CorrectionPending)
                {
                    var refund = new Ffd11CorrectionTask
                    {
                        OrderId = target.Id, OrderNumber = target.Number, CorrectionReason = CorrectionReason.Self, DocumentType = FfdDocumentType.Refund,
                        ResultSum = state.FullSum
                    };
                    refund.Sales.AddRange(state.Sales);
                    var sale = new Ffd11CorrectionTask
                    {
                        OrderId = target.Id, OrderNumber = target.Number, CorrectionReason = CorrectionReason.Self, DocumentType = FfdDocumentType.Sale,
                        ResultSum = target.ResultSum, PrepaymentSum = target.Payments.Where(p => p.IsPrepay).Sum(p => p.Sum)
                    };
                    sale.Sales.AddRange(Sales(target));
                    DoOnRegister(target, action, register =>
                    {
                        register.DoCorrection(refund);
                        register.DoCorrection(sale);
                    });
                    state.Sales = sale.Sales;
                    state.FullSum = sale.ResultSum;
                    state.CorrectionPending = false;
                }
                Print(Printouts.PaymentReceipt(target));
                Print(Printouts.CashMemo(target));
            }
            else if (FiscalPayments(target).Any())
            {
                var task = BuildChequeTask(target, null);
                Notifications.RaiseBeforeDoCheque(target, target.Payments.ToList());
                DoOnRegister(target, action, register => register.DoCheque(task));
            }

            target.Payments.ForEach(p => p.IsProcessed = true);
            target.Status = OrderStatus.Closed;
            if (target is DeliveryOrder delivery)
                delivery.DeliveryStatus = DeliveryStatus.Closed;
        }

        private static IEnumerable<PaymentItem> FiscalPayments(Order order) => order.Payments.Where(p => p.Type.Kind != PaymentTypeKind.NonFiscal);

        private static IEnumerable<ChequeSale> Sales(Order order) => order.Items.Where(i => !i.Deleted).Select(i => new ChequeSale
        {
            Name = i.Product.Name,
            Amount = i.Amount,
            Price = i.Price,
            Sum = i.Sum,
            IsTaxable = i.Product.TaxPercent.HasValue,
            TaxId = string.Empty,
            Vat = i.Product.TaxPercent
        });

        private static void AddChequePayment(ChequeTask task, PaymentItem payment)
        {
            var line = new ChequePayment { Name = payment.Type.Name, Sum = payment.Sum };
            switch (payment.Type.Kind)
            {
                case PaymentTypeKind.Card: task.CardPayments.Add(line); break;
                case PaymentTypeKind.Cash: task.CashPayments.Add(line); break;
            }
        }

        /// <summary>The sale cheque of the order: its items, its fiscal payments, and its prepayments registered before.</summary>
        private static ChequeTask BuildChequeTask(Order order, ChequeAdditionalInfo additionalInfo)
        {
            var task = new ChequeTask
            {
                OrderId = order.Id,
                OrderNumber = order.Number,
                ResultSum = order.ResultSum,
                PrepaymentSum = order.Payments.Where(p => p.IsPrepay).Sum(p => p.Sum),
                OfdEmail = additionalInfo?.Email,
                OfdPhoneNumber = additionalInfo?.Phone
            };
            task.Sales.AddRange(Sales(order));
            task.PrepaymentIds.AddRange(order.Payments.Where(p => p.IsPrepay).Select(p => p.Id));
            foreach (var payment in FiscalPayments(order).Where(p => !p.IsPrepay))
                AddChequePayment(task, payment);
            return task;
        }

        /// <exception cref="PaymentActionFailedException">No register is started, or the register failed.</exception>
        private void DoOnRegister(Order order, string action, Action<ICashRegister> work)
        {
            try
            {
                work(cashRegister ?? throw new InvalidOperationException("No fiscal register is started."));
            }
            catch (Exception e)
            {
                throw new PaymentActionFailedException($"{action} for order #{order.Number} ({order.Id}) failed.",
                    PaymentActionFailedExceptionReason.CashRegisterFailed, e.Message);
            }
        }

        /// <summary>Non-fiscal documents are printed on the started register; without one they are not printed.</summary>
        private void Print(System.Xml.Linq.XElement markup) => cashRegister?.PrintText(new PrintTextTask(new Document(markup)));
    }
}

/*
 * Sends bills, delivery documents, stickers, route lists, price tickets and text reports to one of
 * two outputs. One is ReportTemplates, which shows reports or renders custom templates. The other
 * is ChequeTemplates markup sent through the cash-server print manager. Sticker and price-ticket
 * jobs first try a custom template for their StiReportType. They fall back to cheque markup when
 * there is no template, nothing passes CanPrintSticker, or the template gives no print items. Each
 * print task gets ContinueWithStandardPrintContinuation and is never awaited, so the public
 * methods return before printing ends. The injected services supply configuration, the default
 * cash register and the section a document is printed from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Brarovo.CashServer.Agent.Print;
using Brarovo.CashServer.Cheques;
using Brarovo.CashServer.Data;
using Brarovo.CashServer.Messages;
using Brarovo.CashServer.Reports;
using Brarovo.CashServer.Services;
using Brarovo.CashServer.Services.Core;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.DataTypes;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.Device;
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Data.ReportSettings;
using Brarovo.CashServer.Services.Data.ReportSettings.Interfaces;
using Brarovo.CashServer.Services.Extensions;
using Brarovo.Data;
using Brarovo.Data.Extensions;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Barcodes;
using Brarovo.Framework.Common.Core;
using Brarovo.Framework.Common.Currency;
using Brarovo.Framework.Common.Execution;
using Brarovo.Framework.Common.Objects.Data;
using Brarovo.Framework.Common.Print.Tags.Xml;
using Brarovo.Framework.TypedMessages.Exceptions;
using Brarovo.Front.Common;
using Brarovo.Front.Common.Core;
using Brarovo.Front.Common.Ui;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.PersonalAccount;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.TimeManagement;
using Brarovo.Front.Controllers.Core.Interfaces;
using Brarovo.Front.Localization.Resources;
using CashServerPrintManager = Brarovo.CashServer.Agent.Print.PrintManager;

namespace Brarovo.Front.Main.MVC
{
    public sealed class PrintManager : PrintManagerCore, IPrintManager
    {
        /// <summary>
        /// Set only in the constructor. cashRegisterService serves the fiscal bill,
        /// localDevicesService the attendance report, configService the invoice format and routine,
        /// and the last two pick the section for price tickets.
        /// </summary>
        private ICashRegisterService cashRegisterService;
        private ILocalDevicesService localDevicesService;
        private IConfigService configService;
        private IDocumentService documentService;
        private IOrderService orderService;

        /// <summary>
        /// The services are stored without null checks, so a missing one fails only when a method
        /// that uses it runs.
        /// </summary>
        public PrintManager(ICashRegisterService cashRegisterService, ILocalDevicesService localDevicesService, IConfigService configService,
            IDocumentService documentService, IOrderService orderService)
        {
            this.cashRegisterService = cashRegisterService;
            this.localDevicesService = localDevicesService;
            this.configService = configService;
            this.documentService = documentService;
            this.orderService = orderService;
        }

        public void InitStimulsoftReports()
        {
            ReportTemplates.InitStimulSoftReports();
        }

        // Печать чека
        public void PrintBill(IBaseOrder order, IUser currentUser, bool reprintBill, bool allowTerminalOverride)
        {
            // The result of this call is not awaited, so the register print and the bill below go
            // ahead on their own. A failure in one does not stop the other.
            cashRegisterService.PrintBillOnCashRegisterAsync(order, currentUser, reprintBill);

            // The runtime info and the print item factory are built on the calling thread. The
            // background task then only does the printing.
            var cashRegisterRuntimeInfo = GetDefaultCashRegisterRuntimeInfo();
            var printItemFactory = ChequeTemplates.GetBillChequePrintItemFactory(order, currentUser, cashRegisterRuntimeInfo);
            // TaskScheduler.Default puts the work on the thread pool whatever scheduler the caller
            // runs on. CancellationToken.None means the task can't be cancelled.
            // RethrowExceptionToUiThread passes its exceptions back to the UI.
            Task.Factory.StartNew(
                    () =>
                    {
                         PrintBill(printItemFactory, allowTerminalOverride, order);
                    },
                    CancellationToken.None,
                    TaskCreationOptions.None,
                    TaskScheduler.Default)
                .RethrowExceptionToUiThread();
        }

        /// <summary>
        /// Works like PrintBill but for a chosen subset of products. It makes no cash-register call
        /// and always sets terminal override to true.
        /// </summary>
        public void PrintAdditionalServiceCheque(IBaseOrder order, IReadOnlyCollection<ICookingOrderItem> products, IUser currentUser)
        {
            var cashRegisterRuntimeInfo = GetDefaultCashRegisterRuntimeInfo();
            var printItemFactory = ChequeTemplates.GetBillChequePrintItemFactory(order, currentUser, cashRegisterRuntimeInfo, products);
            Task.Factory.StartNew(
                    () =>
                    {
                        PrintBill(printItemFactory, true, order);
                    },
                    CancellationToken.None,
                    TaskCreationOptions.None,
                    TaskScheduler.Default)
                .RethrowExceptionToUiThread();
        }

        // Печать чека доставки
        public void PrintDeliveryBill(IDeliveryOrder order, ICustomer customer, bool printA4Silent)
        {
            if (order == null) throw new ArgumentNullException("order");

            // The delivery invoice format picks an A4 report, shown silently when printA4Silent is
            // set, or roll bills printed through the cash server.
            if (configService.DeliverySettings.DeliveryInvoiceFormat.ShouldPrintA4DeliveryInvoice())
            {
                ReportTemplates.ShowDeliveryInvoiceReport(order, customer, printA4Silent);
            }
            else
            {
                // Each delivery bill print item becomes one PrintBill task, passing false as the
                // third argument.
                ChequeTemplates.GetDeliveryBillChequePrintItem(order)
                    .Select(
                        printItem => CashServerPrintManager.PrintBill(printItem.RestaurantSection, printItem.DocumentRoot, false))
                    .ForEach(t => t.ContinueWithStandardPrintContinuation());
            }

            // The repeat counter goes up in both branches once printing has started, even if a
            // print task fails later. It does not go up if building or showing the document throws
            // first.
            order.Delivery.RepeatDeliveryBillNumber++;
        }

        // Печать стикеров доставки
        public void PrintDeliveryStickers(
            IDeliveryOrder order,
            ICustomer customer,
            IReadOnlyCollection<ICookingOrderItem> productsToPrint,
            int amount = 1)
        {
            if (order == null) throw new ArgumentNullException("order");
            if (productsToPrint == null) throw new ArgumentNullException("productsToPrint");
            // Pairs each product with each choice-binding entry among it and its included children
            // that is not cooked with the main dish, ordered by Rank. For a product P with
            // modifiers of rank 2 and 1 the result is (P, rank 1), (P, rank 2).
            var modifiers = productsToPrint.SelectMany(
                    item => item
                        .WithIncludedChildren()
                        .OfType<IChoiceBindingEntry>()
                        .Where(entry => !entry.GetCookWithMainDish())
                        .OrderBy(entry => entry.Rank),
                    (item, mod) => Tuples.Pair(item, mod))
                .ToArray();
            var stimulsoftTemplate = ReportTemplates.GetCustomTemplate(StiReportType.DELIVERY_STICKER);
            // Only products whose cooking place allows stickers go to the custom template.
            // Modifiers are checked against the modifier's own cooking place.
            var allItems = productsToPrint.Where(item => CashServerPrintManager.CanPrintSticker((item).CookingPlace)).ToArray();
            var allModifiers = modifiers.Where(pair => CashServerPrintManager.CanPrintSticker(pair.Second != null ? pair.Second.GetCookingPlace() : (pair.First).CookingPlace)).ToArray();
            // The template path needs a template and at least one printable product or modifier.
            // Otherwise the cheque fallback below runs.
            if (stimulsoftTemplate != null && (allItems.Any() || allModifiers.Any()))
            {
                var printItems =
                    ReportTemplates.GetDeliveryStickerPrintItems(order, allItems, allModifiers, stimulsoftTemplate)
                        ?.ToList();
                // A null list, or a list of only nulls, falls through to the fallback. Null
                // entries are skipped when printing.
                if (printItems != null && printItems.Any(item => item != null))
                {
                    // The whole set is printed amount times. With amount 0 or less nothing is
                    // printed, yet the method still returns here, so the fallback does not run.
                    for (var i = 0; i < amount; i++)
                    {
                        printItems.Where(item => item != null).Select(
                                printItem => CashServerPrintManager.PrintSticker(printItem.RestaurantSection, printItem.DocumentRoot, printItem.SaveToFile))
                            .ForEach(t => t.ContinueWithStandardPrintContinuation());
                    }
                    return;
                }
            }

            // The fallback gets every product and modifier, not the CanPrintSticker-filtered sets.
            // The list is built once, so each round reprints the same items.
            var cashServerPrintedStickers = ChequeTemplates.GetDeliveryStickerPrintItems(order, productsToPrint, modifiers).ToList();
            for (var i = 0; i < amount; i++)
            {
                cashServerPrintedStickers.Select(
                        printItem =>
                            CashServerPrintManager.PrintSticker(
                                printItem.RestaurantSection,
                                printItem.DocumentRoot,
                                printItem.SaveToFile))
                    .ForEach(t => t.ContinueWithStandardPrintContinuation());
            }
        }

        // Печать стикеров доставки
        public void PrintDeliveryStickersForRegularOrder(
            IOrderModel order,
            IReadOnlyCollection<ICookingOrderItem> productsToPrint,
            int stickerNumber,
            int stickerCount,
            int amount = 1)
        {
            // Same flow as PrintDeliveryStickers, but for a regular order. stickerNumber and
            // stickerCount go to both the template and the fallback, and PrintSticker gets no
            // save-to-file flag.
            if (order == null) throw new ArgumentNullException("order");
            if (productsToPrint == null) throw new ArgumentNullException("productsToPrint");
            var modifiers = productsToPrint.SelectMany(
                    item => item
                        .WithIncludedChildren()
                        .OfType<IChoiceBindingEntry>()
                        .Where(entry => !entry.GetCookWithMainDish())
                        .OrderBy(entry => entry.Rank),
                    (item, mod) => Tuples.Pair(item, mod))
                .ToArray();
            // Uses the regular-order sticker template type, not the delivery one.
            var stimulsoftTemplate = ReportTemplates.GetCustomTemplate(StiReportType.DELIVERY_STICKER_FOR_REGULAR_ORDER);
            var allItems = productsToPrint.Where(item => CashServerPrintManager.CanPrintSticker((item).CookingPlace)).ToArray();
            var allModifiers = modifiers.Where(pair => CashServerPrintManager.CanPrintSticker(pair.Second != null ? pair.Second.GetCookingPlace() : (pair.First).CookingPlace)).ToArray();
            if (stimulsoftTemplate != null && (allItems.Any() || allModifiers.Any()))
            {
                // The sticker number and count passed in are used for the template items as given.
                var printItems = ReportTemplates.GetDeliveryStickerForRegularOrderPrintItems(order, allItems, allModifiers, stimulsoftTemplate, stickerNumber, stickerCount)?.ToList();
                if (printItems != null && printItems.Any(item => item != null))
                {
                    for (var i = 0; i < amount; i++)
                    {
                        printItems.Where(item => item != null).Select(
                                printItem => CashServerPrintManager.PrintSticker(printItem.RestaurantSection, printItem.DocumentRoot))
                            .ForEach(t => t.ContinueWithStandardPrintContinuation());
                    }
                    return;
                }
            }

            // This query is lazy. Each pass of the loop below enumerates it again, rebuilding the
            // print items and calling PrintSticker again. So amount 2 prints every sticker twice.
            var cashServerPrintedStickers = ChequeTemplates
                .GetDeliveryStickerForRegularOrderPrintItems(order.Builder, productsToPrint, modifiers, stickerNumber, stickerCount)
                .Select(
                    printItem =>
                        CashServerPrintManager.PrintSticker(
                            printItem.RestaurantSection,
                            printItem.DocumentRoot));

            for (var i = 0; i < amount; i++)
            {
                foreach (var task in cashServerPrintedStickers)
                {
                    task.ContinueWithStandardPrintContinuation();
                }
            }
        }

        // Печать PO-Stickers
        public void PrintCookingCompleteStickers(
            IKitchenOrder kitchenOrder,
            IKitchenOrderCookingItem item,
            IKitchenOrderModifierItem modifier,
            Pair<decimal, decimal>? amountsForSkipAndPrint = default(Pair<decimal, decimal>?))
        {
            // Only item is null-checked. kitchenOrder is used right away in the template branch
            // and is also passed to the fallback.
            if (item == null) throw new ArgumentNullException("item");

            var stimulsoftTemplate = ReportTemplates.GetCustomTemplate(StiReportType.COOKING_COMPLETE_STICKER);

            if (stimulsoftTemplate != null)
            {
                // Caches CanPrintSticker per kitchen section so each section is checked once per
                // call.
                var cachedSectionSettings = new Dictionary<IRestaurantSection, bool>();

                // Takes non-deleted items with their separate children and keeps those whose
                // kitchen allows stickers. The list fixes the numbering order.
                var orderEntries = kitchenOrder.Items.Where(
                    i => !i.Deleted)
                    .SelectMany(i => i.WithIncludedSeparateChildren())
                    .Where(
                        kitchenOrderItem =>
                        {
                            bool canPrintSticker;
                            if (cachedSectionSettings.TryGetValue(kitchenOrderItem.Kitchen, out canPrintSticker))
                            {
                                return canPrintSticker;
                            }

                            canPrintSticker = CashServerPrintManager.CanPrintSticker(kitchenOrderItem.Kitchen);
                            cachedSectionSettings.Add(kitchenOrderItem.Kitchen, canPrintSticker);
                            return canPrintSticker;
                        })
                    .ToList();
                
                // The total number of stickers across all printable entries. For example, entries
                // with 2 and 3 copies give 5.
                var stickersCount = orderEntries.Sum(orderEntry => orderEntry.GetCopiesCount());
                // Each entry is repeated once per copy, and then every copy gets a running sticker
                // number. For entries A (2 copies) and B (3 copies): A1, A2, B1, B2, B3 have
                // sticker numbers 1 to 5 and copy numbers 1, 2, 1, 2, 3. Only copies of the target
                // modifier, or of the item if there is no modifier, are kept. With a skip/print
                // pair of (1, 1) for B, copy 1 is skipped and the take stops at copy 3, leaving B2
                // as sticker 4 of 5. Without the pair, every copy is kept.
                var printItems =
                    orderEntries.SelectMany(orderItem => Enumerable.Repeat(orderItem, orderItem.GetCopiesCount()).Select((orderEntry, indexOfCopy) =>
                            new { entry = orderEntry, indexOfCopy }))
                        .Select((orderEntryRepeatedInstance, stickerIndex) => new { entry = orderEntryRepeatedInstance.entry, stickerNumber = stickerIndex + 1, numberOfCopy = orderEntryRepeatedInstance.indexOfCopy + 1 })
                        .Where(orderEntry => orderEntry.entry.Id == (modifier?.Id ?? item.Id))
                        .SkipWhile(entry => amountsForSkipAndPrint.HasValue
                                                ? entry.numberOfCopy < amountsForSkipAndPrint.Value.First + 1
                                                : entry.numberOfCopy < 0)
                        .TakeWhile(entry => amountsForSkipAndPrint.HasValue
                                                ? entry.numberOfCopy < amountsForSkipAndPrint.Value.First + amountsForSkipAndPrint.Value.Second + 1
                                                : entry.numberOfCopy >= 0)
                        .Select(entry => ReportTemplates.GetCookingCompleteStickerPrintItems(kitchenOrder, item, modifier, stimulsoftTemplate, entry.stickerNumber, stickersCount, entry.numberOfCopy))
                        .Where(printItem => printItem != null).ToList();
                
                // If no print item was produced, control falls to the cheque fallback. It receives
                // the print count from the pair, or null when no pair was given.
                if (printItems.Any())
                {
                    printItems.Select(
                            printItem => CashServerPrintManager.PrintSticker(printItem.RestaurantSection, printItem.DocumentRoot, printItem.SaveToFile))
                        .ForEach(t => t.ContinueWithStandardPrintContinuation());
                    return;
                }
            }

            ChequeTemplates.GetCookingCompleteStickerPrintItems(kitchenOrder, item, modifier, amountsForSkipAndPrint?.Second)
            .Select(
                printItem => CashServerPrintManager.PrintSticker(printItem.RestaurantSection, printItem.DocumentRoot, printItem.SaveToFile))
            .ForEach(t => t.ContinueWithStandardPrintContinuation());
        }

        // Печать бегунка
        public void PrintCourierRouteList(CourierRouteList routeList, IRestaurantSection section)
        {
            if (routeList == null) throw new ArgumentNullException("routeList");
            if (section == null) throw new ArgumentNullException("section");

            // Uses the same A4-versus-roll switch as delivery bills. section is required even
            // though only the roll branch uses it.
            if (configService.DeliverySettings.DeliveryInvoiceFormat.ShouldPrintA4DeliveryInvoice())
            {
                ReportTemplates.ShowCourierRouteListReport(routeList);
            }
            else
            {
                var printItem = ChequeTemplates.GetCourierRouteListItem(routeList, section);
                CashServerPrintManager.PrintBill(printItem.RestaurantSection, printItem.DocumentRoot, false)
                    .ContinueWithStandardPrintContinuation();
            }
        }

        // Печать списка закрытых заказов
        public void PrintClosedOrdersReport(IEnumerable<IClosedOrderInfoModel> orders)
        {
            // The closed-order list is turned into markup and printed as a report.
            if (orders == null) throw new ArgumentNullException(nameof(orders));
            PrintMarkupAsReport(GetClosedOrdersReportMarkup(orders));
        }

        private XElement GetClosedOrdersReportMarkup(IEnumerable<IClosedOrderInfoModel> orders)
        {
            // A header line with the company and legal names, a blank line, a title stamped with
            // the current local time, another blank line, then the order table.
            return new Doc(
                new Left(FrontCorporatedProperties.Instance.CompanyName + " - " + FrontCorporatedProperties.Instance.LegalName),
                new Np(),
                new Left($"{CashPageLocalResources.ClosedOrders} {DateTime.Now:dd.MM.yyyy HH:mm}"),
                new Np(),
                GetListPartMarkup(orders)
                );
        }

        private object GetListPartMarkup(IEnumerable<IClosedOrderInfoModel> orders)
        {
            // A two-column table. Each order adds eight cells, so four pairs: number and close
            // time; a cheque-not-available note (empty when the order has fiscal payments) and the
            // table text; the sum with its currency name and the waiter; an empty cell and a line
            // break between orders.
            return new[]{new Table(
                    new Columns(
                        new Column(AlignAttr.Left),
                        new Column(AlignAttr.Right)),
                    new Cells(
                        orders.SelectMany(order => new []
                        {
                            new Cell(string.Format(ChequeLocalResources.BillHeaderOrderNumberPattern, order.Number)),
                            new Cell(order.CloseTime.ToString("dd.MM.yyyy HH:mm")),
                            new Cell(order.HasFiscalPayments ? string.Empty : CommonUILocalResources.ChequeNotAvailable),
                            new Cell(GetTableString(order)),
                            new Cell(ChequeLocalResources.ResultSum + " " + order.Sum + CurrencyHelper.GuiCurrencyName),
                            new Cell(order.WaiterName),
                            new Cell(),
                            new Cell(new Np())
                        }))
            )};
        }

        private string GetTableString(IClosedOrderInfoModel closedOrder)
        {
            // Section names are shown only under the table-order routine and only for orders that
            // are not fast-food. All other orders show just the table number.
            return configService.Routine == CashServerRoutine.TableOrder && !closedOrder.IsFastFoodOrder
                ? string.Format(
                    ChequeLocalResources.TableAndSectionNumberFormat, closedOrder.TableNumber, closedOrder.SectionName)
                : string.Format(
                    ChequeLocalResources.TableNumberFormat, closedOrder.TableNumber);
        }

        #region GetEmployeeAttendanceReportMarkup

        public XElement GetEmployeeAttendanceReportMarkup(IOperationalDayWizardModel employeesAttendances)
        {
            // The report is tied to the default cash register and covers the wizard's time
            // interval.
            var report = new EmployeeAttendanceReport(employeesAttendances)
                             {
                                 CashRegister = localDevicesService.DefaultCashRegister
                             };
            // Open attendances are left out. Attendances that started before the period or ended
            // after it are kept, so ones that overlap the edges are counted.
            report.Settings = new EmployeeAttendanceReportSettings
                                  {
                                      DateBegin = employeesAttendances.TimeInterval.Begin,
                                      DateEnd = employeesAttendances.TimeInterval.End,
                                      IncludeOpenAttendances = false,
                                      IncludeAttendancesOpenedBeforePeriodBegin = true,
                                      IncludeAttendancesClosedAfterPeriodEnd = true
                                  };
            // Calculate runs before GetMarkup, so the markup reflects the settings just set.
            report.Calculate();
            return report.GetMarkup();
        }

        #endregion GetEmployeeAttendanceReportMarkup
        
        public void PrintPriceTicket(
            IProduct product,
            decimal amount)
        {
            if (product == null) throw new ArgumentNullException("product");

            // True when the amount has a fraction. 1.5 gives true, 2 gives false.
            var isCustomAmount = amount != Math.Round(amount);

            // Products not valid for barcodes get no barcode. Fractional amounts, or products sold
            // by balance, get a weight barcode carrying the amount. Everything else gets a piece
            // barcode with the amount cut to an integer, so 3.0 gives 3.
            var barcode = product.IsValidForBarcode
                ? isCustomAmount || product.UseBalanceForSell
                    ? product.Num.CreateWeightProductBarcode(amount)
                    : product.Num.CreatePieceProductBarcode((int) amount)
                : null;
            // A barcode made here is flagged as generated. With no barcode, the whole tuple is
            // null.
            var barcodeInfo = barcode == null ? (ValueTuple<BarcodeEan13, bool>?) null : (barcode, true);
            
            PrintPriceTicket(product, amount, barcodeInfo);
        }
        
        public void PrintPriceTicket(
            IProduct product,
            BarcodeContainer container)
        {
            if (product == null) throw new ArgumentNullException("product");
            if (container == null) throw new ArgumentNullException("container");
            // The container barcode is used only if it passes the EAN-13 check, and is flagged as
            // not generated. The printed amount comes from the container.
            var barcodeEan = BarcodeEan13.IsValid(container.Barcode) ? new BarcodeEan13(container.Barcode) : null;
            var barcodeInfo = barcodeEan == null ? (ValueTuple<BarcodeEan13, bool>?) null : (barcodeEan, false);
            PrintPriceTicket(product, container.Container.Amount, barcodeInfo);
        }

        public void PrintPriceTicket(
            IProduct product,
            decimal amount,
            (BarcodeEan13 BarcodeEan13, bool isGeneratedBarcode)? barcodeInfo)
        {
            if (product == null) throw new ArgumentNullException("product");
            // A generated barcode must be present. A null barcode flagged as not generated is
            // allowed and goes through.
            if (barcodeInfo.HasValue && barcodeInfo.Value.BarcodeEan13 == null && barcodeInfo.Value.isGeneratedBarcode)
            {
                throw new ArgumentOutOfRangeException("barcodeInfo", "Barcode is null, so it could not be generated automatically.");
            }

            // The ticket section is the local terminal's document point, or the fast-food section
            // when there is none. That section decides if sticker printing is allowed.
            var pointOfDocumentCreation = documentService.GetPointOfDocumentCreationForLocalTerminal() ??
                                          orderService.TryGetFastFoodSection();
            var stimulsoftTemplate = ReportTemplates.GetCustomTemplate(StiReportType.PRICE_TICKET);
            // The template path needs both a price-ticket template and a section that allows
            // stickers. A null print item also falls back to barcode markup.
            if (stimulsoftTemplate != null && CashServerPrintManager.CanPrintSticker(pointOfDocumentCreation))
            {
                var printItem = ReportTemplates.GetPriceTicketItem(product, amount, barcodeInfo, stimulsoftTemplate);
                if (printItem != null)
                {
                    CashServerPrintManager
                        .PrintSticker(printItem.RestaurantSection, printItem.DocumentRoot, printItem.SaveToFile)
                        .ContinueWithStandardPrintContinuation();
                    return;
                }
            }
            
            // The fallback prints cheque markup through the cash server's barcode document print.
            CashServerPrintManager.PrintDocumentItemBarcode(ChequeTemplates.GetPriceTicketMarkup(product, amount, barcodeInfo)).ContinueWithStandardPrintContinuation();
        }
        public void PrintStopListCheque(IStopListEditModel stopListEditModel)
        {
            // The stop list is turned into report markup and printed through the same report path
            // as closed orders.
            PrintMarkupAsReport(new StopListReport(stopListEditModel).GetMarkup());
        }

        public void PrintVatInvoiceReport(
            VatInvoiceParameters vatInvoiceParameters,
            IReadOnlyCollection<AbstractVatInvoiceItem> vatInvoiceItems,
            IReadOnlyDictionary<IPaymentType, decimal> vatPayments,
            IBaseOrder order,
            ICafeSession cafeSession,
            bool isPrintRollInvoice)
        {
            // Organization-and-guest requisites on a register with OFD support lead to an invoice
            // bill, optionally preceded by a Torg-12. The same requisites without OFD show the
            // full VAT invoice. Any other requisites type shows the shortened invoice and can add
            // a roll invoice.
            if (configService.CafeSetup.Instance.InputRequisitesType == InputRequisitesType.FILL_ON_ORGANIZATION_AND_GUEST_DETAILS)
            {
                if (cafeSession.CashRegister.IsOfdSupported)
                {
                    var corporatedProperties = FrontCorporatedProperties.Instance;
                    // The yes/no question is asked only for delivery orders, because the type
                    // check comes first.
                    if (order is IDeliveryOrder deliveryOrder
                        && ServiceFactory.Instance.UserInteraction.SendYesNoRequest(
                            BrdLocalResources.PrintMerchandiseInvoiceTorg12Caption,
                            BrdLocalResources.PrintMerchandiseInvoiceTorg12Question))
                        ReportTemplates.ShowTorg12Report(deliveryOrder, vatInvoiceParameters, corporatedProperties, true);
                    
                    // The invoice bill is shown whatever the Torg-12 answer was.
                    ReportTemplates.ShowInvoiceBillReport(order, vatInvoiceParameters, corporatedProperties);
                }
                else
                {
                    ReportTemplates.ShowVatInvoiceReport(vatInvoiceParameters, order);
                }
            }
            else
            {
                ReportTemplates.ShowVatInvoiceShortenedReport(vatInvoiceParameters, order);

                // The roll invoice is printed on the session's cash register as a receipt cheque,
                // with false passed as the third argument.
                if (isPrintRollInvoice)
                { 
                    ChequeTemplates.GetVatInvoicePrintItem(vatInvoiceParameters, vatInvoiceItems, vatPayments, order, cafeSession)
                        .Select(
                            printItem =>
                                CashServerPrintManager.PrintReceiptCheque(
                                    cafeSession.CashRegister,
                                    printItem.DocumentRoot,
                                    false))
                        .ForEach(t => t.ContinueWithStandardPrintContinuation());
                }
            }
        }
    }
}

// Stand-in for the product's built-in cheque layouts (Brarovo.CashServer.Cheques): each document is a plain <doc> of text
// lines built from what it prints (order, items, sections, sums), sent to the section the printing agent is given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Brarovo.CashServer.Agent.Print;
using Brarovo.CashServer.Services.Data;
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Barcodes;

namespace Brarovo.CashServer.Cheques
{
    public static class ChequeTemplates
    {
        /// <summary>
        /// The bill of an order (or of the given items only); the flag says whether the terminal's own printer may stand in
        /// for the section's, and with no section to print to the bill goes to the terminal's printer either way.
        /// </summary>
        public static Func<bool, IEnumerable<PrintItem>> GetBillChequePrintItemFactory(IBaseOrder order, IUser currentUser,
            ICashRegister cashRegisterRuntimeInfo, IReadOnlyCollection<ICookingOrderItem> products = null)
            => allowTerminalOverride => new[]
            {
                Item(null, Doc($"Bill, order {order.Number}", $"Cashier: {currentUser?.Name}", $"Cash register: {cashRegisterRuntimeInfo?.Name}",
                    Lines(products)))
            };

        public static IEnumerable<PrintItem> GetDeliveryBillChequePrintItem(IDeliveryOrder order)
        {
            yield return Item(null, Doc($"Delivery bill, order {order.Number}", $"Status: {order.Delivery?.Status}",
                $"Repeat: {order.Delivery?.RepeatDeliveryBillNumber}"));
        }

        public static IEnumerable<PrintItem> GetDeliveryStickerPrintItems(IDeliveryOrder order, IReadOnlyCollection<ICookingOrderItem> items,
            IReadOnlyCollection<Pair<ICookingOrderItem, IChoiceBindingEntry>> modifiers)
            => Stickers($"Delivery, order {order.Number}", items, modifiers);

        public static IEnumerable<PrintItem> GetDeliveryStickerForRegularOrderPrintItems(IBaseOrderBuilder order, IReadOnlyCollection<ICookingOrderItem> items,
            IReadOnlyCollection<Pair<ICookingOrderItem, IChoiceBindingEntry>> modifiers, int stickerNumber, int stickerCount)
            => Stickers($"Order {order.Id}, sticker {stickerNumber} of {stickerCount}", items, modifiers);

        /// <summary>One sticker per copy: the given count, else the item's own copies count.</summary>
        public static IEnumerable<PrintItem> GetCookingCompleteStickerPrintItems(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem item,
            IKitchenOrderModifierItem modifier, decimal? copies)
        {
            IKitchenOrderItem printed = (IKitchenOrderItem)modifier ?? item;
            var count = copies.HasValue ? (int)copies.Value : printed.GetCopiesCount();
            return Enumerable.Range(1, count).Select(copy =>
                Item(printed.Kitchen, Doc($"Cooked, kitchen order {kitchenOrder?.Id}", $"Item {printed.Id}", $"Copy {copy} of {count}")));
        }

        public static PrintItem GetCourierRouteListItem(CourierRouteList routeList, IRestaurantSection section)
            => Item(section, Doc($"Route list, courier {routeList.Courier?.Name}", routeList.Orders.Select(o => $"Order {o.Number}")));

        public static XElement GetPriceTicketMarkup(IProduct product, decimal amount, (BarcodeEan13 BarcodeEan13, bool isGeneratedBarcode)? barcodeInfo)
            => Doc(product.Name, $"Amount: {amount}", $"Barcode: {barcodeInfo?.BarcodeEan13?.Barcode}");

        public static IEnumerable<PrintItem> GetVatInvoicePrintItem(VatInvoiceParameters vatInvoiceParameters, IReadOnlyCollection<AbstractVatInvoiceItem> vatInvoiceItems,
            IReadOnlyDictionary<IPaymentType, decimal> vatPayments, IBaseOrder order, ICafeSession cafeSession)
        {
            yield return Item(null, Doc($"VAT invoice, order {order.Number}, cafe session {cafeSession.Number}",
                vatInvoiceItems.Select(i => $"{i.Name}: {i.Sum}"), vatPayments.Select(p => $"{p.Key.Name}: {p.Value}"),
                $"Total: {vatInvoiceItems.Sum(i => i.Sum)}"));
        }

        private static IEnumerable<PrintItem> Stickers(string header, IReadOnlyCollection<ICookingOrderItem> items,
            IReadOnlyCollection<Pair<ICookingOrderItem, IChoiceBindingEntry>> modifiers)
            => items.Select(i => Item(i.CookingPlace, Doc(header, Line(i))))
                .Concat(modifiers.Select(m => Item(m.Second.GetCookingPlace() ?? m.First.CookingPlace, Doc(header, Line(m.First), $"+ modifier {m.Second.Id}"))));

        private static IEnumerable<string> Lines(IEnumerable<ICookingOrderItem> items) => items?.Select(Line) ?? Enumerable.Empty<string>();

        private static string Line(ICookingOrderItem item) => item is IProductOrderItem productItem ? productItem.Product.Name : $"Item {item.Id}";

        private static PrintItem Item(IRestaurantSection section, XElement document) => new PrintItem { RestaurantSection = section, DocumentRoot = document };

        private static XElement Doc(params object[] lines) =>
            new XElement("doc", lines.SelectMany(l => l is IEnumerable<string> many ? many : new[] { (string)l }).Select(l => new XElement("line", l)));
    }
}

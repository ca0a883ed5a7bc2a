// Stand-in for the Front's non-fiscal printouts: the documents it prints on the fiscal register, in the print markup
// (doc, f0 for a title in large type, left for a line; a bell attribute makes the kitchen printer ring).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Brarovo.Front.Api.Data.Orders;
using static System.FormattableString;

namespace Brarovo.Front.StandIn
{
    internal static class Printouts
    {
        public static XElement ServiceCheque(Order order, IEnumerable<OrderProductItem> items)
            => new XElement("doc", new XAttribute("bell", "true"), new XElement("f0", "СЕРВИСНЫЙ ЧЕК"), Header(order),
                items.Select(i => Line($"{i.Product.Name} x {i.Amount:0.###}")));

        public static XElement GuestBill(Order order)
            => new XElement("doc", new XElement("f0", "ГОСТЕВОЙ СЧЕТ"), Header(order), ItemLines(order), Line($"Итого: {order.ResultSum:0.00}"));

        public static XElement PaymentReceipt(Order order)
            => new XElement("doc", new XElement("f0", "Квитанция об оплате заказа"), Header(order),
                order.Payments.Select(p => Line($"{p.Type.Name}: {p.Sum:0.00}")), Line($"Оплачено: {order.Payments.Sum(p => p.Sum):0.00}"));

        public static XElement CashMemo(Order order)
            => new XElement("doc", new XElement("f0", "ТОВАРНЫЙ ЧЕК"), Header(order), ItemLines(order), Line($"Итого: {order.ResultSum:0.00}"));

        private static XElement Header(Order order)
            => order.Table == null ? Line($"Заказ №{order.Number}") : Line($"Заказ №{order.Number}, стол {order.Table.Number} ({order.Table.Section.Name})");

        private static IEnumerable<XElement> ItemLines(Order order)
            => order.Items.Where(i => !i.Deleted).Select(i => Line($"{i.Product.Name} {i.Amount:0.###} x {i.Price:0.00} = {i.Sum:0.00}"));

        private static XElement Line(FormattableString text) => new XElement("left", Invariant(text));
    }
}

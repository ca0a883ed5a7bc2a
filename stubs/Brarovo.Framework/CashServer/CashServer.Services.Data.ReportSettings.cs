// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.ReportSettings,
// report settings and the designed (report-designer) templates. No designer templates are installed here, so
// GetCustomTemplate finds none and the front-end prints its built-in cheques; the report viewers show nothing.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Brarovo.CashServer.Data;
using Brarovo.CashServer.Services.Data.Kitchen;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.CashServer.Services.Data.Settings;
using Brarovo.CashServer.Agent.Print;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.Barcodes;

namespace Brarovo.CashServer.Services.Data.ReportSettings
{
    /// <summary>
    /// Holds report settings and designer templates. CustomTemplates starts empty, and no code here
    /// adds to it. The delivery sticker builders return an empty PrintItem array whatever they are
    /// given. The cooking-complete sticker and price-ticket builders return null.
    /// InitStimulSoftReports has an empty body, so callers get no print items from any builder.
    /// </summary>
    public class EmployeeAttendanceReportSettings : ISettings
    {
        public DateTime DateBegin { get; set; }

        public DateTime DateEnd { get; set; }

        public bool IncludeOpenAttendances { get; set; }

        public bool IncludeAttendancesOpenedBeforePeriodBegin { get; set; }

        public bool IncludeAttendancesClosedAfterPeriodEnd { get; set; }
    }

    public enum StiReportType
    {
        COOKING_COMPLETE_STICKER,
        DELIVERY_STICKER,
        DELIVERY_STICKER_FOR_REGULAR_ORDER,
        PRICE_TICKET,
    }

    /// <summary>A template made in the report designer.</summary>
    public class CustomReportTemplate
    {
        public XDocument Template { get; set; }
    }

    public static class ReportTemplates
    {
        private static readonly Dictionary<StiReportType, CustomReportTemplate> CustomTemplates = new Dictionary<StiReportType, CustomReportTemplate>();

        public static void InitStimulSoftReports() { }

        public static CustomReportTemplate GetCustomTemplate(StiReportType reportType) =>
            CustomTemplates.TryGetValue(reportType, out var template) ? template : null;

        public static IEnumerable<PrintItem> GetDeliveryStickerPrintItems(IDeliveryOrder order, IReadOnlyCollection<ICookingOrderItem> items,
            IReadOnlyCollection<Pair<ICookingOrderItem, IChoiceBindingEntry>> modifiers, CustomReportTemplate template) => new PrintItem[0];

        /// <summary>The order comes as the screen holds it (its model), so any order representation is taken.</summary>
        public static IEnumerable<PrintItem> GetDeliveryStickerForRegularOrderPrintItems<TOrder>(TOrder order, IReadOnlyCollection<ICookingOrderItem> items,
            IReadOnlyCollection<Pair<ICookingOrderItem, IChoiceBindingEntry>> modifiers, CustomReportTemplate template, int stickerNumber, int stickerCount) => new PrintItem[0];

        public static PrintItem GetCookingCompleteStickerPrintItems(IKitchenOrder kitchenOrder, IKitchenOrderCookingItem item, IKitchenOrderModifierItem modifier,
            CustomReportTemplate template, int stickerNumber, int stickersCount, int numberOfCopy) => null;

        public static PrintItem GetPriceTicketItem(IProduct product, decimal amount, (BarcodeEan13 BarcodeEan13, bool isGeneratedBarcode)? barcodeInfo,
            CustomReportTemplate template) => null;

        public static void ShowDeliveryInvoiceReport(IDeliveryOrder order, ICustomer customer, bool printSilent) { }

        public static void ShowCourierRouteListReport(CourierRouteList routeList) { }

        public static void ShowTorg12Report(IDeliveryOrder order, VatInvoiceParameters parameters, FrontCorporatedProperties corporatedProperties, bool printSilent) { }

        public static void ShowInvoiceBillReport(IBaseOrder order, VatInvoiceParameters parameters, FrontCorporatedProperties corporatedProperties) { }

        public static void ShowVatInvoiceReport(VatInvoiceParameters parameters, IBaseOrder order) { }

        public static void ShowVatInvoiceShortenedReport(VatInvoiceParameters parameters, IBaseOrder order) { }
    }
}

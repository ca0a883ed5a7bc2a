// Stand-in for the product's printing agent (Brarovo.CashServer.Agent.Print): instead of sending documents to the
// printers of the restaurant sections and cash registers, it writes each document as an XML file under
// <home>/Printed/<printer>/, which is where a test or a user finds what was printed.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using Brarovo.CashServer.Services.Data;
using Brarovo.Framework.Common;

namespace Brarovo.CashServer.Agent.Print
{
    /// <summary>A document to print on the printer of a restaurant section.</summary>
    public class PrintItem
    {
        public IRestaurantSection RestaurantSection { get; set; }

        public XElement DocumentRoot { get; set; }

        public bool SaveToFile { get; set; }
    }

    public static class PrintManager
    {
        public static string PrintedPath => Path.Combine(HomePathHelper.HomePath, "Printed");

        public static void ReparsePrinterSettings() { }

        public static bool CanPrintSticker(IRestaurantSection section) => section != null && !section.Deleted;

        public static Task PrintBill(IRestaurantSection section, XElement document, bool reprint) =>
            Write(section?.Name ?? "Bill", reprint ? "bill-reprint" : "bill", document);

        public static Task PrintSticker(IRestaurantSection section, XElement document, bool saveToFile = false) =>
            Write(section?.Name ?? "Stickers", "sticker", document);

        public static Task PrintReceiptCheque(ICashRegister cashRegister, XElement document, bool reprint) =>
            Write(cashRegister?.Name ?? "CashRegister", "receipt", document);

        public static Task PrintDocumentItemBarcode(XElement document) => Write("Barcodes", "barcode", document);

        private static Task Write(string printer, string kind, XElement document) => Task.Run(() =>
        {
            var folder = Path.Combine(PrintedPath, string.Join("_", printer.Split(Path.GetInvalidFileNameChars())));
            Directory.CreateDirectory(folder);
            new XDocument(document).Save(Path.Combine(folder, $"{DateTime.Now:yyyyMMdd-HHmmss-fff}-{kind}-{Guid.NewGuid():N}.xml"));
        });
    }

    public static class PrintTaskExtensions
    {
        /// <summary>Logs a failed print; printing goes on in the background.</summary>
        public static Task ContinueWithStandardPrintContinuation(this Task task) =>
            task.ContinueWith(t => LogFactory.Instance.GetLogger(typeof(PrintManager)).Error("Printing failed", t.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
    }
}

// Stand-in for the Front plugin API: the tasks the Front gives a fiscal register (cheques, FFD 1.1 corrections, text documents).
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Brarovo.Front.Api.Data.Device.Tasks
{
    public enum CorrectionReason
    {
        /// <summary>The correction is made on the cashier's own initiative.</summary>
        Self,
        SelfInitiated = Self,
    }

    public enum FfdDocumentType
    {
        Sale,
        Refund,
        Correction_Sale = Sale,
        Correction_SaleReturn = Refund
    }

    [Serializable]
    public sealed class ChequeSale
    {
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal Price { get; set; }
        public decimal Sum { get; set; }
        public bool IsTaxable { get; set; }
        public string TaxId { get; set; }
        /// <summary>VAT rate in percent; null when the sale bears no VAT.</summary>
        public decimal? Vat { get; set; }
    }

    [Serializable]
    public sealed class ChequePayment
    {
        public string Name { get; set; }
        public decimal Sum { get; set; }
    }

    [Serializable]
    public sealed class ChequeTask
    {
        public Guid OrderId { get; set; }
        public int OrderNumber { get; set; }
        public bool IsRefund { get; set; }
        public decimal ResultSum { get; set; }
        public decimal PrepaymentSum { get; set; }
        public List<Guid> PrepaymentIds { get; } = new List<Guid>();
        public List<ChequeSale> Sales { get; } = new List<ChequeSale>();
        public List<ChequePayment> CardPayments { get; } = new List<ChequePayment>();
        public List<ChequePayment> CashPayments { get; } = new List<ChequePayment>();
        public string OfdEmail { get; set; }
        public string OfdPhoneNumber { get; set; }
    }

    [Serializable]
    public sealed class Ffd11CorrectionTask
    {
        public Guid OrderId { get; set; }
        public int OrderNumber { get; set; }
        public CorrectionReason CorrectionReason { get; set; }
        public FfdDocumentType DocumentType { get; set; }
        public decimal ResultSum { get; set; }
        public decimal PrepaymentSum { get; set; }
        public List<ChequeSale> Sales { get; } = new List<ChequeSale>();
    }

    /// <summary>A document in the printer markup.</summary>
    [Serializable]
    public sealed class Document
    {
        // XElement is not serializable, so the markup crosses processes as text.
        private readonly string markup;

        public Document(XElement markup)
        {
            this.markup = markup.ToString(SaveOptions.DisableFormatting);
        }

        public XElement Markup => XElement.Parse(markup);
    }

    [Serializable]
    public sealed class PrintTextTask
    {
        public PrintTextTask(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
    }
}

// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data
{
    public enum AuthType
    {
        Barcode,
        ExternalKey,
        KeyLock,
        WorkplaceAccount,
    }

    public class CashRegisterOperationException : Exception
    {
        public CashRegisterOperationException() { }

        public CashRegisterOperationException(string message) : base(message) { }
    }

    public class CashRegisterResult
    {
    }

    public class ChequeAdditionalInfo
    {
    }

    public enum CommodityMarkState
    {
        IntermediateMark,
        Marked,
        NotSet,
    }

    public class Container
    {
    }

    public class CourierSettlementType
    {
    }

    public class DeliveryAdditionalPaymentData
    {
    }

    public class DocumentType
    {
    }

    public class EInvoiceCountryType
    {
    }

    public class EInvoicePopupResult
    {
    }

    public class ExternalCompanyInfo
    {
    }

    public interface IAuthData
    {
    }

    public interface IBaseOrderEntity
    {
    }

    public interface ICafeSession
    {
    }

    public interface ICashDrawerHolder
    {
    }

    public interface ICashRegister
    {
    }

    public interface ICashRegisterService
    {
    }

    public interface ICity
    {
    }

    public interface ICommodityMarkInfo
    {
    }

    public interface ICustomerEntity
    {
    }

    public interface IDeliveryOrder
    {
    }

    public interface IDeliveryOrderEntity
    {
    }

    public interface IMarketingSource
    {
    }

    public interface IOrderType
    {
    }

    public interface IPaymentType
    {
    }

    public interface IProduct
    {
    }

    public interface IReport
    {
    }

    public interface ITaxCategory
    {
    }

    public interface IUser
    {
    }

    public class MagnetTrackData
    {
    }

    public class MainCashConnectionStatusChangedEventArgs : EventArgs
    {
    }

    public class OfdVersion
    {
    }

    public class OrganizationDetailsInfo
    {
    }

    public class PaCompanyDetails
    {
    }

    public class RestaurantPrintOption
    {
    }

    public class TaxationSystem
    {
    }

    public class UploadScheme
    {
    }
}

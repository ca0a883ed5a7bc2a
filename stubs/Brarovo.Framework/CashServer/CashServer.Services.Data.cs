// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data,
// the entities and values the front-end reads, with only the members it calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.CashServer.Services.Data.Deliveries;
using Brarovo.CashServer.Services.Data.Orders;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.Payment;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.SplashScreen;

namespace Brarovo.CashServer.Services.Data
{
    /// <summary>
    /// Entity and value contracts of the cash server as the front-end reads them, each entity
    /// carrying its Guid through IEntity.Id. IBaseOrderEntity and IReserveEntity also extend
    /// ILockable, so orders and reserves go through the lock service. MagnetTrackData.ToString
    /// prefers Track2, then Track1, then Track3. NameSurname joins the non-blank parts with a
    /// space, so ("A", " ") gives "A". PersonalSessionsChange answers false for a null user.
    /// OrderStatus.CLOSED is the same value as Closed. In this stub EInvoicePopupResult drops
    /// organizationDetails, and OrganizationDetailsInfo drops accountingReasonCode, postCode and
    /// country.
    /// </summary>
    public enum AuthType
    {
        Card,
        KeyLock,
        Barcode,
        ExternalKey,
        WorkplaceAccount,
    }

    public enum ChequeReceiveType
    {
        Print,
        Email,
        Sms,
    }

    public enum CommodityMarkState
    {
        NotSet,
        Marked,
        IntermediateMark,
    }

    public enum CourierSettlementType
    {
        Cash,
        Card,
        Mixed,
    }

    public enum DocumentType
    {
        NotDefined,
        WriteOff,
        IncomingInvoice,
        OutgoingInvoice,
    }

    public enum EInvoiceCountryType
    {
        None,
        Italy,
    }

    /// <summary>A version of the fiscal data format a cash register can use.</summary>
    public sealed class OfdVersion
    {
        public OfdVersion(string version, string caption)
        {
            Version = version;
            Caption = caption;
        }

        public string Version { get; }

        public string Caption { get; }

        public override string ToString() => Caption;
    }

    public enum RestaurantPrintOption
    {
        PrintAll,
        PrintBillOnly,
        PrintNothing,
    }

    public enum UploadScheme
    {
        Immediately,
        OnCloseSession,
    }

    public enum OrderStatus
    {
        New,
        Bill,
        Paid,
        Closed,
        Deleted,
        CLOSED = Closed,
    }

    public class CashRegisterOperationException : Exception
    {
        public CashRegisterOperationException(string message) : base(message) { }
    }

    public class CashRegisterResult : DriverResult
    {
    }

    public class ChequeAdditionalInfo
    {
        public ChequeAdditionalInfo(bool needReceipt, string phone, string email, string retailAddress)
        {
            NeedReceipt = needReceipt;
            Phone = phone;
            Email = email;
            RetailAddress = retailAddress;
        }

        public bool NeedReceipt { get; }

        public string Phone { get; }

        public string Email { get; }

        public string RetailAddress { get; }
    }

    public class Container
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public decimal Amount { get; set; }
    }

    /// <summary>A barcode printed on a container of a product, with the container it names.</summary>
    public class BarcodeContainer
    {
        public string Barcode { get; set; }

        public Container Container { get; set; }
    }

    public interface ICustomer : IEntity
    {
        string Name { get; }
    }

    public class CourierRouteList
    {
        public IUser Courier { get; set; }

        public IReadOnlyList<IDeliveryOrder> Orders { get; set; }
    }

    public class DeliveryAdditionalPaymentData
    {
    }

    public class EInvoicePopupResult
    {
        /// <summary>No e-invoice details (the user skipped them).</summary>
        public EInvoicePopupResult()
        {
        }

        public EInvoicePopupResult(OrganizationDetailsInfo organizationDetails, PaCompanyDetails paCompanyDetails, bool printReceiptCheque, bool isSplitVat)
        {
            PaCompanyDetails = paCompanyDetails;
            PrintReceiptCheque = printReceiptCheque;
            IsSplitVat = isSplitVat;
        }

        public PaCompanyDetails PaCompanyDetails { get; }

        public bool PrintReceiptCheque { get; }

        public bool IsSplitVat { get; }
    }

    public class ExternalCompanyInfo
    {
        public string Name { get; set; }
    }

    public class MagnetTrackData
    {
        public string Track1 { get; set; }

        public string Track2 { get; set; }

        public string Track3 { get; set; }

        public override string ToString() => Track2 ?? Track1 ?? Track3;
    }

    public class MainCashConnectionStatusChangedEventArgs : EventArgs
    {
        public MainCashConnectionStatusChangedEventArgs(bool isConnected)
        {
            IsConnected = isConnected;
        }

        public bool IsConnected { get; }
    }

    /// <summary>The details of a company as a VAT invoice needs them.</summary>
    public class OrganizationDetailsInfo
    {
        public OrganizationDetailsInfo(Guid id, string name, string address, string code, string accountingReasonCode, string postCode,
            string country, string region, string city, string street, string house)
        {
            Id = id;
            Name = name;
            Address = address;
            Code = code;
            Region = region;
            City = city;
            Street = street;
            House = house;
        }

        public Guid Id { get; }
        public string Name { get; }
        public string Address { get; }
        public string Code { get; }
        public string Region { get; }
        public string City { get; }
        public string Street { get; }
        public string House { get; }
    }

    public class PaCompanyDetails
    {
        public string DocumentNumber { get; set; }

        public string CupCode { get; set; }

        public string CigCode { get; set; }

        public PaCompanyDocumentType DocumentType { get; set; }
    }

    public enum PaCompanyDocumentType
    {
        None,
        Contract,
        Order,
    }

    public interface IEntity
    {
        Guid Id { get; }
    }

    public interface IAuthData
    {
        IAuthCard Card { get; }
        string InfoText { get; }
        IUser User { get; }
    }

    public interface IAuthCard
    {
        string Slip { get; }
    }

    public interface IUser : IEntity
    {
        string Name { get; }
        string Code { get; }
        bool Deleted { get; }
        bool IsEmployee { get; }
        bool Allowed(Permission permission);
        bool Allowed(PermissionsCheckMode checkMode, IEnumerable<Permission> permissions);
        bool AllowedAny(params Permission[] permissions);
        bool AllowedAny(IEnumerable<Permission> permissions);
        IEnumerable<IRole> GetActiveRoles();
    }

    public interface IRole : IEntity
    {
        string Name { get; }
    }

    public interface IUserSession
    {
        AuthType AuthType { get; }
        IUser User { get; }
    }

    public interface ISynchronizedFrontEntity : IEntity
    {
        int SyncRevision { get; }
    }

    public interface IBaseOrderEntity : IBaseOrder, ISynchronizedFrontEntity, LockInfo.ILockable
    {
        OrderStatus Status { get; }
        Guid CashRegisterIdPrepayFailed { get; }
        Guid CashRegisterIdPaymentFailed { get; }
        string TabName { get; }
        bool NeedToContinuePaymentAfterFailOnCashRegister();
        IReadOnlyList<ICookingOrderItem> Items { get; }
    }

    public interface IDeliveryOrder : IBaseOrder
    {
        IDelivery Delivery { get; }
    }

    public interface IDeliveryOrderEntity : IBaseOrderEntity, IDeliveryOrder
    {
    }

    public interface IDelivery
    {
        DeliveryStatus Status { get; }
        Guid? CustomerId { get; }
        int RepeatDeliveryBillNumber { get; set; }
        ICustomerEntity GetCustomer();
    }

    public interface IReserveEntity : ISynchronizedFrontEntity, LockInfo.ILockable
    {
        int Number { get; }
        Guid CustomerId { get; }
        Guid OrderId { get; }
        bool IsBanquet { get; }
    }

    public interface ICafeSession : IEntity
    {
        int Number { get; }
        ICashRegister CashRegister { get; }
    }

    public interface ICashDrawerHolder : IEntity
    {
        string Name { get; }
    }

    public interface ICashRegister : IEntity
    {
        string Name { get; }
        string FriendlyName { get; }
        bool CheckCashDrawer { get; }
        bool IsOfdSupported { get; }
        bool IsOfdVersion11OrHigher { get; }
        void TryInitStartBookCash();
    }

    public interface IPointOfSale : IEntity
    {
        ICashRegister CashRegister { get; }
        IEntity ReceiptPrinter { get; }
    }

    public interface ICashRegisterService
    {
        bool IsStornoSupported { get; }
        IPointOfSale GetPointOfSaleByCashRegister(ICashRegister cashRegister);
        void PrintBillOnCashRegisterAsync(IBaseOrder order, IUser user, bool reprint);
        void StartPoll();
        void StopPoll();
    }

    public interface ICustomerDisplay
    {
        void ClearText();
        void ClearTextDelayed();
        void ShowLoginViewText();
        void ShowTotalSum(decimal total);
    }

    public interface ILocalTerminal : IEntity
    {
        bool IsKdsTerminal { get; }
        IUser KdsUser { get; }
    }

    public interface ICity : IEntity
    {
        string Name { get; }
    }

    public interface IRegion : IEntity
    {
        string Name { get; }
    }

    public interface IClientPriceCategory : IEntity
    {
        string Name { get; }
    }

    public interface ICommodityMarkInfo
    {
    }

    public interface ICustomerEntity : IEntity
    {
        string Name { get; }
        string Surname { get; }
    }

    public static class CustomerNameExtensions
    {
        /// <summary>"Name Surname", or the one that is given.</summary>
        public static string NameSurname(this string name, string surname) =>
            string.Join(" ", new[] { name, surname }.Where(part => !string.IsNullOrWhiteSpace(part)));

        public static string NameSurname(this ICustomerEntity customer) => customer.Name.NameSurname(customer.Surname);
    }

    public interface IMarketingSource : IEntity
    {
        string Name { get; }
    }

    public interface IOrderType : IEntity
    {
        string Name { get; }
    }

    public interface IPaymentType : IEntity
    {
        string Name { get; }
    }

    public interface IProduct : IEntity
    {
        string Name { get; }
        string Num { get; }
        string FastCode { get; }
        string CategoryName { get; }
        /// <summary>The product's barcodes, each with the size it sells (null for any size).</summary>
        IReadOnlyList<Pair<string, IProductSize>> Barcodes { get; }
        bool IsService { get; }
        bool IsValidForBarcode { get; }
        bool UseBalanceForSell { get; }
        bool CanSetMark();
        string GetLocalizedName();
    }

    public interface IProductSize : IEntity
    {
        string Name { get; }
        int Index { get; }
    }

    public interface IEgaisProductInfo
    {
        string FullName { get; }
    }

    public interface IMeasuringUnit : IEntity
    {
        string Name { get; }
    }

    public interface IGroup : IEntity
    {
        bool IsMultiTaxationSystemsConfiguration();
    }

    public interface IReport
    {
    }

    public interface ITaxCategory : IEntity
    {
        string Name { get; }
    }

    public class RemotePaymentCheckResult
    {
        public string ErrorMessage { get; set; }

        public string GetErrorMessage() => ErrorMessage;
    }

    /// <summary>Personal sessions closed or given another role, by the users' ids.</summary>
    public class PersonalSessionsChange
    {
        public bool ChangedByOtherTerminal { get; set; }

        public ICollection<Guid> ClosedSessionUserIds { get; } = new HashSet<Guid>();

        public ICollection<Guid> ChangedRoleUserIds { get; } = new HashSet<Guid>();

        public bool ContainsSessionCloseFor(IUser user) => user != null && ClosedSessionUserIds.Contains(user.Id);

        public bool ContainsSessionChangeRoleFor(IUser user) => user != null && ChangedRoleUserIds.Contains(user.Id);
    }

    public class AlcoholAndProduct
    {
        public IEgaisProductInfo Alcohol { get; set; }

        public IProduct Product { get; set; }
    }

    public class LockResult
    {
        public bool Valid { get; set; }

        public string ErrorMessage { get; set; }
    }

    public class AutoAdditionSettings
    {
    }

    /// <summary>Tells the plug-ins of the front-end what screen is shown and what changed.</summary>
    public interface IApiNotifications
    {
        bool HasNavigatingToPaymentScreenHandlers { get; }
        void NotifyConnectionToMainTerminalChanged(bool isConnected);
        void NotifyOnCloseCafeSessionScreenChanged(ICashRegister cashRegister);
        void NotifyOnOpenCafeSessionScreenChanged(ICashRegister cashRegister);
        void NotifyOnClosedOrderScreenChanged(Orders.ICommonOrderEntity order);
        void NotifyOnOrderEditScreenChanged(Orders.ICommonOrderEntity order);
        void NotifyOnDeliveryClientEditScreenChanged(IDeliveryOrderEntity order, ICustomerEntity customer);
        void NotifyOnDeliveryOrderEditScreenChanged(IDeliveryOrderEntity order, ICustomerEntity customer);
        void NotifyOnUnmodifiableDeliveryOrderScreenChanged(IDeliveryOrderEntity order, ICustomerEntity customer);
        void NotifyOnReserveEditScreenChanged(IReserveEntity reserve, ICustomerEntity customer);
        void NotifyOnAdditionalOperationsScreenChanged();
        void NotifyOnClosedOrdersScreenChanged();
        void NotifyOnDeliveriesScreenChanged();
        void NotifyOnDocumentsScreenChanged();
        void NotifyOnLockScreenChanged();
        void NotifyOnOpenOrdersScreenChanged();
        void NotifyOnOrdersByTablesScreenChanged();
        void NotifyOnOrdersByWaiterScreenChanged();
        void NotifyOnPreliminaryOrdersScreenChanged();
        void NotifyOnReservesScreenChanged();
        void NotifyOnSectionSchemaScreenChanged();
        void NotifyOnTabsByWaiterScreenChanged();
        void NotifyOnUnknownScreenChanged();
        void NotifyOnOrderPayScreenChanged(IBaseOrderEntity order, PaymentSplitMode? paymentSplitMode);
        /// <summary>Runs the plug-ins' handlers; false when one of them refuses the payment screen.</summary>
        bool TryTriggerNavigatingToPaymentScreenExtension(NavigatingToPaymentScreenNotification notification);
    }

    public enum UserStartPage
    {
        Orders,
        OrdersLastView,
        FastFood,
        AdditionalOperations,
    }
}

namespace Brarovo.CashServer.Services.Data
{
    public interface IRestaurantSection : IEntity
    {
        string Name { get; }
        bool Deleted { get; }
        bool FiscalChequeBeforePayment { get; }
        IEntity BarcodePrinter { get; }
        IRestaurantSectionGroup Group { get; }
    }

    public interface IRestaurantSectionGroup : IEntity
    {
        bool Deleted { get; }
    }
}

// Stand-in for the Front plugin API: the operations a plugin calls on the Front (terminal settings are declared in another file).
using System;
using System.Collections.Generic;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Devices;
using Brarovo.Front.Api.Editors;
using Brarovo.Front.Api.Exceptions;

namespace Brarovo.Front.Api
{
    public partial interface IOperationService
    {
        ICredentials AuthenticateByPin(string pin);
        /// <summary>The credentials of the user last authenticated on this terminal.</summary>
        ICredentials GetDefaultCredentials();
        IUser GetUser(ICredentials credentials);
        IReadOnlyList<IUser> GetUsers(bool includeDeleted);
        void OpenPersonalSession(ICredentials credentials);
        bool IsAllCafeSessionsOpen();
        void OpenCafeSession(ICredentials credentials);
        void CloseCafeSession(ICredentials credentials);

        void RegisterCashRegisterFactory(ICashRegisterFactory cashRegisterFactory);
        IReadOnlyList<ICashRegisterInfo> GetCashRegisterInfos();
        void CashRegisterStart(ICashRegisterInfo cashRegisterInfo, ICredentials credentials);

        ITerminalsGroup GetHostTerminalsGroup();
        IReadOnlyList<IRestaurantSection> GetTerminalsGroupRestaurantSections(ITerminalsGroup terminalsGroup);
        IReadOnlyList<ITable> GetRestaurantSectionTables(IRestaurantSection section);

        IProduct GetProductById(Guid productId);
        IReadOnlyList<IProduct> GetActiveProducts();
        IReadOnlyList<IProductSize> GetProductScaleSizes(IProductScale productScale);
        IPaymentType GetPaymentTypeById(Guid paymentTypeId);
        IRemovalType GetRemovalTypeById(Guid removalTypeId);
        IDiscountType GetDiscountTypeById(Guid discountTypeId);
        IReadOnlyList<IOrderType> GetOrderTypes();
        IReadOnlyList<IDeliveryCancelCause> GetDeliveryCancelCauses();
        IReadOnlyList<IPriceCategory> GetPriceCategories();
        IReadOnlyList<IStreet> SearchStreets(string searchText);
        IReadOnlyList<IRegion> GetRegions();

        IOrder GetOrderById(Guid orderId);
        IReadOnlyList<IOrder> GetOrders(bool includeClosed, bool includeDeleted);
        IDeliveryOrder GetDeliveryOrderById(Guid orderId);
        IReadOnlyList<IDeliveryOrder> GetDeliveryOrders(bool includeClosed);
        IEditSession CreateEditSession();
        SubmitChangesResult SubmitChanges(IEditSession editSession, ICredentials credentials);

        IOrderProductItem AddOrderProductItem(Guid id, decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize productSize = null, ICredentials credentials = null);
        IOrderProductItem AddOrderProductItem(decimal amount, IProduct product, IOrder order, IOrderGuestItem guest, IProductSize productSize, ICredentials credentials);
        /// <summary>Sends the items to the kitchen printer and marks them printed.</summary>
        void PrintOrderItems(IOrder order, IReadOnlyList<IOrderCookingItem> items, ICredentials credentials);
        /// <summary>Prints the guest bill (the non-fiscal precheque).</summary>
        void PrintBillCheque(IOrder order, ICredentials credentials);
        /// <summary>Splits <paramref name="amount"/> off the item into a new item placed right after it.</summary>
        void SplitOrderCookingItem(decimal amount, IOrder order, IOrderCookingItem item, ICredentials credentials);
        void DeletePrintedOrderItems(string reason, WriteoffOptions writeoffOptions, IOrder order, IReadOnlyList<IOrderRootItem> items, ICredentials credentials);
        /// <summary>Removes the payments that are not prepayments, so that the order can be changed again.</summary>
        void CancelBill(IOrder order, ICredentials credentials);
        void DeleteOrder(IOrder order, ICredentials credentials);
        void DeleteOrderAndHideItemsFromOlap(IOrder order, ICredentials credentials);
        /// <exception cref="PaymentActionFailedException">The order is not closed.</exception>
        IOrder StornoOrder(IOrder order, ICredentials credentials);

        IPaymentItem AddPaymentItem(decimal sum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrder order, ICredentials credentials);
        IPaymentItem AddPreliminaryPaymentItem(decimal sum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrder order, ICredentials credentials);
        IPaymentItem AddExternalPaymentItem(decimal sum, bool processed, IPaymentItemAdditionalData additionalData, IRelatedOrganizationDetails relatedOrganizationDetails,
            IPaymentType paymentType, IOrder order, ICredentials credentials);
        IPaymentItem AddExternalPaymentItem(decimal sum, bool isPrepay, IPaymentItemAdditionalData additionalDataHolder, IOrganizationDetails organizationDetails,
            IPaymentType paymentType, IOrder order, ICredentials credentials);
        /// <summary>Registers the prepayment on the fiscal register and marks it processed.</summary>
        void ProcessPrepay(IOrder order, IPaymentItem paymentItem, ICredentials credentials);
        void UnprocessPayment(IOrder order, IPaymentItem paymentItem, ICredentials credentials);
        void DeleteExternalPaymentItem(IPaymentItem paymentItem, IOrder order, ICredentials credentials);
        /// <summary>
        /// Prints the fiscal cheque for the order's fiscal payments before the order is paid; the order stays open
        /// and is paid later without another cheque.
        /// </summary>
        /// <exception cref="PaymentActionFailedException">No right, no positive fiscal payment, or the register failed.</exception>
        void PrintFiscalChequeBeforePaymentOrder(IOrder order, bool pay, ICredentials credentials, ChequeAdditionalInfo chequeAdditionalInfo = null);
        void PayOrder(IOrder order, bool isProcessed, ICredentials credentials);

        void CancelNewDelivery(IDeliveryOrder deliveryOrder, IDeliveryCancelCause cancelCause, string comment, ICredentials credentials);
        IReadOnlyList<IReserve> GetReserves();
        void CancelReserve(IReserve reserve, ReserveCancelReason cancelReason, ICredentials credentials);
        IReserve CreateBanquet(DateTime estimatedStartTime, string comment, IClient client, IOrder order, ICredentials credentials);
        void StartBanquet(IReserve banquet, IUser user, ICredentials credentials);
        IClient GetClientById(Guid clientId);
        IDiscountCard SearchDiscountCardByNumber(string number);
        void CreateDiscountCard(string number, string ownerName, IPriceCategory priceCategory);
    }
}

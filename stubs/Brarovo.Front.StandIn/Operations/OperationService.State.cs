// Stand-in for the Front's API operation service: the in-memory state of the Front, seeded from the test configuration
// constants (TestConstants), and the look-ups every operation starts from. Plugins hand in copies of the objects they got,
// often stale ones, so every operation finds the entity by Id in the current state.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Device.Tasks;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Tests.Framework.Common;

namespace Brarovo.Front.StandIn
{
    internal sealed partial class OperationService
    {
        /// <summary>The right to print the fiscal cheque before payment.</summary>
        private const string FiscalizeBeforePaymentRight = "F_FISC_BP";

        private sealed class Employee
        {
            public User User;
            public string Pin;
            public HashSet<string> Rights;
        }

        /// <summary>What the fiscal cheque printed before payment registered, to be refunded by a correction.</summary>
        private sealed class FiscalizedState
        {
            public List<ChequeSale> Sales;
            public decimal FullSum;
            /// <summary>The bill was cancelled after fiscalization: the next payment registers corrections.</summary>
            public bool CorrectionPending;
        }

        private readonly List<Employee> employees = new List<Employee>();
        private readonly Dictionary<Guid, Credentials> credentials = new Dictionary<Guid, Credentials>();
        private readonly HashSet<Guid> personalSessions = new HashSet<Guid>();
        private readonly TerminalsGroup terminalsGroup = new TerminalsGroup { Id = Guid.NewGuid() };
        private readonly List<RestaurantSection> sections = new List<RestaurantSection>();
        private readonly List<Table> tables = new List<Table>();
        /// <summary>Sections whose unprinted items go to the kitchen when the fiscal cheque is printed before payment.</summary>
        private readonly HashSet<Guid> servicePrintOnPrecheque = new HashSet<Guid>();
        /// <summary>Sections that print the guest bill with the fiscal cheque before payment.</summary>
        private readonly HashSet<Guid> billOnPrecheque = new HashSet<Guid>();
        private readonly Dictionary<Guid, Product> products = new Dictionary<Guid, Product>();
        private readonly Dictionary<Guid, PaymentType> paymentTypes = new Dictionary<Guid, PaymentType>();
        private readonly Dictionary<Guid, RemovalType> removalTypes = new Dictionary<Guid, RemovalType>();
        private readonly Dictionary<Guid, DiscountType> discountTypes = new Dictionary<Guid, DiscountType>();
        private readonly List<OrderType> orderTypes = new List<OrderType>();
        private readonly List<DeliveryCancelCause> deliveryCancelCauses = new List<DeliveryCancelCause>();
        private readonly List<Street> streets = new List<Street>();
        private readonly Dictionary<Guid, Client> clients = new Dictionary<Guid, Client>();
        private readonly List<DiscountCard> discountCards = new List<DiscountCard>();
        private readonly Dictionary<Guid, Order> orders = new Dictionary<Guid, Order>();
        private readonly Dictionary<Guid, Reserve> reserves = new Dictionary<Guid, Reserve>();
        private readonly Dictionary<Guid, FiscalizedState> fiscalized = new Dictionary<Guid, FiscalizedState>();
        private Credentials lastCredentials;
        private bool cafeSessionOpen;
        private int lastOrderNumber;

        public NotificationService Notifications { get; } = new NotificationService();

        /// <summary>Seeds the state the other operations work on.</summary>
        private void Seed()
        {
            AddEmployee(TestConstants.AdminId, TestConstants.AdminName, TestConstants.AdminPin, FiscalizeBeforePaymentRight, TestConstants.FOmoCode, TestConstants.FCcbCode, TestConstants.FCpotbCode);
            AddEmployee(TestConstants.WaiterId, TestConstants.WaiterName, TestConstants.WaiterPin);
            AddEmployee(TestConstants.CashId, TestConstants.CashName, TestConstants.CashPin, "F_CASH");
            AddEmployee(Guid.NewGuid(), TestConstants.FiscBpName, TestConstants.FiscBpPin, FiscalizeBeforePaymentRight);

            AddSection(TestConstants.BarSection, 1, servicePrintOnPrecheque);
            AddSection(TestConstants.HallSection, 11, null);
            AddSection(TestConstants.BalconySection, 21, billOnPrecheque);
            AddSection(TestConstants.VerandahSection, 31, null);

            AddProduct(TestConstants.SausageId, TestConstants.SausageName, TestConstants.SausagePrice, TestConstants.SausageTaxPercent);
            AddProduct(TestConstants.BaguetteId, "Багет", 60m, null);
            AddProduct(TestConstants.Nds10ProductId, "Товар НДС 10", 110m, TestConstants.Nds10ProductTaxPercent);
            AddProduct(TestConstants.Nds20ProductId, "Товар НДС 20", 120m, TestConstants.Nds20ProductTaxPercent);
            AddProduct(TestConstants.PizzaMargheritaId, "Пицца Маргарита", 300m, null);
            AddProduct(TestConstants.MashedPotatoesId, "Картофельное пюре", TestConstants.MashedPotatoesPrice, null);
            AddProduct(TestConstants.HamburgerId, "Гамбургер", 150m, null);
            AddProduct(TestConstants.MayonnaiseId, TestConstants.MayonnaiseName, TestConstants.MayonnaisePrice, null);
            AddProduct(TestConstants.OpenPriceBottleForPuschaseId, "Бутылка на закупках", TestConstants.OpenPriceDishForPurchaseDefaultPrice, null);

            AddPaymentType(TestConstants.CashPaymentTypeId, TestConstants.CashPaymentTypeName, PaymentTypeKind.Cash);
            AddPaymentType(TestConstants.DinersPaymentTypeId, TestConstants.DinersPaymentTypeName, PaymentTypeKind.Card);
            AddPaymentType(TestConstants.NonFiscalPaymentTypeId, TestConstants.NonFiscalPaymentTypeName, PaymentTypeKind.NonFiscal);

            removalTypes[TestConstants.WithoutWritingOffTypeId] = new RemovalType { Id = TestConstants.WithoutWritingOffTypeId };
            removalTypes[TestConstants.WithWritingOffTypeId] = new RemovalType { Id = TestConstants.WithWritingOffTypeId };
            discountTypes[TestConstants.OneHundredPercentDiscountId] = new DiscountType { Id = TestConstants.OneHundredPercentDiscountId, Percent = TestConstants.OneHundredPercentDiscount };

            orderTypes.Add(new OrderType { Id = TestConstants.CommonOrderTypeId, OrderServiceType = OrderServiceTypes.Common });
            orderTypes.Add(new OrderType { Id = TestConstants.DeliveryByCourierOrderTypeId, OrderServiceType = OrderServiceTypes.DeliveryByCourier });
            orderTypes.Add(new OrderType { Id = Guid.NewGuid(), OrderServiceType = OrderServiceTypes.DeliveryByClient });
            deliveryCancelCauses.Add(new DeliveryCancelCause { Id = Guid.NewGuid(), Name = TestConstants.ClientRejectionName });
            streets.Add(new Street { Id = TestConstants.BolshayaKrasnayaStreetId, Name = TestConstants.BolshayaKrasnayaStreetName });
            var trofimov = new Client { Id = TestConstants.TrofimovId, Name = $"{TestConstants.TrofimovSurname} {TestConstants.TrofimovName}" };
            clients[trofimov.Id] = trofimov;
            discountCards.Add(new DiscountCard { Id = Guid.NewGuid(), Number = TestConstants.TrofimovCard });
        }

        private void AddEmployee(Guid id, string name, string pin, params string[] rights)
            => employees.Add(new Employee { User = new User { Id = id, Name = name }, Pin = pin, Rights = new HashSet<string>(rights) });

        private void AddSection(string name, int firstTableNumber, HashSet<Guid> setting)
        {
            var section = new RestaurantSection { Id = Guid.NewGuid(), Name = name };
            sections.Add(section);
            setting?.Add(section.Id);
            for (var number = firstTableNumber; number < firstTableNumber + 5; number++)
                tables.Add(new Table { Id = Guid.NewGuid(), Number = number, Section = section });
        }

        private void AddProduct(Guid id, string name, decimal price, decimal? taxPercent)
            => products[id] = new Product { Id = id, Name = name, Price = price, TaxPercent = taxPercent };

        private void AddPaymentType(Guid id, string name, PaymentTypeKind kind)
            => paymentTypes[id] = new PaymentType { Id = id, Name = name, Kind = kind };

        private static T Find<T>(IDictionary<Guid, T> items, Guid id, string what)
            => items.TryGetValue(id, out var item) ? item : throw new ArgumentException($"The Front has no {what} {id}.");

        private Employee GetEmployee(ICredentials credentials)
        {
            if (credentials == null)
                throw new ArgumentNullException(nameof(credentials));
            var userId = Find(this.credentials, ((Credentials)credentials).Id, "credentials").UserId;
            return employees.Single(e => e.User.Id == userId);
        }

        private Order GetOrder(Guid orderId) => Find(orders, orderId, "order");

        /// <summary>The order, for an operation that changes it: it must be open, and so must the cafe session.</summary>
        private Order GetOpenOrder(Guid orderId, ICredentials credentials)
        {
            GetEmployee(credentials);
            if (!cafeSessionOpen)
                throw new InvalidOperationException("The cafe session is closed.");
            var order = GetOrder(orderId);
            if (order.Status == OrderStatus.Closed || order.Status == OrderStatus.Deleted)
                throw new InvalidOperationException($"Order #{order.Number} ({order.Id}) is {order.Status}.");
            return order;
        }

        private static OrderProductItem GetItem(Order order, Guid itemId)
            => order.Items.SingleOrDefault(i => i.Id == itemId) ?? throw new ArgumentException($"Order #{order.Number} has no item {itemId}.");

        private static PaymentItem GetPayment(Order order, Guid paymentId)
            => order.Payments.SingleOrDefault(p => p.Id == paymentId) ?? throw new ArgumentException($"Order #{order.Number} has no payment {paymentId}.");
    }
}

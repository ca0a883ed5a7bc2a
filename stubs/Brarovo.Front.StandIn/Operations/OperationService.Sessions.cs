// Stand-in for the Front's API operation service: sign-in by PIN, personal and cafe sessions, the fiscal registers that
// plugins provide, and the organization and catalogue look-ups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using Brarovo.Front.Api.Data.Assortment;
using Brarovo.Front.Api.Data.Brd;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Organization.Sections;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Devices;

namespace Brarovo.Front.StandIn
{
    internal sealed partial class OperationService
    {
        private readonly List<(string CodeName, CashRegisterInfo Info, ICashRegisterFactory Factory)> cashRegisterFactories =
            new List<(string, CashRegisterInfo, ICashRegisterFactory)>();
        private ICashRegister cashRegister;

        public ICredentials AuthenticateByPin(string pin)
        {
            var employee = employees.SingleOrDefault(e => e.Pin == pin) ?? throw new AuthenticationException("Wrong PIN.");
            lastCredentials = new Credentials { Id = Guid.NewGuid(), UserId = employee.User.Id };
            credentials[lastCredentials.Id] = lastCredentials;
            return lastCredentials;
        }

        public ICredentials GetDefaultCredentials() => lastCredentials ?? throw new AuthenticationException("Nobody has signed in.");

        public IUser GetUser(ICredentials credentials) => GetEmployee(credentials).User;

        public IReadOnlyList<IUser> GetUsers(bool includeDeleted) => employees.Select(e => e.User).ToList();

        public void OpenPersonalSession(ICredentials credentials) => personalSessions.Add(GetEmployee(credentials).User.Id);

        public bool IsAllCafeSessionsOpen() => cafeSessionOpen;

        public void OpenCafeSession(ICredentials credentials)
        {
            GetEmployee(credentials);
            cafeSessionOpen = true;
        }

        /// <summary>Open orders stay as they are and are carried over to the next cafe session.</summary>
        public void CloseCafeSession(ICredentials credentials)
        {
            GetEmployee(credentials);
            cafeSessionOpen = false;
        }

        /// <summary>A factory registered again under its code name replaces the earlier one (a plugin process restarted).</summary>
        public void RegisterCashRegisterFactory(ICashRegisterFactory cashRegisterFactory)
        {
            var codeName = cashRegisterFactory.CodeName;
            cashRegisterFactories.RemoveAll(f => f.CodeName == codeName);
            cashRegisterFactories.Add((codeName, new CashRegisterInfo { Id = Guid.NewGuid(), FriendlyName = cashRegisterFactory.DefaultDeviceFriendlyName }, cashRegisterFactory));
            Console.WriteLine($"Cash register factory registered: {codeName}");
        }

        public IReadOnlyList<ICashRegisterInfo> GetCashRegisterInfos() => cashRegisterFactories.Select(f => f.Info).ToList();

        /// <summary>Creates the register through the factory of its plugin; the Front sends its fiscal documents to it.</summary>
        public void CashRegisterStart(ICashRegisterInfo cashRegisterInfo, ICredentials credentials)
        {
            GetEmployee(credentials);
            var factory = cashRegisterFactories.Single(f => f.Info.Id == cashRegisterInfo.Id).Factory;
            cashRegister = factory.Create(cashRegisterInfo.Id);
        }

        public ITerminalsGroup GetHostTerminalsGroup() => terminalsGroup;

        public IReadOnlyList<IRestaurantSection> GetTerminalsGroupRestaurantSections(ITerminalsGroup terminalsGroup)
            => terminalsGroup.Id == this.terminalsGroup.Id ? sections : new List<RestaurantSection>();

        public IReadOnlyList<ITable> GetRestaurantSectionTables(IRestaurantSection section) => tables.Where(t => t.Section.Id == section.Id).ToList();

        public IProduct GetProductById(Guid productId) => Find(products, productId, "product");

        public IReadOnlyList<IProduct> GetActiveProducts() => products.Values.ToList();

        /// <summary>No product of the stand-in's catalogue has a size scale.</summary>
        public IReadOnlyList<IProductSize> GetProductScaleSizes(IProductScale productScale) => new List<IProductSize>();

        public IPaymentType GetPaymentTypeById(Guid paymentTypeId) => Find(paymentTypes, paymentTypeId, "payment type");

        public IRemovalType GetRemovalTypeById(Guid removalTypeId) => Find(removalTypes, removalTypeId, "removal type");

        public IDiscountType GetDiscountTypeById(Guid discountTypeId) => Find(discountTypes, discountTypeId, "discount type");

        public IReadOnlyList<IOrderType> GetOrderTypes() => orderTypes;

        public IReadOnlyList<IDeliveryCancelCause> GetDeliveryCancelCauses() => deliveryCancelCauses;

        /// <summary>The stand-in's catalogue has no price categories.</summary>
        public IReadOnlyList<IPriceCategory> GetPriceCategories() => new List<IPriceCategory>();

        public IReadOnlyList<IStreet> SearchStreets(string searchText) => streets.Where(s => s.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).ToList();

        /// <summary>The stand-in's address book has no regions.</summary>
        public IReadOnlyList<IRegion> GetRegions() => new List<IRegion>();
    }
}

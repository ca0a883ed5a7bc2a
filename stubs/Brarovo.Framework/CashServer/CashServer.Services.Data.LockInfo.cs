// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.LockInfo,
// the locks the front-end takes on orders and reserves before editing or paying them, kept in this process.
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.CashServer.Services.EntityBuilders.Orders;
using Brarovo.Framework.Common;

namespace Brarovo.CashServer.Services.Data.LockInfo
{
    /// <summary>
    /// Locks objects inside this process. LocalLockService maps each locked id to the LockHolder
    /// that took it, and disposing a holder frees every id mapped to it. GetLock skips ids the
    /// caller's token already holds, so a screen can extend a lock it owns. If any remaining id is
    /// held by another holder, GetLock returns an unsuccessful holder with no ids at once, since
    /// waitUntilLocked is dropped here. LockedObjectsToken is an id set that Concat joins;
    /// VerifyLock throws InvalidOperationException naming the ids it lacks. OrdersPaymentInfo keeps
    /// order and split pairs and drops its splitPaymentParentOrderId argument.
    /// </summary>
    public interface ILockable : IEntity
    {
    }

    /// <summary>The set of objects a screen holds locked.</summary>
    public interface ILockedObjectsToken
    {
        IReadOnlyCollection<Guid> LockedObjectIds { get; }
        ILockedObjectsToken Concat(ILockedObjectsToken other);
        void VerifyLock(IEnumerable<ILockable> lockables);
    }

    public interface ILockHolder : IDisposable
    {
        bool IsSuccessLock { get; }
        ILockedObjectsToken LockedObjects { get; }
    }

    public sealed class LockedObjectsToken : ILockedObjectsToken
    {
        public static readonly ILockedObjectsToken Empty = new LockedObjectsToken(Enumerable.Empty<Guid>());

        private readonly HashSet<Guid> ids;

        public LockedObjectsToken(IEnumerable<Guid> ids)
        {
            this.ids = new HashSet<Guid>(ids);
        }

        public IReadOnlyCollection<Guid> LockedObjectIds => ids;

        public ILockedObjectsToken Concat(ILockedObjectsToken other) =>
            other == null ? this : new LockedObjectsToken(ids.Concat(other.LockedObjectIds));

        public void VerifyLock(IEnumerable<ILockable> lockables)
        {
            var notLocked = lockables.Where(l => !ids.Contains(l.Id)).Select(l => l.Id).ToList();
            if (notLocked.Count > 0)
                throw new InvalidOperationException("Objects are not locked: " + string.Join(", ", notLocked));
        }
    }

    /// <summary>The state of a cash register as the cash registers info popup lists it.</summary>
    public interface ICashRegisterInfoModel
    {
    }

    public class OrderSplitInfo
    {
        public ICashRegister CashRegister { get; set; }
    }

    public class OrderPaymentInfo : IDisposable
    {
        public OrderPaymentInfo(IBaseOrderBuilder orderBuilder, OrderSplitInfo orderSplitInfo, ILockedObjectsToken token)
        {
            OrderBuilder = orderBuilder;
            OrderSplitInfo = orderSplitInfo;
            Token = token;
        }

        public IBaseOrderBuilder OrderBuilder { get; }

        public OrderSplitInfo OrderSplitInfo { get; }

        public ILockedObjectsToken Token { get; }

        public void Dispose() { }
    }

    /// <summary>The orders of one payment with the cash register each one is paid on.</summary>
    public class OrdersPaymentInfo
    {
        private readonly List<Pair<IBaseOrderEntity, OrderSplitInfo>> orders;

        public OrdersPaymentInfo(IEnumerable<Pair<IBaseOrderEntity, OrderSplitInfo>> orders, Guid? splitPaymentParentOrderId = null)
        {
            this.orders = orders.ToList();
        }

        public IReadOnlyList<IBaseOrderEntity> Orders => orders.Select(o => o.First).ToList();

        public IReadOnlyList<ICashRegister> CashRegisters =>
            orders.Select(o => o.Second?.CashRegister).Where(c => c != null).Distinct().ToList();

        public OrderSplitInfo GetOrderSplitInfoFor(Guid orderId) => orders.First(o => o.First.Id == orderId).Second;

        public void ReplaceOrder(IBaseOrderEntity order, IBaseOrderEntity newOrder)
        {
            var index = orders.FindIndex(o => o.First.Id == order.Id);
            orders[index] = new Pair<IBaseOrderEntity, OrderSplitInfo>(newOrder, orders[index].Second);
        }
    }

    /// <summary>A payment type to choose, or a group of credit payment types shown as one entry.</summary>
    public class PaymentSelectionInfo
    {
        public PaymentSelectionInfo(IPaymentType paymentType)
        {
            Name = paymentType.Name;
            PaymentTypes = new[] { paymentType };
        }

        public PaymentSelectionInfo(string name, IPaymentType[] paymentTypes)
        {
            Name = name;
            PaymentTypes = paymentTypes;
        }

        public string Name { get; }

        public IPaymentType[] PaymentTypes { get; }

        public override string ToString() => Name;
    }
}

namespace Brarovo.CashServer.Services.Extensions
{
    using Brarovo.CashServer.Services.Data;
    using Brarovo.CashServer.Services.Data.LockInfo;

    public static class LockedObjectsTokenExtensions
    {
        public static ILockedObjectsToken Empty => LockedObjectsToken.Empty;

        public static ILockedObjectsToken Concat(this IEnumerable<ILockedObjectsToken> tokens) =>
            tokens.Aggregate(Empty, (sum, token) => sum.Concat(token));

        public static ILockHolder GetLock(this IEnumerable<ILockable> lockables, ILockedObjectsToken token) =>
            ServiceFactory.Instance.Locks.GetLock(token, lockables);

        public static ILockHolder GetLock(this ILockable lockable, ILockedObjectsToken token, bool waitUntilLocked) =>
            ServiceFactory.Instance.Locks.GetLock(token, waitUntilLocked, lockable);
    }
}

namespace Brarovo.CashServer.Services
{
    using Brarovo.CashServer.Services.Data;
    using Brarovo.CashServer.Services.Data.LockInfo;

    /// <summary>Locks of this terminal: an object held by one holder cannot be locked by another until it is released.</summary>
    public sealed class LocalLockService : ILockService, ILockServiceDebugInfoProvider
    {
        private readonly Dictionary<Guid, LockHolder> held = new Dictionary<Guid, LockHolder>();

        public ILockHolder GetLock(ILockedObjectsToken token, bool waitUntilLocked, params ILockable[] entitiesToLock) =>
            GetLock(token, entitiesToLock);

        /// <summary>Locks of this terminal are taken at once, so there is nothing to wait for.</summary>
        public ILockHolder GetLock(ILockedObjectsToken token, bool waitUntilLocked, IEnumerable<ILockable> entitiesToLock) =>
            GetLock(token, entitiesToLock);

        public ILockHolder GetLock(ILockedObjectsToken token, IEnumerable<ILockable> lockables)
        {
            var ids = lockables.Select(l => l.Id).Where(id => token == null || !token.LockedObjectIds.Contains(id)).Distinct().ToList();
            lock (held)
            {
                if (ids.Any(held.ContainsKey))
                    return new LockHolder(this, new Guid[0], false);
                var holder = new LockHolder(this, ids, true);
                ids.ForEach(id => held[id] = holder);
                return holder;
            }
        }

        private void Release(LockHolder holder)
        {
            lock (held)
                foreach (var id in held.Where(p => p.Value == holder).Select(p => p.Key).ToList())
                    held.Remove(id);
        }

        public IReadOnlyDictionary<Guid, int> GetCurrentLocksCounts()
        {
            lock (held) return held.Keys.ToDictionary(id => id, id => 1);
        }

        public Guid[][] GetCurrentLockGroups()
        {
            lock (held)
                return held.GroupBy(p => p.Value).Select(g => g.Select(p => p.Key).ToArray()).ToArray();
        }

        private sealed class LockHolder : ILockHolder
        {
            private readonly LocalLockService service;

            public LockHolder(LocalLockService service, IEnumerable<Guid> ids, bool success)
            {
                this.service = service;
                LockedObjects = new LockedObjectsToken(ids);
                IsSuccessLock = success;
            }

            public bool IsSuccessLock { get; }

            public ILockedObjectsToken LockedObjects { get; }

            public void Dispose() => service.Release(this);
        }
    }
}

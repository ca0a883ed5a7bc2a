// Stand-in for the product's cash-server services: one plain implementation (PlainImplementation) of any service or
// entity interface of this library. A getter with nothing stored and any other method give a new plain object for an
// interface of this library, an empty array or list for a sequence, a finished task, a sequence of notifications that
// never come, a disposable that does nothing, else the default; event accessors and Dispose do nothing. The lock service
// is a working one (LocalLockService), the cash server starts when told (LocalCashServer), the licence server always
// refuses (RefusingLicensingService), the loyalty service is not available and holds no licence connection
// (BraratroCard51Service), the plug-in notifications go nowhere (ApiNotifications), a cafe session's attendance
// information and related entities come back empty (nothing to lock), and a service the host registered (for example the
// front-end's IUserInteractionService) is taken from the host's container.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brarovo.Framework.Common;
using Brarovo.Framework.Common.DependencyInjection;
using Brarovo.Front.Common.Ui.MvcFramework.ModelInterfaces.CafeSession;

namespace Brarovo.CashServer.Services
{
    public sealed class ServiceBag : PlainImplementation
    {
        /// <summary>Services with a working implementation of their own.</summary>
        private static readonly Dictionary<Type, Func<object>> Implementations = new Dictionary<Type, Func<object>>
        {
            { typeof(ILockService), () => new LocalLockService() },
            { typeof(Core.ICashServer), () => new Core.LocalCashServer() },
            { typeof(Licensing.ILicensingService), () => new Licensing.RefusingLicensingService() },
            { typeof(IBraratroCard51Service), () => new BraratroCard51Service() },
            { typeof(Data.IApiNotifications), () => new Data.ApiNotifications() },
            { typeof(CashRegistersWithOpenCafeSessionsInfo), () => new CashRegistersWithOpenCafeSessionsInfo() },
            { typeof(CafeSessionRelatedEntities), () => new CafeSessionRelatedEntities() },
        };

        private ServiceBag(Type type) : base(type) { }

        public static T Create<T>() where T : class => (T)Create(typeof(T));

        public static object Create(Type type) => new ServiceBag(type).GetTransparentProxy();

        protected override object NewValue(Type type, bool property)
        {
            if (type == typeof(void)) return null;
            if (Implementations.TryGetValue(type, out var implementation)) return implementation();
            var registered = type.IsInterface ? RuntimeProxyContainer.Services?.GetService(type) : null;
            if (registered != null) return registered;
            if (type.IsInterface && type.Assembly == typeof(ServiceBag).Assembly) return Create(type);
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (type == typeof(IDisposable)) return NoDisposable.Instance;
            if (type == typeof(Task)) return Task.CompletedTask;
            if (type.IsGenericType)
            {
                var definition = type.GetGenericTypeDefinition();
                var arguments = type.GetGenericArguments();
                if (definition == typeof(Task<>))
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(arguments).Invoke(null, new[] { NewValue(arguments[0], property) });
                if (definition == typeof(IObservable<>))
                    return Activator.CreateInstance(typeof(SilentObservable<>).MakeGenericType(arguments));
                if (arguments.Length == 1)
                {
                    var array = Array.CreateInstance(arguments[0], 0);
                    if (type.IsInstanceOfType(array)) return array;
                }
                if (!type.IsInterface && !type.IsAbstract && type.Namespace == typeof(List<>).Namespace && type.GetConstructor(Type.EmptyTypes) != null)
                    return Activator.CreateInstance(type);
            }
            return null;
        }

        /// <summary>A sequence of notifications that never come (nothing here raises them).</summary>
        private sealed class SilentObservable<T> : IObservable<T>
        {
            public IDisposable Subscribe(IObserver<T> observer) => NoDisposable.Instance;
        }

        private sealed class NoDisposable : IDisposable
        {
            public static readonly NoDisposable Instance = new NoDisposable();

            public void Dispose() { }
        }
    }
}

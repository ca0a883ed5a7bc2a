// Stand-in for the product's model and controller classes: one plain implementation of any interface of this library.
// Property setters store the value; getters return what was stored, else (and kept from then on) a new plain object for
// an interface of this library, an empty array for a sequence, else the default. Methods return a new plain object
// where they return an interface of this library, else the default; Dispose and event accessors do nothing. A generic
// interface with a plain class of its own (Implementations) gets that class; a method that the handler object given at
// creation declares (same name and parameter count) runs there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Brarovo.Front.Model
{
    public sealed class PropertyBag : RealProxy
    {
        private static readonly Dictionary<Type, Type> Implementations = new Dictionary<Type, Type>
        {
            { typeof(Common.Ui.MvcFramework.ModelInterfaces.Buttons.IChooserModel<>), typeof(ChooserModel<>) },
            { typeof(Common.Ui.MvcFramework.ModelInterfaces.IButtonItemModel<>), typeof(ButtonItemModel<>) },
        };

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly object handler;

        private PropertyBag(Type type, object handler) : base(type)
        {
            this.handler = handler;
        }

        public static T Create<T>(object handler = null) where T : class => (T)Create(typeof(T), handler);

        public static object Create(Type type, object handler = null) => new PropertyBag(type, handler).GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            return new ReturnMessage(Invoke(method, call.Args), null, 0, call.LogicalCallContext, call);
        }

        private object Invoke(MethodInfo method, object[] args)
        {
            var name = method.Name;
            if (method.DeclaringType == typeof(object))
            {
                switch (name)
                {
                    case nameof(Equals): return ReferenceEquals(args[0], GetTransparentProxy());
                    case nameof(GetHashCode): return RuntimeHelpers.GetHashCode(this);
                    case nameof(ToString): return GetProxiedType().Name;
                    default: return GetProxiedType();
                }
            }
            var handled = handler?.GetType().GetMethods().FirstOrDefault(m => m.Name == name
                && m.GetParameters().Length == args.Length && m.GetGenericArguments().Length == method.GetGenericArguments().Length);
            if (handled != null)
            {
                if (handled.IsGenericMethodDefinition) handled = handled.MakeGenericMethod(method.GetGenericArguments());
                return handled.Invoke(handler, args);
            }
            if (method.IsSpecialName && name.StartsWith("set_") && args.Length == 1)
            {
                lock (values) values[name.Substring(4)] = args[0];
                return null;
            }
            if (method.IsSpecialName && name.StartsWith("get_") && args.Length == 0)
            {
                lock (values)
                {
                    if (!values.TryGetValue(name.Substring(4), out var value))
                        values[name.Substring(4)] = value = NewValue(method.ReturnType, true);
                    return value;
                }
            }
            return NewValue(method.ReturnType, false);
        }

        private static object NewValue(Type type, bool property)
        {
            if (type == typeof(void)) return null;
            if (type.IsGenericType && Implementations.TryGetValue(type.GetGenericTypeDefinition(), out var implementation))
                return Activator.CreateInstance(implementation.MakeGenericType(type.GetGenericArguments()));
            if (type.IsInterface && type.Assembly == typeof(PropertyBag).Assembly) return Create(type);
            if (type.IsValueType) return Activator.CreateInstance(type);
            if (property && type.IsGenericType && type.GetGenericArguments().Length == 1)
            {
                var array = Array.CreateInstance(type.GetGenericArguments()[0], 0);
                if (type.IsInstanceOfType(array)) return array;
            }
            return null;
        }
    }
}

// Stand-in helper shared by the plain implementations of the stand-in libraries (ServiceBag, PropertyBag): one object for
// an interface whose property setters store the value and whose getters return what was stored, else (and kept from then
// on) a new value; other methods return a new value; Equals, GetHashCode and ToString answer for the proxy. What a new
// value is, the derived class says.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Brarovo.Framework.Common
{
    public abstract class PlainImplementation : RealProxy
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        protected PlainImplementation(Type type) : base(type) { }

        /// <summary>Gives a property of a plain implementation the value it answers from now on (also a read-only one).</summary>
        public static void SetValue(object implementation, string property, object value)
        {
            var proxy = (PlainImplementation)RemotingServices.GetRealProxy(implementation);
            lock (proxy.values) proxy.values[property] = value;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            return new ReturnMessage(Invoke(method, call.Args), null, 0, call.LogicalCallContext, call);
        }

        protected virtual object Invoke(MethodInfo method, object[] args)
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

        /// <summary>The value a getter (<paramref name="property"/>) or another method returns when nothing was stored.</summary>
        protected abstract object NewValue(Type type, bool property);
    }
}

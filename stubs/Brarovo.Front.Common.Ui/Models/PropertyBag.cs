// Stand-in for the product's model and controller classes: one plain implementation (PlainImplementation) of any
// interface of this library. A getter with nothing stored gives a new plain object for an interface of this library, an
// empty array for a sequence, else the default; other methods give a new plain object where they return an interface of
// this library, else the default; Dispose and event accessors do nothing. A generic interface with a plain class of its
// own (Implementations) gets that class; a method that the handler object given at creation declares (same name and
// parameter count) runs there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Brarovo.Framework.Common;

namespace Brarovo.Front.Model
{
    public sealed class PropertyBag : PlainImplementation
    {
        private static readonly Dictionary<Type, Type> Implementations = new Dictionary<Type, Type>
        {
            { typeof(Common.Ui.MvcFramework.ModelInterfaces.Buttons.IChooserModel<>), typeof(ChooserModel<>) },
            { typeof(Common.Ui.MvcFramework.ModelInterfaces.IButtonItemModel<>), typeof(ButtonItemModel<>) },
        };

        private readonly object handler;

        private PropertyBag(Type type, object handler) : base(type)
        {
            this.handler = handler;
        }

        public static T Create<T>(object handler = null) where T : class => (T)Create(typeof(T), handler);

        public static object Create(Type type, object handler = null) => new PropertyBag(type, handler).GetTransparentProxy();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var handled = method.DeclaringType == typeof(object) ? null : handler?.GetType().GetMethods().FirstOrDefault(m => m.Name == method.Name
                && m.GetParameters().Length == args.Length && m.GetGenericArguments().Length == method.GetGenericArguments().Length);
            if (handled == null)
                return base.Invoke(method, args);
            if (handled.IsGenericMethodDefinition) handled = handled.MakeGenericMethod(method.GetGenericArguments());
            return handled.Invoke(handler, args);
        }

        protected override object NewValue(Type type, bool property)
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

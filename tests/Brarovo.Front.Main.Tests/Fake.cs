using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Brarovo.Front.Main.Tests
{
    /// <summary>
    /// A recording implementation of any interface: every call is kept with its arguments; the answer comes from the
    /// handler set for the member name, else the default of the return type.
    /// </summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        public List<(string Name, object[] Args)> Calls { get; } = new List<(string, object[])>();

        public Dictionary<string, Func<object[], object>> Answers { get; } = new Dictionary<string, Func<object[], object>>();

        public T Object { get; private set; }

        public static Fake<T> Create()
        {
            var proxy = DispatchProxy.Create<T, Fake<T>>();
            var fake = (Fake<T>)(object)proxy;
            fake.Object = proxy;
            return fake;
        }

        public Fake<T> Answer(string name, Func<object[], object> answer)
        {
            Answers[name] = answer;
            return this;
        }

        public object[] Single(string name) => Calls.Single(c => c.Name == name).Args;

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var name = targetMethod.Name.StartsWith("get_") ? targetMethod.Name.Substring(4) : targetMethod.Name;
            Calls.Add((name, args));
            if (Answers.TryGetValue(name, out var answer))
                return answer(args);
            var type = targetMethod.ReturnType;
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }
}

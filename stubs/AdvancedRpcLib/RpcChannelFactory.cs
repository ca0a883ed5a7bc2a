// Stand-in for AdvancedRpcLib.Extra: the factory of named RPC channels and the JSON serialization rule.
using System;
using Microsoft.Extensions.Logging;

namespace AdvancedRpcLib.Extra
{
    public static class RpcChannelFactory
    {
        /// <param name="shouldForceDefaultConstructor">Rule for JSON deserialization; calls carried over Remoting don't use it.</param>
        public static IRpcClientChannel CreateClientChannel(string name, Func<Type, bool> shouldForceDefaultConstructor, ILoggerFactory loggerFactory)
        {
            return new RpcClientChannel(name, loggerFactory);
        }

        public static IRpcServerChannel CreateServerChannel(string name)
        {
            return new RpcServerChannel(name);
        }
    }

    public static class JsonSerializationRules
    {
        /// <summary>Types with a parameterless constructor are deserialized through it.</summary>
        public static bool ShouldForceDefaultConstructor(Type type) => type.GetConstructor(Type.EmptyTypes) != null;
    }
}

// Stand-in for the Front plugin API remoting helpers: the disconnect call that the plugin process supplies.
using System;

namespace Brarovo.Front.Api.RemotingHelpers
{
    public abstract class DisconnectableMarshalByRefObject : MarshalByRefObject
    {
        /// <summary>Set by the plugin process to the remoting call that ends remote access to an object.</summary>
        public static Func<MarshalByRefObject, bool> Disconnect { get; set; }
    }
}

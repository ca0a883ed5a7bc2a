/*
 * A shutdown signal that can be called across AppDomain or remoting boundaries. Shutdown sets a
 * manual-reset event and Wait blocks until it is set; once set, it stays set, so later Wait calls
 * return at once.
 */
using System;
using System.Threading;
using Brarovo.Front.Api.Ipc;
using Brarovo.Framework.Attributes.JetBrains;

namespace Brarovo.Front.Api.Host
{
    internal sealed class MarshallableEventWaitHandle : MarshalByRefObject, IShutdownSignal, IDisposable
    {
        [NotNull]
        private readonly EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);

        public void Dispose()
        {
            waitHandle.Dispose();
            System.Runtime.Remoting.RemotingServices.Disconnect(this);
        }

        /// <summary>
        /// A null lease keeps the remote object alive until Dispose disconnects it.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Shutdown()
        {
            waitHandle.Set();
        }

        public void Wait()
        {
            waitHandle.WaitOne();
        }
    }
}

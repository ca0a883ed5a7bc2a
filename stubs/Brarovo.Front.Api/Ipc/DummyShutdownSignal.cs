// Stand-in for the Front plugin API hosting contract: the signal a plugin hands over when it takes shutdown another way.
using System;

namespace Brarovo.Front.Api.Ipc
{
    [Serializable]
    public sealed class DummyShutdownSignal : IShutdownSignal
    {
        public void Shutdown()
        {
        }
    }
}

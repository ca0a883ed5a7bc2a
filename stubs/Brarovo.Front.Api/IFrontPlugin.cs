// Stand-in for the Front plugin API: the interface a plugin class implements.
using System;

namespace Brarovo.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }
}

// Stand-in for the product's input processors library (Brarovo.Input.Processors*): the loader of the card and key
// input processor plug-ins; no plug-in is installed here, so it finds none.
using System;
using System.Collections.Generic;

namespace Brarovo.Input.Processors
{
    public interface IInputProcessor
    {
        string Name { get; }
    }

    public static class Loader
    {
        public static IReadOnlyList<IInputProcessor> GetFrontProcessors() => Array.Empty<IInputProcessor>();
    }
}

namespace Brarovo.Input.Processors.DeviceIntegration
{
    internal static class NamespaceMarker { }
}

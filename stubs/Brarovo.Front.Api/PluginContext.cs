// Stand-in for the Front plugin API: the plugin's entry to the services of the Front it is connected to.
using System;

namespace Brarovo.Front.Api
{
    public static partial class PluginContext
    {
        private static IServiceProvider services;
        private static IOperationService operations;

        /// <summary>
        /// May be called again; each call replaces the services of the previous one.
        /// </summary>
        public static void Initialize(IServiceProvider services, Action shutdown, ILog log)
        {
            PluginContext.services = services ?? throw new ArgumentNullException(nameof(services));
            Log = log ?? throw new ArgumentNullException(nameof(log));
            operations = (IOperationService)services.GetService(typeof(IOperationService));
        }

        public static void Uninitialize()
        {
            services = null;
            operations = null;
            Log = null;
        }

        public static ILog Log { get; private set; }

        public static IOperationService Operations => operations ?? throw new InvalidOperationException("PluginContext is not initialized.");
    }
}

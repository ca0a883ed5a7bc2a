// Stand-in for the Front point-of-sale application: starts the plugin hosting service and serves it until killed.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using Brarovo.Front.Api.Ipc;

namespace Brarovo.Front.StandIn
{
    /// <summary>
    /// Command line: [--culture NAME] [--configs DIR]. Standard input: "stop" sends the shutdown signal to every
    /// connected plugin; "exit" does the same and ends the Front.
    /// </summary>
    internal static partial class Program
    {
        public const string ServicePortName = "Brarovo.Front.Api.Service";

        private static void Main(string[] args)
        {
            var culture = CultureInfo.CurrentCulture;
            var configsDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configs");
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--culture": culture = CultureInfo.GetCultureInfo(args[i + 1]); break;
                    case "--configs": configsDirectory = Path.GetFullPath(args[i + 1]); break;
                    default: throw new ArgumentException($"Unknown option {args[i]}");
                }
            }
            Directory.CreateDirectory(configsDirectory);

            RemotingHelper.CreateAndRegisterIpcChannel(ServicePortName, true);
            var hostingService = new PluginHostingService(new FrontServiceProvider(culture, configsDirectory));
            var objectUri = $"v{typeof(IPluginHostingService).Assembly.GetName().Version}/PluginHostingService";
            RemotingServices.Marshal(hostingService, objectUri, typeof(IPluginHostingService));
            StartRpcChannel(hostingService);
            Console.WriteLine($"Ready: ipc://{ServicePortName}/{objectUri}");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line == "stop" || line == "exit")
                    hostingService.Stop();
                if (line == "exit")
                    return;
            }
            // Without standard input the Front runs until its process is killed.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

// Stand-in for the Front's API operation service (terminal settings here; the other operations in the other files of Operations/).
using System;
using System.Globalization;
using Brarovo.Front.Api;
using Brarovo.Front.Api.Data.Organization;

namespace Brarovo.Front.StandIn
{
    internal sealed partial class OperationService : MarshalByRefObject, IOperationService
    {
        private readonly HostTerminalSettings hostTerminalSettings;

        public OperationService(CultureInfo culture)
        {
            hostTerminalSettings = new HostTerminalSettings(culture ?? throw new ArgumentNullException(nameof(culture)));
            Seed();
        }

        public override object InitializeLifetimeService() => null;

        public IHostTerminalSettings GetHostTerminalSettings() => hostTerminalSettings;

        private sealed class HostTerminalSettings : MarshalByRefObject, IHostTerminalSettings
        {
            public HostTerminalSettings(CultureInfo culture)
            {
                Culture = culture;
                UICulture = culture;
            }

            public override object InitializeLifetimeService() => null;

            public CultureInfo Culture { get; }
            public CultureInfo UICulture { get; }
        }
    }
}

// Stand-in for the product's deployment library (Brarovo.Deployment): what an update of the front-end needs.
using System;
using System.Net;
using Microsoft.Win32;

namespace Brarovo.Deployment
{
    /// <summary>The update package the server offers to the terminal.</summary>
    public class DeploymentUpdate
    {
        public string Version { get; set; }
    }

    public class DeploymentUpdateContext
    {
        public DeploymentUpdateContext(string serverUrl, DeploymentUpdate deploymentUpdate)
        {
            ServerUrl = serverUrl;
            DeploymentUpdate = deploymentUpdate;
        }

        public string ServerUrl { get; }

        public DeploymentUpdate DeploymentUpdate { get; }

        public NetworkCredential Credential { get; set; }
    }

    public static class InstallerHelper
    {
        /// <summary>Whether Windows waits for a reboot to finish installing updates (never on a system without that key).</summary>
        public static bool IsSystemRebootPending
        {
            get
            {
                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\RebootPending"))
                        return key != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}

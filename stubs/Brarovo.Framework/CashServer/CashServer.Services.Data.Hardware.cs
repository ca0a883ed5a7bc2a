// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Hardware,
// the devices of the terminal and the tasks sent to the device agent.
using System;
using Brarovo.Framework.Operations.Request;

namespace Brarovo.CashServer.Services.Data.Hardware
{
    public enum HardwareType
    {
        CashRegister,
        Printer,
        Scales,
    }

    public enum DriverType
    {
        None,
        Com,
        Virtual,
    }

    public class DeviceSettings
    {
    }

    /// <summary>Settings of a device that another program drives.</summary>
    public class ExternalDeviceSettings : DeviceSettings
    {
    }

    public class Device
    {
        public Guid Id { get; set; }

        public Guid AgentId { get; set; }

        public DeviceSettings Settings { get; set; }

        public bool IsExternal() => Settings is ExternalDeviceSettings;
    }

    public interface IHardwareInfo
    {
        HardwareType Type { get; }
        DriverType DriverType { get; }
        Device Device { get; }
    }

    /// <summary>A request to a device for its information.</summary>
    public class QueryInfoTask
    {
        public QueryInfoTask(bool readSettings, Guid taskId, Guid deviceId)
        {
            DeviceId = deviceId;
        }

        public Guid DeviceId { get; }
    }

    public class AgentPostResult
    {
        public bool Success { get; set; }

        public string Settings { get; set; }
    }

    public interface IAgentServiceClient
    {
        ServiceMethodCall<AgentPostResult> ExecuteDeviceTask(Guid agentId, QueryInfoTask task);
    }

    /// <summary>No device agent runs on this machine: every task fails as an unreachable service does.</summary>
    public sealed class NoAgentServiceClient : IAgentServiceClient
    {
        public ServiceMethodCall<AgentPostResult> ExecuteDeviceTask(Guid agentId, QueryInfoTask task) =>
            new ServiceMethodCall<AgentPostResult>(() => throw new Brarovo.Data.BrarovoServiceException($"The device agent {agentId} is not available."));
    }
}

namespace Brarovo.Data
{
    public static partial class ServiceClientFactory
    {
        public static CashServer.Services.Data.Hardware.IAgentServiceClient AgentService { get; set; } = new CashServer.Services.Data.Hardware.NoAgentServiceClient();
    }
}

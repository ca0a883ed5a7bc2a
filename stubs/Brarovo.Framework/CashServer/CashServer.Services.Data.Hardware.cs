// Stand-in for the product's cash-server client libraries (Brarovo.CashServer.*): namespace Brarovo.CashServer.Services.Data.Hardware, only the members the front-end calls.
using System;

namespace Brarovo.CashServer.Services.Data.Hardware
{
    public class AgentPostResult
    {
    }

    public enum DriverType
    {
        Com,
        None,
        Virtual,
    }

    public class ExternalDeviceSettings
    {
    }

    public enum HardwareType
    {
        CashRegister,
        Printer,
        Scales,
    }

    public interface IHardwareInfo
    {
    }

    public class QueryInfoTask
    {
    }
}

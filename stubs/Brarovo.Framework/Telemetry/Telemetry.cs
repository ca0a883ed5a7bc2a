// Stand-in for the product's telemetry library (Brarovo.Telemetry): namespace Brarovo.Telemetry, only the members the front-end calls.
using System;

namespace Brarovo.Telemetry
{
    public class BrarovoActivity
    {
    }

    public class BrarovoTelemetry
    {
    }

    public interface ITelemetryService
    {
    }

    public enum TelemetryConfig
    {
        AdditionalAttributes,
        AuthToken,
        CollectorEndpoint,
        EventFlushTimeInterval,
        ServiceName,
        ServiceVersion,
    }
}

// Stand-in for the RFID server's data types (Microsoft.SensorServices.Rfid): what its management
// proxies return.
namespace Microsoft.SensorServices.Rfid.Runtime
{
    public enum ProcessExecutionState
    {
        Started,
        Stopped
    }

    public enum DeviceConnectionState
    {
        Started,
        Disabled
    }

    public class RfidProcessStatus
    {
        public string Name { get; internal set; }

        public ProcessExecutionState ExecutionState { get; internal set; }
    }

    public class DeviceStatus
    {
        public string Name { get; internal set; }

        public DeviceConnectionState ConnectionState { get; internal set; }
    }
}

namespace Microsoft.SensorServices.Rfid.Design
{
    public class DeviceDefinition
    {
        public string Name { get; internal set; }
    }

    public class DeviceGroupDefinition
    {
        public string Name { get; internal set; }

        public string Description { get; internal set; }
    }
}

namespace Microsoft.SensorServices.Rfid.Dspi
{
    public class ProviderInformation
    {
        public string Id { get; internal set; }

        public string Description { get; internal set; }

        public string Version { get; internal set; }
    }
}

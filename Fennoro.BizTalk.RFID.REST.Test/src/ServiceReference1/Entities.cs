namespace Fennoro.BizTalk.RFID.REST.Test.ServiceReference1 {
    /// <remarks>Client side of the service's RFProcess entity.</remarks>
    [global::System.Data.Services.Common.DataServiceKeyAttribute("ID")]
    public class RFProcess {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Status { get; set; }
    }

    /// <remarks>Client side of the service's Devices entity.</remarks>
    [global::System.Data.Services.Common.DataServiceKeyAttribute("ID")]
    public class Devices {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Status { get; set; }
    }

    /// <remarks>Client side of the service's DeviceGroups entity.</remarks>
    [global::System.Data.Services.Common.DataServiceKeyAttribute("ID")]
    public class DeviceGroups {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }

    /// <remarks>Client side of the service's DeviceProviders entity.</remarks>
    [global::System.Data.Services.Common.DataServiceKeyAttribute("ID")]
    public class DeviceProviders {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Version { get; set; }
    }
}

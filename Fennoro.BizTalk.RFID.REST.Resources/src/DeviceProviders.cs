/*
 * Holds a snapshot of one loaded device provider as read-only properties, filled by BTSContext
 * from the server's provider list.
 */
using System;
using Microsoft.SensorServices.Rfid.Management;

namespace Fennoro.BizTalk.RFID.REST.Resources
{
    public class DeviceProviders
    {
        private string id;

        private string name;

        private string description;

        private string version;

        private string rfDeviceProviderName;
        private static string host = "localhost";
        public ProviderManagerProxy rfMgmtProviderProxy = new ProviderManagerProxy(host);

        public DeviceProviders()
        { }


        /// <summary>
        /// Unlike the other resources, ID comes from the provider's own Id rather than its name, so
        /// ID and Name can differ.
        /// </summary>
        public DeviceProviders(string strName, string strDescription, string Version, string Id)
        {
            this.rfDeviceProviderName = strName;
            this.id = Id;
            this.name = strName;
            this.description = strDescription;
            this.version = Version;
        }

        public string ID
        {
            get { return this.id; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Description
        {
            get { return this.description; }
        }

        public string Version
        {
            get { return this.version; }
        }
    }
}

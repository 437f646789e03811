/*
 * Represents one device with the connection-state text captured when BTSContext built it, and lets
 * an update switch the device between enabled and disabled. Only the constructor sets the status,
 * so both the toggle decision and the returned value reflect that snapshot.
 */
using Microsoft.SensorServices.Rfid.Runtime;
using Microsoft.SensorServices.Rfid.Management;

namespace Fennoro.BizTalk.RFID.REST.Resources
{
    public class Devices: IUpdatableResource
    {
        private string id;

        private string name;

        private string status;

        private string rfDeviceName;
        private DeviceStatus deviceStatusUpd;
        private static string host = "localhost";
        /// <summary>
        /// Each Devices instance opens its own proxy when constructed, including every item in the
        /// lists BTSContext builds.
        /// </summary>
        public DeviceManagerProxy rfMgmtDevProxy = new DeviceManagerProxy(host);

        public Devices()
        { }

        public Devices(string deviceName, string strStatus)
        {
            this.rfDeviceName = deviceName;
            this.id = deviceName;
            this.name = deviceName;
            this.status = strStatus;
        }

        public string ID
        {
            get { return this.id; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public string Status
        {
            get { return this.status; }
        }

        void IUpdatableResource.UpdateResource(string propertyName, object value)
        {
            this.Update(propertyName, value);
        }

        /// <summary>
        /// Disables the device when the captured status is exactly Started (case-sensitive). It
        /// enables it for any other value, including empty or null. It returns the captured status,
        /// not the state after the call.
        /// </summary>
        object IUpdatableResource.UpdateUnderlyingObject(object baseObject)
        {
            if (status == "Started")

            {
                rfMgmtDevProxy.DisableDevice(Name);
            }
            else if (status != "Started")
            {
                rfMgmtDevProxy.EnableDevice(Name);
            }

            return Status;
        }
    }
}

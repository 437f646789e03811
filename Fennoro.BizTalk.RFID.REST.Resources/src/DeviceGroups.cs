/*
 * Represents one device group as a resource whose name also serves as its ID, with its children
 * fetched on demand. The two IQueryable properties call BTSContext.Current the first time they are
 * read and cache the resulting list on the instance. Later reads, and any queries composed over
 * them, see that snapshot rather than the live server.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.SensorServices.Rfid.Management;

namespace Fennoro.BizTalk.RFID.REST.Resources
{
    public class DeviceGroups 
    {
        private string id;

        private string name;

        private string description;

        private string rfDeviceGroupName;

        private static string host = "localhost";
        public DeviceManagerProxy rfMgmtDevProxy = new DeviceManagerProxy(host);


        /// <summary>
        /// Null until DeviceSubGroups is first read. An empty list from the server is cached too,
        /// so the fetch runs at most once per instance.
        /// </summary>
        private List<DeviceGroups> deviceSubGroups;

        private List<Devices> subDevices;

        public DeviceGroups()
        { }


        /// <summary>
        /// The group name fills id, name and the key used to look up children, so all three stay
        /// equal.
        /// </summary>
        public DeviceGroups(string grpName, string grpDescription)
        {
            this.rfDeviceGroupName = grpName;
            this.id = grpName;
            this.name = grpName;
            this.description = grpDescription;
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

        public IQueryable<DeviceGroups> DeviceSubGroups
        {
            get
            {

                if (null == this.deviceSubGroups)
                {
                    this.deviceSubGroups = BTSContext.Current.GetRFDeviceSubGroups(this.rfDeviceGroupName);

                }
                return this.deviceSubGroups.AsQueryable();
            }
        }

        public IQueryable<Devices> AllSubDevice
        {
            get
            {

                if (null == this.subDevices)
                {
                    this.subDevices = BTSContext.Current.GetAllSubDevices(this.rfDeviceGroupName);

                }
                return this.subDevices.AsQueryable();
            }
        }
    }
}

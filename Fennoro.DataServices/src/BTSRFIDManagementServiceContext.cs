/*
 * Exposes the RFID server's lists as entity sets, each getter wrapping the matching
 * BTSContext.Current list with AsQueryable, while writes go through the inherited
 * UpdatableDataSource.
 */
using System.Linq;
using Fennoro.BizTalk.RFID.REST.Resources;

namespace Fennoro.DataServices
{
    /// <summary>
    /// The RFID service's entity sets, read from the RFID server through BTSContext.Current.
    /// </summary>
    public class BTSRFIDManagementServiceContext : UpdatableDataSource
    {
        /// <summary>
        /// Each property's name is the set's name in URLs, and CreateResource finds the entity type
        /// through it, so renaming one changes both.
        /// </summary>
        public IQueryable<RFProcess> RFProcess
        {
            get { return BTSContext.Current.RFIDProcess.AsQueryable(); }
        }

        public IQueryable<Devices> Devices
        {
            get { return BTSContext.Current.RFIDDevices.AsQueryable(); }
        }

        public IQueryable<DeviceGroups> DeviceGroups
        {
            get { return BTSContext.Current.RFIDDeviceGroups.AsQueryable(); }
        }

        public IQueryable<DeviceProviders> DeviceProviders
        {
            get { return BTSContext.Current.RFIDDeviceProviders.AsQueryable(); }
        }
    }
}

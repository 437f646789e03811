/*
 * Serves the RFID server's processes, devices, device groups and device providers as a data
 * service with every set and operation open, and adds two operations that change one device's or
 * process's Status by name. Each operation finds the resource in the current data source, sets
 * Status through UpdateResource, then calls UpdateUnderlyingObject itself and returns that result
 * as a string.
 */
using System.Data.Services;
using System.Linq;
using System.ServiceModel.Web;
using Fennoro.BizTalk.RFID.REST.Resources;

namespace Fennoro.DataServices
{
    public class BTSRFIDManagementService : DataService<BTSRFIDManagementServiceContext>
    {
        public static void InitializeService(IDataServiceConfiguration config)
        {
            config.SetEntitySetAccessRule("*", EntitySetRights.All);
            config.SetServiceOperationAccessRule("*", ServiceOperationRights.All);
        }

        /// <summary>
        /// Toggles the named device; returns its status from before.
        /// </summary>
        [WebInvoke]
        public string UpdateRFIDDevice(string Name, string objectValue)
        {
            // When several devices share the name, the first match is taken; when none matches,
            // null reaches Update, which answers 404.
            return Update(CurrentDataSource.Devices.FirstOrDefault(d => d.Name == Name), Name, objectValue);
        }

        /// <summary>
        /// Starts or stops the named process; returns its status from before.
        /// </summary>
        [WebInvoke]
        public string UpdateRFIDProcess(string Name, string objectValue)
        {
            return Update(CurrentDataSource.RFProcess.FirstOrDefault(p => p.Name == Name), Name, objectValue);
        }

        private static string Update(IUpdatableResource resource, string name, string objectValue)
        {
            if (resource == null)
                throw new DataServiceException(404, "No resource is named '" + name + "'.");
            resource.UpdateResource("Status", objectValue);
            // This saves the one resource at once instead of through SaveChanges and its tracked
            // list, so nothing else is saved with it.
            return (string)resource.UpdateUnderlyingObject(resource);
        }
    }
}

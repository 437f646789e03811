/*
 * Represents one RFID process with the execution-state text captured at construction, and lets an
 * update start or stop it through its own process proxy.
 */
using Microsoft.SensorServices.Rfid.Management;

namespace Fennoro.BizTalk.RFID.REST.Resources
{
    public class RFProcess: IUpdatableResource
    {
        private string id;

        private string name;

        private string status;

        private string rfProcessName;

        private static string host = "localhost";
        public ProcessManagerProxy rfMgmtProxy = new ProcessManagerProxy(host);

        public RFProcess()
        { }

        public RFProcess(string rfProcess, string strStatus)
        {
            this.rfProcessName = rfProcess;
            this.id = rfProcess;
            this.name = rfProcess;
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

        /// <summary>
        /// Forwards the property name and value unchanged to Update.
        /// </summary>
        void IUpdatableResource.UpdateResource(string propertyName, object value)
        {
            this.Update(propertyName, value);
        }
        /// <summary>
        /// Stops the process when the captured status is exactly Started, and starts it for any
        /// other text, including empty when no status matched. The returned Status is the snapshot
        /// from before the call, since only the constructor sets it.
        /// </summary>
        object IUpdatableResource.UpdateUnderlyingObject(object baseObject)
        {
            if (status == "Started")
            {
                rfMgmtProxy.StopProcess(Name,false);
            }
            else if (status != "Started")
            {
                rfMgmtProxy.StartProcess(Name);
            }
            return Status;
        }
    }
}

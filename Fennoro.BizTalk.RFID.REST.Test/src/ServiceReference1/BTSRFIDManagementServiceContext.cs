/*
 * A WCF Data Services client context for the RFID management service that exposes four entity sets
 * (RFProcess, Devices, DeviceGroups, DeviceProviders) as queries and offers one add method per
 * set. The constructor installs two callbacks that translate type names between the client
 * namespace here and the server's Resources namespace, so entities can be sent and read back as
 * the local classes. Each query property creates its query once and then keeps returning it, and
 * each add method only queues an entity on the context until SaveChanges is called.
 */
namespace Fennoro.BizTalk.RFID.REST.Test.ServiceReference1 {
    /// <remarks/>
    public class BTSRFIDManagementServiceContext : global::System.Data.Services.Client.DataServiceContext {
        /// <summary>
        /// Each query field stays null until its property is first read, after which the same
        /// DataServiceQuery object is returned on every read.
        /// </summary>
        private global::System.Data.Services.Client.DataServiceQuery<RFProcess> _RFProcess;

        private global::System.Data.Services.Client.DataServiceQuery<Devices> _Devices;

        private global::System.Data.Services.Client.DataServiceQuery<DeviceGroups> _DeviceGroups;

        private global::System.Data.Services.Client.DataServiceQuery<DeviceProviders> _DeviceProviders;

        /// <remarks/>
        public BTSRFIDManagementServiceContext(global::System.Uri serviceRoot) : 
                base(serviceRoot) {
            // ResolveName supplies the server type name written for outgoing entities, and
            // ResolveType maps type names in responses back to client classes; the two methods
            // below are inverses of each other.
            this.ResolveName = new global::System.Func<global::System.Type, string>(this.ResolveNameFromType);
            this.ResolveType = new global::System.Func<string, global::System.Type>(this.ResolveTypeFromName);
        }

        /// <remarks/>
        protected global::System.Type ResolveTypeFromName(string typeName) {
            // The prefix test is ordinal, so case must match exactly, and any name without this
            // prefix falls through to null.
            if (typeName.StartsWith("Fennoro.BizTalk.RFID.REST.Resources", global::System.StringComparison.Ordinal)) {
                // The first 35 characters are dropped, which keeps the dot that follows the
                // 35-character server namespace, as in
                // "Fennoro.BizTalk.RFID.REST.Resources.Devices" becoming ".Devices". The true
                // argument makes an unknown type throw rather than return null.
                return this.GetType().Assembly.GetType(string.Concat("Fennoro.BizTalk.RFID.REST.Test.ServiceReference1", typeName.Substring(35)), true);
            }
            return null;
        }

        /// <remarks/>
        protected string ResolveNameFromType(global::System.Type clientType) {
            // Only types whose namespace equals the client namespace exactly are renamed; for
            // example, the client type Devices is sent as
            // "Fennoro.BizTalk.RFID.REST.Resources.Devices", which ResolveTypeFromName turns back
            // into the client Devices type.
            if (clientType.Namespace.Equals("Fennoro.BizTalk.RFID.REST.Test.ServiceReference1", global::System.StringComparison.Ordinal)) {
                return string.Concat("Fennoro.BizTalk.RFID.REST.Resources.", clientType.Name);
            }
            return null;
        }
        /// <remarks/>
        public global::System.Data.Services.Client.DataServiceQuery<RFProcess> RFProcess {
            get {
                // The entity set name passed to CreateQuery becomes a path segment under the
                // service root, so reading this property targets
                // ".../BTSRFIDManagementService.svc/RFProcess".
                if ((this._RFProcess == null)) {
                    this._RFProcess = base.CreateQuery<RFProcess>("RFProcess");
                }
                return this._RFProcess;
            }
        }

        /// <remarks/>
        public global::System.Data.Services.Client.DataServiceQuery<Devices> Devices {
            get {
                if ((this._Devices == null)) {
                    this._Devices = base.CreateQuery<Devices>("Devices");
                }
                return this._Devices;
            }
        }

        /// <remarks/>
        public global::System.Data.Services.Client.DataServiceQuery<DeviceGroups> DeviceGroups {
            get {
                if ((this._DeviceGroups == null)) {
                    this._DeviceGroups = base.CreateQuery<DeviceGroups>("DeviceGroups");
                }
                return this._DeviceGroups;
            }
        }

        /// <remarks/>
        public global::System.Data.Services.Client.DataServiceQuery<DeviceProviders> DeviceProviders {
            get {
                if ((this._DeviceProviders == null)) {
                    this._DeviceProviders = base.CreateQuery<DeviceProviders>("DeviceProviders");
                }
                return this._DeviceProviders;
            }
        }

        /// <remarks/>
        public void AddToRFProcess(RFProcess rFProcess) {
            // AddObject only starts tracking the entity as added under the named set; nothing
            // reaches the service until SaveChanges runs.
            base.AddObject("RFProcess", rFProcess);
        }

        /// <remarks/>
        public void AddToDevices(Devices devices) {
            base.AddObject("Devices", devices);
        }

        /// <remarks/>
        public void AddToDeviceGroups(DeviceGroups deviceGroups) {
            base.AddObject("DeviceGroups", deviceGroups);
        }

        /// <remarks/>
        public void AddToDeviceProviders(DeviceProviders deviceProviders) {
            base.AddObject("DeviceProviders", deviceProviders);
        }
    }
}

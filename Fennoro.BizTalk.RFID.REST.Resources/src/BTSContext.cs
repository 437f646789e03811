/*
 * Reads BizTalk RFID server state through three management proxies and flattens it into lists of
 * simple resource objects: processes with their execution state, devices with their connection
 * state, device groups with name and description, and loaded providers. Every property or method
 * here calls the server again each time it runs and keeps nothing between calls. Caching happens
 * only in DeviceGroups, which reaches this class through the static Current instance to load
 * sub-groups and sub-devices on demand. For status, each lookup first fetches all names, then asks
 * for the status of that whole name array in a single call.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SensorServices.Rfid.Runtime;
using Microsoft.SensorServices.Rfid.Management;
using Microsoft.SensorServices.Rfid.Dspi;

namespace Fennoro.BizTalk.RFID.REST.Resources
{
    public class BTSContext
    {
        /// <summary>
        /// The proxies are created once per BTSContext and shared by every member below. The
        /// process proxy serves process queries, the device proxy serves devices and groups, and
        /// the provider proxy serves providers.
        /// </summary>
        private ProcessManagerProxy rfProcessProxy;
        private DeviceManagerProxy rfDeviceProxy;
        private ProviderManagerProxy rfDeviceProviderProxy;

        /// <summary>
        /// DeviceGroups loads its children through this shared instance. The field is public and
        /// writable, so assigning another BTSContext redirects every lazy load made after that.
        /// </summary>
        public static BTSContext Current = new BTSContext();

        private static string host = "localhost";
        public BTSContext()
        {
            rfProcessProxy = new ProcessManagerProxy(host);
            rfDeviceProxy = new DeviceManagerProxy(host);
            rfDeviceProviderProxy = new ProviderManagerProxy(host);
        }

        /// <summary>
        /// Lists every process the server reports, pairing each name with the text of its
        /// ExecutionState. The list is rebuilt on each get, and a null answer from GetAllProcesses
        /// gives an empty list rather than null.
        /// </summary>
        public List<RFProcess> RFIDProcess
        {
            get
            {
                List<RFProcess> RFProcesses = new List<RFProcess>();

                string[] rfProcessList = rfProcessProxy.GetAllProcesses();
                if (rfProcessList != null)
                {
                    // Statuses are fetched for the full name array in one round trip and then
                    // matched back by name. The loop below therefore does not depend on the status
                    // array's order or length.
                    RfidProcessStatus[] rfProcessStatusList = rfProcessProxy.GetProcessStatus(rfProcessList);
                    foreach (string proName in rfProcessList)
                    {
                        // Stays empty when no status carries this name; if several match, the last
                        // one wins. Example: names A and B with a single status for A in state
                        // Running give (A, Running) and (B, empty).
                        string currStatus = "";
                        foreach (RfidProcessStatus rfProStatus in rfProcessStatusList)
                        {
                            // String == is an ordinal, case-sensitive comparison, so a status
                            // whose name differs only in case is not matched.
                            if (rfProStatus.Name == proName)
                                currStatus = rfProStatus.ExecutionState.ToString();
                        }
                        RFProcesses.Add(new RFProcess(proName, currStatus));
                    }

                }
                return RFProcesses;
            }
        }

        /// <summary>
        /// Gives the same list as RFIDProcess by the same steps, reading through the shared process
        /// proxy field.
        /// </summary>
        public List<RFProcess> GetRFProcess(ProcessManagerProxy btsrfProcess)
        {
            List<RFProcess> RFProcesses = new List<RFProcess>();

            string[] rfProcessList = rfProcessProxy.GetAllProcesses();
            if (rfProcessList != null)
            {
                RfidProcessStatus[] rfProcessStatusList = rfProcessProxy.GetProcessStatus(rfProcessList);
                foreach (string proName in rfProcessList)
                {
                    string currStatus = "";
                    foreach (RfidProcessStatus rfProStatus in rfProcessStatusList)
                    {
                        if (rfProStatus.Name == proName)
                            currStatus = rfProStatus.ExecutionState.ToString();
                    }
                    RFProcesses.Add(new RFProcess(proName, currStatus));
                }

            }
            return RFProcesses;
        }
        /// <summary>
        /// Builds the device list the same way as RFIDProcess, but the status text comes from
        /// ConnectionState.
        /// </summary>
        public List<Devices> RFIDDevices
        {
            get
            {
                List<Devices> RFDevices = new List<Devices>();

                var dds = rfDeviceProxy.GetAllDevices();

                if (dds != null)
                {
                    // GetAllDevices yields definitions, while GetDeviceStatus takes names, so the
                    // names are projected first. ToArray runs the deferred query once, so the same
                    // array feeds both the status call and the loop.
                    var ddsNames = from d in dds select d.Name;
                    string[] deviceNames = ddsNames.ToArray<string>();

                    DeviceStatus[] deviceStatusList = rfDeviceProxy.GetDeviceStatus(deviceNames);
                    foreach (string myDevName in deviceNames)
                    {
                        // Empty when no status matches the device name; otherwise the last match
                        // wins.
                        string currStatus = "";
                        foreach (DeviceStatus myDevStatus in deviceStatusList)
                        {
                            if (myDevStatus.Name == myDevName)
                                currStatus = myDevStatus.ConnectionState.ToString();
                        }
                        RFDevices.Add(new Devices(myDevName, currStatus));
                    }

                }
                return RFDevices;
            }
        }

        /// <summary>
        /// Same result as RFIDDevices, recomputed on each call through the shared device proxy.
        /// </summary>
        public List<Devices> GetRFDevices(DeviceManagerProxy btsrfDevices)
        {
            List<Devices> RFDevices = new List<Devices>();

            var dds = rfDeviceProxy.GetAllDevices();

            if (dds != null)
            {
                var ddsNames = from d in dds select d.Name;
                string[] deviceNames = ddsNames.ToArray<string>();

                DeviceStatus[] deviceStatusList = rfDeviceProxy.GetDeviceStatus(deviceNames);
                foreach (string myDevName in deviceNames)
                {
                    string currStatus = "";
                    foreach (DeviceStatus myDevStatus in deviceStatusList)
                    {
                        if (myDevStatus.Name == myDevName)
                            currStatus = myDevStatus.ConnectionState.ToString();
                    }
                    RFDevices.Add(new Devices(myDevName, currStatus));
                }

            }
            return RFDevices;
        }

        /// <summary>
        /// Lists the devices under the named group with their connection state;
        /// DeviceGroups.AllSubDevice calls it on first access. A null list from the server yields
        /// an empty result.
        /// </summary>
        public List<Devices> GetAllSubDevices(string btsrfGrpName)
        {
            List<Devices> SubDevices = new List<Devices>();

            
            // This call already returns names, so unlike RFIDDevices no projection is needed
            // before the status request.
            string[] myDeviceList = rfDeviceProxy.GetAllSubDevices(btsrfGrpName);

            if (myDeviceList != null)
            {
                DeviceStatus[] deviceStatusList = rfDeviceProxy.GetDeviceStatus(myDeviceList);
                foreach (string myDevName in myDeviceList)
                {
                    string currStatus = "";
                    foreach (DeviceStatus myDevStatus in deviceStatusList)
                    {
                        if (myDevStatus.Name == myDevName)
                            currStatus = myDevStatus.ConnectionState.ToString();
                    }
                    SubDevices.Add(new Devices(myDevName, currStatus));
                }

            }
            return SubDevices;
        }
        /// <summary>
        /// Returns the groups found beneath the group named RootDeviceGroup, keeping only name and
        /// description. Each DeviceGroups built here can later load its own children through
        /// Current.
        /// </summary>
        public List<DeviceGroups> RFIDDeviceGroups
        {
            get
            {
                List<DeviceGroups> RFDeviceGroups = new List<DeviceGroups>();

                Collection<Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition> myDeviceGroupList = rfDeviceProxy.GetAllSubDeviceGroups("RootDeviceGroup");

                if (myDeviceGroupList != null)
                {
                    foreach (Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition myDeviceGroup in myDeviceGroupList)
                    {
                        RFDeviceGroups.Add(new DeviceGroups(myDeviceGroup.Name, myDeviceGroup.Description));
                    }
                }
                return RFDeviceGroups;
            }
        }

        /// <summary>
        /// Same result as RFIDDeviceGroups, recomputed per call.
        /// </summary>
        public List<DeviceGroups> GetRFDeviceGroups(DeviceManagerProxy btsrfDevices)
        {
            List<DeviceGroups> RFDeviceGroups = new List<DeviceGroups>();

            Collection<Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition> myDeviceGroupList = rfDeviceProxy.GetAllSubDeviceGroups("RootDeviceGroup");

            if (myDeviceGroupList != null)
            {
                foreach (Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition myDeviceGroup in myDeviceGroupList)
                {
                    RFDeviceGroups.Add(new DeviceGroups(myDeviceGroup.Name, myDeviceGroup.Description));
                }
            }
            return RFDeviceGroups;
        }

        /// <summary>
        /// This overload also queries RootDeviceGroup, so it returns the same top-level groups as
        /// RFIDDeviceGroups.
        /// </summary>
        public List<DeviceGroups> GetRFDeviceSubGroups(DeviceManagerProxy btsrfDevices)
        {
            List<DeviceGroups> RFDeviceGroups = new List<DeviceGroups>();

            Collection<Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition> myDeviceGroupList = rfDeviceProxy.GetAllSubDeviceGroups("RootDeviceGroup");

            if (myDeviceGroupList != null)
            {
                foreach (Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition myDeviceGroup in myDeviceGroupList)
                {
                    RFDeviceGroups.Add(new DeviceGroups(myDeviceGroup.Name, myDeviceGroup.Description));
                }
            }
            return RFDeviceGroups;
        }
        /// <summary>
        /// Returns the child groups of the given group name; DeviceGroups.DeviceSubGroups uses it
        /// to walk the tree one level per access.
        /// </summary>
        public List<DeviceGroups> GetRFDeviceSubGroups(string btsrfDevicesGrp)
        {
            List<DeviceGroups> RFDeviceGroups = new List<DeviceGroups>();

            Collection<Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition> myDeviceGroupList = rfDeviceProxy.GetAllSubDeviceGroups(btsrfDevicesGrp);

            if (myDeviceGroupList != null)
            {
                foreach (Microsoft.SensorServices.Rfid.Design.DeviceGroupDefinition myDeviceGroup in myDeviceGroupList)
                {
                    RFDeviceGroups.Add(new DeviceGroups(myDeviceGroup.Name, myDeviceGroup.Description));
                }
            }
            return RFDeviceGroups;
        }
        /// <summary>
        /// Lists the providers currently loaded on the server. The dictionary key becomes the name,
        /// and the value supplies description, version and Id. Items follow the dictionary's
        /// enumeration order.
        /// </summary>
        public List<DeviceProviders> RFIDDeviceProviders
        {
            get
            {
                List<DeviceProviders> RFDeviceProviders = new List<DeviceProviders>();

                Dictionary<string, ProviderInformation> myProviderList = rfDeviceProviderProxy.ListLoadedProviders();

                if (myProviderList != null)
                {
                    foreach (KeyValuePair<string, ProviderInformation> myProvider in myProviderList)
                    {
                        RFDeviceProviders.Add(new DeviceProviders(myProvider.Key,myProvider.Value.Description, myProvider.Value.Version,myProvider.Value.Id));
                    }
                }
                return RFDeviceProviders;
            }
        }

        /// <summary>
        /// Same result as RFIDDeviceProviders, recomputed per call through the shared provider
        /// proxy.
        /// </summary>
        public List<DeviceProviders> GetRFDeviceProviders(ProviderManagerProxy btsrfDevices)
        {
            List<DeviceProviders> RFDeviceProviders = new List<DeviceProviders>();

            Dictionary<string, ProviderInformation> myProviderList = rfDeviceProviderProxy.ListLoadedProviders();

            if (myProviderList != null)
            {
                foreach (KeyValuePair<string, ProviderInformation> myProvider in myProviderList)
                {
                    RFDeviceProviders.Add(new DeviceProviders(myProvider.Key, myProvider.Value.Description, myProvider.Value.Version, myProvider.Value.Id));
                }
            }
            return RFDeviceProviders;
        }
    }
}

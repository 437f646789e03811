// Stand-in for the RFID server and its management proxies (Microsoft.SensorServices.Rfid): one
// in-memory server state per process, loaded once from RfidServer.xml beside this assembly and
// shared by every proxy, whatever host it names.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.SensorServices.Rfid.Design;
using Microsoft.SensorServices.Rfid.Dspi;
using Microsoft.SensorServices.Rfid.Runtime;

namespace Microsoft.SensorServices.Rfid.Management
{
    internal static class RfidServer
    {
        /// <summary>
        /// Process, DeviceGroup (with nested groups and Device elements) and Provider elements.
        /// Every access locks it.
        /// </summary>
        internal static readonly XElement State = XDocument.Load(Path.Combine(Path.GetDirectoryName(typeof(RfidServer).Assembly.Location), "RfidServer.xml")).Root;

        /// <summary>
        /// The element of that kind and name anywhere in the state; an unknown name throws.
        /// </summary>
        internal static XElement Find(string kind, string name)
        {
            XElement element = State.Descendants(kind).FirstOrDefault(e => (string)e.Attribute("Name") == name);
            if (element == null)
                throw new ArgumentException(kind + " '" + name + "' is not known to the RFID server.");
            return element;
        }

        internal static T[] Select<T>(Func<XElement, IEnumerable<XElement>> elements, Func<XElement, T> convert)
        {
            lock (State)
                return elements(State).Select(convert).ToArray();
        }

        internal static void SetState(string kind, string name, object state)
        {
            lock (State)
                Find(kind, name).SetAttributeValue("State", state);
        }

        internal static TEnum StateOf<TEnum>(XElement element)
        {
            return (TEnum)Enum.Parse(typeof(TEnum), (string)element.Attribute("State"));
        }
    }

    public class ProcessManagerProxy
    {
        public ProcessManagerProxy(string host)
        {
        }

        public string[] GetAllProcesses()
        {
            return RfidServer.Select(s => s.Elements("Process"), e => (string)e.Attribute("Name"));
        }

        public RfidProcessStatus[] GetProcessStatus(string[] processNames)
        {
            return RfidServer.Select(s => processNames.Select(n => RfidServer.Find("Process", n)),
                e => new RfidProcessStatus { Name = (string)e.Attribute("Name"), ExecutionState = RfidServer.StateOf<ProcessExecutionState>(e) });
        }

        public void StartProcess(string processName)
        {
            RfidServer.SetState("Process", processName, ProcessExecutionState.Started);
        }

        /// <summary>
        /// Nothing runs inside a process here, so a forced stop is the same as any other.
        /// </summary>
        public void StopProcess(string processName, bool force)
        {
            RfidServer.SetState("Process", processName, ProcessExecutionState.Stopped);
        }
    }

    public class DeviceManagerProxy
    {
        public DeviceManagerProxy(string host)
        {
        }

        public DeviceDefinition[] GetAllDevices()
        {
            return RfidServer.Select(s => s.Descendants("Device"), e => new DeviceDefinition { Name = (string)e.Attribute("Name") });
        }

        public DeviceStatus[] GetDeviceStatus(string[] deviceNames)
        {
            return RfidServer.Select(s => deviceNames.Select(n => RfidServer.Find("Device", n)),
                e => new DeviceStatus { Name = (string)e.Attribute("Name"), ConnectionState = RfidServer.StateOf<DeviceConnectionState>(e) });
        }

        /// <summary>
        /// Names of the devices directly in the group.
        /// </summary>
        public string[] GetAllSubDevices(string deviceGroupName)
        {
            return RfidServer.Select(s => RfidServer.Find("DeviceGroup", deviceGroupName).Elements("Device"), e => (string)e.Attribute("Name"));
        }

        /// <summary>
        /// The groups directly in the group.
        /// </summary>
        public Collection<DeviceGroupDefinition> GetAllSubDeviceGroups(string deviceGroupName)
        {
            return new Collection<DeviceGroupDefinition>(RfidServer.Select(s => RfidServer.Find("DeviceGroup", deviceGroupName).Elements("DeviceGroup"),
                e => new DeviceGroupDefinition { Name = (string)e.Attribute("Name"), Description = (string)e.Attribute("Description") }));
        }

        public void EnableDevice(string deviceName)
        {
            RfidServer.SetState("Device", deviceName, DeviceConnectionState.Started);
        }

        public void DisableDevice(string deviceName)
        {
            RfidServer.SetState("Device", deviceName, DeviceConnectionState.Disabled);
        }
    }

    public class ProviderManagerProxy
    {
        public ProviderManagerProxy(string host)
        {
        }

        /// <summary>
        /// Loaded providers by name.
        /// </summary>
        public Dictionary<string, ProviderInformation> ListLoadedProviders()
        {
            return RfidServer.Select(s => s.Elements("Provider"), e => new KeyValuePair<string, ProviderInformation>((string)e.Attribute("Name"),
                new ProviderInformation { Id = (string)e.Attribute("Id"), Description = (string)e.Attribute("Description"), Version = (string)e.Attribute("Version") }))
                .ToDictionary(p => p.Key, p => p.Value);
        }
    }
}

/*
 * Tests the RFID REST resources read through BTSContext.Current against a fixed set of processes,
 * devices, device groups and providers. The toggle tests change the shared state of
 * FennoroRFIDDemoProcess and ML000HH01 but toggle twice, so both end where they began. That keeps
 * the listing tests' expected Started states true whatever order the tests run in.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Fennoro.BizTalk.RFID.REST.Resources;

namespace Fennoro.Tests
{
    [TestClass]
    public class RfidResourcesTests
    {
        [TestMethod]
        public void ProcessesAreListedWithTheirExecutionState()
        {
            // ToDictionary throws if two processes share an ID, and Status is compared as a
            // string.
            var processes = BTSContext.Current.RFIDProcess.ToDictionary(p => p.ID, p => p.Status);
            Assert.AreEqual("Started", processes["FennoroRFIDDemoProcess"]);
            Assert.AreEqual("Stopped", processes["FennoroShippingProcess"]);
        }

        [TestMethod]
        public void DevicesAreListedWithTheirConnectionState()
        {
            var devices = BTSContext.Current.RFIDDevices.ToDictionary(d => d.ID, d => d.Status);
            Assert.AreEqual(4, devices.Count);
            Assert.AreEqual("Started", devices["ML000HH01"]);
            Assert.AreEqual("Disabled", devices["ST000SH01"]);
        }

        [TestMethod]
        public void GroupTreeIsReachedThroughSubGroupsAndSubDevices()
        {
            var groups = BTSContext.Current.RFIDDeviceGroups;
            // Only the two top-level groups are expected; DockDoors is reached only as a subgroup
            // of Warehouse.
            CollectionAssert.AreEqual(new[] { "Warehouse: Warehouse readers", "Store: Store shelf readers" }, groups.Select(g => g.ID + ": " + g.Description).ToArray());
            // AllSubDevice holds only devices directly in the group, so DockDoors' two devices are
            // not included.
            CollectionAssert.AreEqual(new[] { "ML000HH01 Started" }, groups[0].AllSubDevice.Select(d => d.Name + " " + d.Status).ToArray());
            DeviceGroups dockDoors = groups[0].DeviceSubGroups.Single();
            Assert.AreEqual("DockDoors", dockDoors.Name);
            Assert.AreEqual(0, dockDoors.DeviceSubGroups.Count());
            CollectionAssert.AreEqual(new[] { "DD000PT01 Disabled", "DD000PT02 Started" }, dockDoors.AllSubDevice.Select(d => d.Name + " " + d.Status).ToArray());
        }

        [TestMethod]
        public void ProvidersAreListedWithNameIdDescriptionAndVersion()
        {
            DeviceProviders provider = BTSContext.Current.RFIDDeviceProviders.Single(p => p.Name == "FennoroLLRPProvider");
            Assert.AreEqual("Fennoro.Rfid.Providers.Llrp LLRP readers 1.2.0.0", provider.ID + " " + provider.Description + " " + provider.Version);
            // Exactly two providers are expected in total.
            Assert.AreEqual(2, BTSContext.Current.RFIDDeviceProviders.Count);
        }

        /// <summary>
        /// The resource's UpdateUnderlyingObject returns the status from before the change: a
        /// Started process returns "Started" and is then Stopped.
        /// </summary>
        private static object Toggle(IUpdatableResource resource)
        {
            resource.UpdateResource("Status", "Toggle");
            return resource.UpdateUnderlyingObject(resource);
        }

        [TestMethod]
        public void UpdatingAProcessStopsAStartedOneAndStartsAnyOther()
        {
            // Each call reads the process again, so the assertions see the stored state rather
            // than the resource object just updated.
            Func<RFProcess> demo = () => BTSContext.Current.RFIDProcess.Single(p => p.Name == "FennoroRFIDDemoProcess");
            Assert.AreEqual("Started", Toggle(demo()));
            Assert.AreEqual("Stopped", demo().Status);
            // The second toggle returns "Stopped" and restarts the process, restoring its initial
            // state.
            Assert.AreEqual("Stopped", Toggle(demo()));
            Assert.AreEqual("Started", demo().Status);
        }

        [TestMethod]
        public void UpdatingADeviceDisablesAStartedOneAndEnablesAnyOther()
        {
            Func<Devices> device = () => BTSContext.Current.RFIDDevices.Single(d => d.Name == "ML000HH01");
            // ML000HH01 starts out Started, and after two toggles it is Started again, as the
            // listing and group tests expect.
            Assert.AreEqual("Started", Toggle(device()));
            Assert.AreEqual("Disabled", device().Status);
            Assert.AreEqual("Disabled", Toggle(device()));
            Assert.AreEqual("Started", device().Status);
        }
    }
}

/*
 * MSTest tests that set the status of one named RFID device and one named RFID process on a
 * service running at localhost. Two tests go through the generated context: they query the entity
 * by name, change Status, mark it modified and save it in a single batch. The other two tests call
 * service operations, passing the name and value in the query string, and post to each operation
 * twice. None of the tests asserts a result.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Fennoro.BizTalk.RFID.REST.Test.ServiceReference1;
using System.Net;
using System.IO;

namespace Fennoro.BizTalk.RFID.REST.Test
{
    /// <summary>
    /// Summary description for UnitTest1
    /// </summary>
    [TestClass]
    public class UnitTest1
    {
        /// <summary>
        /// MSTest creates a new class instance for each test, so each test gets its own context
        /// with no entities tracked from other tests.
        /// </summary>
        private BTSRFIDManagementServiceContext Context = new BTSRFIDManagementServiceContext(new Uri("http://localhost/BTSRFIDDataServices/BTSRFIDManagementService.svc/"));

        public UnitTest1()
        {
            
        }

        private TestContext testContextInstance;

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        [TestMethod]
        public void UpdateRFIDDevices()
        {
            // Where plus FirstOrDefault becomes a filtered request to the Devices set; if no
            // device is named "ML000HH01", the result is null and the test changes nothing.
            var device1 = this.Context.Devices.Where(a => a.Name.Equals("ML000HH01")).FirstOrDefault();
            if (device1 != null)
            {
                device1.Status = "Enable";
                // UpdateObject marks the tracked entity as modified; without it, SaveChanges would
                // have no pending change to send for the new Status.
                this.Context.UpdateObject(device1);
                this.Context.SaveChanges(System.Data.Services.Client.SaveChangesOptions.Batch);
            }
        }

        [TestMethod]
        public void UpdateRFIDProcess()
        {
            var process = this.Context.RFProcess.Where(a => a.Name.Equals("FennoroRFIDDemoProcess")).FirstOrDefault();
            if (process != null)
            {
                process.Status = "Start";
                this.Context.UpdateObject(process);
                this.Context.SaveChanges(System.Data.Services.Client.SaveChangesOptions.Batch);
            }


        }

        [TestMethod]
        public void TestMethodDevice()
        {
            string device = "ML000HH01";
            string value = "Enable";
            // Values are joined with no escaping, giving "Name='ML000HH01'&objectValue='Enable'";
            // the single quotes are part of each argument.
            string parameters = "Name='" + device + "'&" + "objectValue='" + value + "'";
            var uri = "http://localhost/BTSRFIDDataServices/BTSRFIDManagementService.svc/UpdateRFIDDevice?" + parameters;

            //consumo
            WebClient webClient = new WebClient();
            webClient.Headers["Content-Type"] = "application/xml";


            // UploadString posts an empty body with the XML content type, and the same operation
            // is then posted again below through HttpWebRequest without that header.
            webClient.UploadString(uri, string.Empty);


            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "POST";
            // GetResponse throws a WebException on an error status, which fails the test; Close
            // releases the connection.
            var httpResponse = (HttpWebResponse)request.GetResponse();
            httpResponse.Close();
        }

        [TestMethod]
        public void TestMethodProcess()
        {
            string process = "FennoroRFIDDemoProcess";
            string value = "Disable";
            string parameters = "Name='" + process + "'&" + "objectValue='" + value + "'";
            var uri = "http://localhost/BTSRFIDDataServices/BTSRFIDManagementService.svc/UpdateRFIDProcess?" + parameters;

            //consumo
            WebClient webClient = new WebClient();
            webClient.Headers["Content-Type"] = "application/xml";


            // As in TestMethodDevice, the operation is posted twice, here with "Disable" as the
            // value.
            webClient.UploadString(uri, string.Empty);

            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = "POST";
            var httpResponse = (HttpWebResponse)request.GetResponse();
            httpResponse.Close();
        }
    }
}

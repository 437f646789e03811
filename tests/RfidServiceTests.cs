using System.Net;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fennoro.Tests
{
    /// <summary>
    /// Calls the RFID service of the running host.
    /// </summary>
    [TestClass]
    public class RfidServiceTests
    {
        private const string Service = "http://localhost/BTSRFIDDataServices/BTSRFIDManagementService.svc/";

        [TestMethod]
        public void OperationsAnswerNotFoundForAnUnknownName()
        {
            foreach (string operation in new[] { "UpdateRFIDDevice", "UpdateRFIDProcess" })
            {
                WebException error = Assert.ThrowsExactly<WebException>(() => new WebClient().UploadString(Service + operation + "?Name='NoSuchName'&objectValue='Enable'", ""));
                Assert.AreEqual(HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode, operation);
            }
        }
    }
}

/*
 * Sends raw HTTP POSTs to the RFID and BRE data services on localhost and checks only the status
 * code of each reply. Post returns the code for both success and error replies, so each test can
 * assert an expected failure such as 404 or 500.
 */
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fennoro.Tests
{
    /// <summary>
    /// Calls the services of the running Fennoro.DataServices host.
    /// </summary>
    [TestClass]
    public class HostedServiceTests
    {
        private const string RfidService = "http://localhost/BTSRFIDDataServices/BTSRFIDManagementService.svc/";

        private const string BreService = "http://localhost/BREDataServices/BREManagementService.svc/";

        private static HttpStatusCode Post(string url, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // The Atom content type matches the entry that PostFact builds.
            request.ContentType = "application/atom+xml";
            byte[] content = Encoding.UTF8.GetBytes(body);
            // The body is written and the request stream closed before GetResponse is called.
            using (Stream stream = request.GetRequestStream())
                stream.Write(content, 0, content.Length);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    return response.StatusCode;
            }
            catch (WebException e)
            {
                // HttpWebRequest throws WebException for error statuses such as 404 and 500, so
                // the code is read from the response carried by the exception.
                return ((HttpWebResponse)e.Response).StatusCode;
            }
        }

        [TestMethod]
        public void RfidOperationsAnswerNotFoundForAnUnknownName()
        {
            // The name and new value are passed as quoted query parameters with an empty body, and
            // each operation must answer 404 for a name that does not exist.
            foreach (string operation in new[] { "UpdateRFIDDevice", "UpdateRFIDProcess" })
                Assert.AreEqual(HttpStatusCode.NotFound, Post(RfidService + operation + "?Name='NoSuchName'&objectValue='Enable'", ""), operation);
        }

        private static HttpStatusCode PostFact(string policy, string factInstance)
        {
            // Builds an Atom entry in the data services format. SecurityElement.Escape turns the
            // order XML into text inside FactInstance instead of child elements.
            return Post(BreService + "Facts", "<entry xmlns=\"http://www.w3.org/2005/Atom\" xmlns:d=\"http://schemas.microsoft.com/ado/2007/08/dataservices\""
                + " xmlns:m=\"http://schemas.microsoft.com/ado/2007/08/dataservices/metadata\"><content type=\"application/xml\"><m:properties><d:ID>" + policy
                + "</d:ID><d:FactType>Fennoro.Schemas.Order</d:FactType><d:FactInstance>" + SecurityElement.Escape(factInstance) + "</d:FactInstance></m:properties></content></entry>");
        }

        [TestMethod]
        public void PostingAFactExecutesItsPolicyOrAnswersTheFailure()
        {
            // Created is the reply to a successful insert.
            Assert.AreEqual(HttpStatusCode.Created, PostFact("OrderApproval", "<Order><Total>250</Total><Status>New</Status></Order>"));
            // Over HTTP, the ArgumentException that the in-process call returns for an unknown
            // policy surfaces as a 500.
            Assert.AreEqual(HttpStatusCode.InternalServerError, PostFact("NoSuchPolicy", "<Order/>"));
        }
    }
}

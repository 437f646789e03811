/*
 * Opens a data service host for each of two service types at its own local address and prints each
 * one, then keeps the process alive so both go on answering requests.
 */
using System;
using System.Data.Services;
using System.Threading;

namespace Fennoro.DataServices
{
    /// <summary>
    /// Hosts the REST data services until the process is killed.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Host(typeof(BTSRFIDManagementService), "http://localhost/BTSRFIDDataServices/BTSRFIDManagementService.svc/");
            // This address uses the same port as the first one, so this host shares the listener
            // that the first one opened.
            Host(typeof(BREManagementService), "http://localhost/BREDataServices/BREManagementService.svc/");
            // The hosts serve on background threads, so returning from Main would end them.
            Thread.Sleep(Timeout.Infinite);
        }

        private static void Host(Type serviceType, string address)
        {
            new DataServiceHost(serviceType, new[] { new Uri(address) }).Open();
            Console.WriteLine(serviceType.Name + " at " + address);
        }
    }
}

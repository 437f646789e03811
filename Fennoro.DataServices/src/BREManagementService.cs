/*
 * Serves the rule store's policies and facts as a data service, opening every entity set and
 * service operation with full rights.
 */
using System.Data.Services;

namespace Fennoro.DataServices
{
    public class BREManagementService : DataService<BREManagementServiceContext>
    {
        public static void InitializeService(IDataServiceConfiguration config)
        {
            config.SetEntitySetAccessRule("*", EntitySetRights.All);
            config.SetServiceOperationAccessRule("*", ServiceOperationRights.All);
        }
    }
}

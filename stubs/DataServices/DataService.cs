// Stand-in for the WCF Data Services server runtime (System.Data.Services), which Mono ships only
// as shells that throw: the members the project calls, serving OData V1 Atom over HTTP.
using System.Collections.Generic;
using System.Linq;

namespace System.Data.Services
{
    public enum EntitySetRights
    {
        None,
        All
    }

    public enum ServiceOperationRights
    {
        None,
        All
    }

    public interface IDataServiceConfiguration
    {
        void SetEntitySetAccessRule(string name, EntitySetRights rights);

        void SetServiceOperationAccessRule(string name, ServiceOperationRights rights);
    }

    /// <summary>
    /// What the runtime calls on a data source that implements it to change its resources.
    /// </summary>
    public interface IUpdatable
    {
        object CreateResource(string containerName, string fullTypeName);

        object GetResource(IQueryable query, string fullTypeName);

        void SetValue(object targetResource, string propertyName, object propertyValue);

        void SaveChanges();

        object ResolveResource(object resource);
    }

    /// <summary>
    /// An error that the service answers with the given HTTP status.
    /// </summary>
    public class DataServiceException : InvalidOperationException
    {
        public DataServiceException(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }

    /// <summary>
    /// Access rules by set or operation name; "*" stands for every name without a rule of its own.
    /// </summary>
    internal class DataServiceConfiguration : IDataServiceConfiguration
    {
        private readonly Dictionary<string, bool> sets = new Dictionary<string, bool>();

        private readonly Dictionary<string, bool> operations = new Dictionary<string, bool>();

        public void SetEntitySetAccessRule(string name, EntitySetRights rights)
        {
            sets[name] = rights != EntitySetRights.None;
        }

        public void SetServiceOperationAccessRule(string name, ServiceOperationRights rights)
        {
            operations[name] = rights != ServiceOperationRights.None;
        }

        internal bool IsSetOpen(string name)
        {
            return IsOpen(sets, name);
        }

        internal bool IsOperationOpen(string name)
        {
            return IsOpen(operations, name);
        }

        private static bool IsOpen(Dictionary<string, bool> rules, string name)
        {
            bool open;
            return (rules.TryGetValue(name, out open) || rules.TryGetValue("*", out open)) && open;
        }
    }

    internal interface IRequestHandler
    {
        Response ProcessRequest(Request request, Uri serviceRoot, DataServiceConfiguration configuration);
    }

    /// <summary>
    /// A data service over the entity sets of T: its public IQueryable properties. Public methods
    /// marked WebGet or WebInvoke are its service operations.
    /// </summary>
    public class DataService<T> : IRequestHandler
    {
        /// <summary>
        /// The data source of the request being served; each request gets a new one.
        /// </summary>
        protected T CurrentDataSource { get; private set; }

        Response IRequestHandler.ProcessRequest(Request request, Uri serviceRoot, DataServiceConfiguration configuration)
        {
            CurrentDataSource = (T)Activator.CreateInstance(typeof(T));
            return new RequestProcessor(this, CurrentDataSource, configuration, serviceRoot).Process(request);
        }
    }
}

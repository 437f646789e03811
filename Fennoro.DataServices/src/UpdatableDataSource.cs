using System;
using System.Collections.Generic;
using System.Data.Services;
using System.Linq;
using Fennoro.BizTalk.RFID.REST.Resources;

namespace Fennoro.DataServices
{
    /// <summary>
    /// IUpdatable over the resources' own IUpdatableResource, shared by the data sources: values
    /// go to UpdateResource, and saving hands each tracked resource to UpdateUnderlyingObject.
    /// </summary>
    public abstract class UpdatableDataSource : IUpdatable
    {
        private readonly List<IUpdatableResource> tracked = new List<IUpdatableResource>();

        /// <summary>
        /// A new resource of the set's entity type.
        /// </summary>
        public object CreateResource(string containerName, string fullTypeName)
        {
            return Track(Activator.CreateInstance(GetType().GetProperty(containerName).PropertyType.GetGenericArguments()[0]));
        }

        public object GetResource(IQueryable query, string fullTypeName)
        {
            object resource = query.Cast<object>().FirstOrDefault();
            if (resource == null)
                throw new DataServiceException(404, "No " + fullTypeName + " matches the request.");
            return Track(resource);
        }

        public void SetValue(object targetResource, string propertyName, object propertyValue)
        {
            ((IUpdatableResource)targetResource).UpdateResource(propertyName, propertyValue);
        }

        /// <summary>
        /// Applies every tracked resource; one whose update returns an Exception fails the save
        /// with it.
        /// </summary>
        public void SaveChanges()
        {
            try
            {
                foreach (IUpdatableResource resource in tracked)
                {
                    Exception error = resource.UpdateUnderlyingObject(resource) as Exception;
                    if (error != null)
                        throw error;
                }
            }
            finally
            {
                tracked.Clear();
            }
        }

        public object ResolveResource(object resource)
        {
            return resource;
        }

        private object Track(object resource)
        {
            tracked.Add((IUpdatableResource)resource);
            return resource;
        }
    }
}

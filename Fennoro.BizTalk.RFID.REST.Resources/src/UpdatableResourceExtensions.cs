using System.Reflection;

namespace Fennoro.BizTalk.RFID.REST.Resources
{
    public static class UpdatableResourceExtensions
    {
        /// <summary>
        /// Sets the resource's public property of that name when it has a setter; read-only and
        /// unknown properties are left as they are.
        /// </summary>
        public static void Update(this IUpdatableResource resource, string propertyName, object value)
        {
            PropertyInfo property = resource.GetType().GetProperty(propertyName);
            if (property != null && property.CanWrite)
                property.SetValue(resource, value, null);
        }
    }
}

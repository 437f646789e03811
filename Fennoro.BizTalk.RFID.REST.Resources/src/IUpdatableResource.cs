/*
 * Contract for resources that take property updates and apply them to the server.
 */
namespace Fennoro.BizTalk.RFID.REST.Resources
{
    public interface IUpdatableResource
    {
        void UpdateResource(string propertyName, object value);

        object UpdateUnderlyingObject(object baseObject);
    }
}

namespace Fennoro.SOA.ESB.Extensions.Resolvers.Bre
{
    using System; using System.Runtime.Serialization;
    /// <summary>
    /// Serializable exception raised when a business rules policy cannot be found. Only a message
    /// is accepted, so the caller must put the policy identification into the message text; the
    /// protected constructor restores it when the exception is deserialized.
    /// </summary>
    [Serializable] public class PolicyNotFoundException : Exception { public PolicyNotFoundException(string message) : base(message) { } protected PolicyNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { } }
}

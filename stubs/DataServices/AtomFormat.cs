// Part of the WCF Data Services runtime stand-in: the OData V1 Atom payloads (service document,
// feeds, entries, values, errors) and URI literals.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace System.Data.Services
{
    internal partial class RequestProcessor
    {
        private static readonly XNamespace Atom = "http://www.w3.org/2005/Atom";

        private static readonly XNamespace App = "http://www.w3.org/2007/app";

        private static readonly XNamespace D = "http://schemas.microsoft.com/ado/2007/08/dataservices";

        private static readonly XNamespace M = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

        /// <summary>
        /// There is no entry for byte arrays, so a byte[] property is neither primitive nor
        /// navigation here and is left out of entries, unlike WCF Data Services, which writes it as
        /// Edm.Binary.
        /// </summary>
        private static readonly Dictionary<Type, string> EdmTypes = new Dictionary<Type, string>
        {
            { typeof(bool), "Edm.Boolean" }, { typeof(byte), "Edm.Byte" }, { typeof(DateTime), "Edm.DateTime" },
            { typeof(decimal), "Edm.Decimal" }, { typeof(double), "Edm.Double" }, { typeof(float), "Edm.Single" },
            { typeof(Guid), "Edm.Guid" }, { typeof(short), "Edm.Int16" }, { typeof(int), "Edm.Int32" }, { typeof(long), "Edm.Int64" }
        };

        private static bool IsPrimitive(Type type)
        {
            return type == typeof(string) || EdmTypes.ContainsKey(Nullable.GetUnderlyingType(type) ?? type);
        }

        /// <summary>
        /// T of the IEnumerable&lt;T&gt; that the type is or implements; null for strings and others.
        /// </summary>
        private static Type ElementType(Type type)
        {
            if (type == typeof(string))
                return null;
            Type enumerable = new[] { type }.Concat(type.GetInterfaces()).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : null;
        }

        private static IEnumerable<PropertyInfo> PrimitiveProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetGetMethod() != null && p.GetIndexParameters().Length == 0 && IsPrimitive(p.PropertyType));
        }

        private static IEnumerable<PropertyInfo> NavigationProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p =>
            {
                Type element = ElementType(p.PropertyType);
                return p.GetGetMethod() != null && element != null && element.IsClass && element != typeof(string);
            });
        }

        /// <summary>
        /// The key is read only from a property named ID, unlike the WCF Data Services reflection
        /// provider, which also takes a DataServiceKeyAttribute key or a property named after the
        /// type plus ID.
        /// </summary>
        private static string KeyOf(object entity)
        {
            return Convert.ToString(entity.GetType().GetProperty("ID").GetValue(entity, null), CultureInfo.InvariantCulture);
        }

        private static string KeyPart(string key)
        {
            return "('" + Uri.EscapeDataString(key.Replace("'", "''")) + "')";
        }

        /// <summary>
        /// A URI literal: 'text' (with '' for a quote), null, or a bare number or true/false.
        /// </summary>
        private static object ParseLiteral(string literal, Type type)
        {
            // Prefixed and suffixed literals such as guid'…', datetime'…' or 5L are not recognised
            // here and give 400, unlike WCF Data Services, which parses them; a quoted literal is
            // accepted for any type.
            string text = literal.Trim();
            if (text == "null")
                return null;
            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
                text = text.Substring(1, text.Length - 2).Replace("''", "'");
            return FromText(text, type);
        }

        private static object FromText(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (type == typeof(DateTime))
                    return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
                if (type == typeof(Guid))
                    return new Guid(text);
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                throw new DataServiceException(400, "'" + text + "' is not a valid " + type.Name + ".");
            }
        }

        private static string ToText(object value)
        {
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            if (value is bool)
                return (bool)value ? "true" : "false";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static XElement Value(XName name, Type type, object value, bool topLevel = false)
        {
            string edmType;
            return new XElement(name,
                topLevel ? new XAttribute(XNamespace.Xmlns + "m", M) : null,
                EdmTypes.TryGetValue(Nullable.GetUnderlyingType(type) ?? type, out edmType) ? new XAttribute(M + "type", edmType) : null,
                value == null ? new XAttribute(M + "null", "true") : null,
                value == null ? null : ToText(value));
        }

        private static string Updated()
        {
            return XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc);
        }

        /// <summary>
        /// An entry at the path (relative to the service root) that identifies and edits it;
        /// navigation properties are links, read only when a URL follows them.
        /// </summary>
        private XElement Entry(object entity, string path)
        {
            Type type = entity.GetType();
            return new XElement(Atom + "entry",
                new XElement(Atom + "id", root.AbsoluteUri + path),
                new XElement(Atom + "title", new XAttribute("type", "text")),
                new XElement(Atom + "updated", Updated()),
                new XElement(Atom + "author", new XElement(Atom + "name")),
                new XElement(Atom + "link", new XAttribute("rel", "edit"), new XAttribute("title", type.Name), new XAttribute("href", path)),
                NavigationProperties(type).Select(p => new XElement(Atom + "link",
                    new XAttribute("rel", D.NamespaceName + "/related/" + p.Name), new XAttribute("type", "application/atom+xml;type=feed"),
                    new XAttribute("title", p.Name), new XAttribute("href", path + "/" + p.Name))),
                new XElement(Atom + "category", new XAttribute("term", type.FullName), new XAttribute("scheme", D.NamespaceName + "/scheme")),
                new XElement(Atom + "content", new XAttribute("type", "application/xml"),
                    new XElement(M + "properties", PrimitiveProperties(type).Select(p => Value(D + p.Name, p.PropertyType, p.GetValue(entity, null))))));
        }

        private XElement Feed(IEnumerable<object> entities, string title, string path)
        {
            return new XElement(Atom + "feed",
                new XElement(Atom + "title", new XAttribute("type", "text"), title),
                new XElement(Atom + "id", root.AbsoluteUri + path),
                new XElement(Atom + "updated", Updated()),
                new XElement(Atom + "link", new XAttribute("rel", "self"), new XAttribute("title", title), new XAttribute("href", path)),
                entities.Select(e => Entry(e, path + KeyPart(KeyOf(e)))));
        }

        private Response AtomResponse(int status, XElement feedOrEntry, string location = null)
        {
            feedOrEntry.Add(new XAttribute(XNamespace.Xml + "base", root.AbsoluteUri), new XAttribute(XNamespace.Xmlns + "d", D),
                new XAttribute(XNamespace.Xmlns + "m", M), new XAttribute("xmlns", Atom));
            return new Response(status, "application/atom+xml;charset=utf-8", XmlDocumentText(feedOrEntry)) { Location = location };
        }

        /// <summary>
        /// The sets that the access rules open.
        /// </summary>
        private string ServiceDocument()
        {
            return XmlDocumentText(new XElement(App + "service",
                new XAttribute(XNamespace.Xml + "base", root.AbsoluteUri), new XAttribute("xmlns", App), new XAttribute(XNamespace.Xmlns + "atom", Atom),
                new XElement(App + "workspace", new XElement(Atom + "title", "Default"),
                    EntitySets().Select(s => new XElement(App + "collection", new XAttribute("href", s.Name), new XElement(Atom + "title", s.Name))))));
        }

        private static string ErrorDocument(string message)
        {
            return XmlDocumentText(new XElement(M + "error", new XAttribute(XNamespace.Xmlns + "m", M),
                new XElement(M + "code"), new XElement(M + "message", new XAttribute(XNamespace.Xml + "lang", "en-US"), message)));
        }

        private static string XmlDocumentText(XElement element)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\n" + element;
        }
    }
}

// Stand-in for the XLANG/s base types (Microsoft.XLANGs.BaseTypes) that compiled schema classes
// derive from and are marked with; only the members those classes use.
using System;
using System.IO;
using System.Xml.Schema;

namespace Microsoft.XLANGs.BaseTypes
{
    public abstract class SchemaBase
    {
        /// <summary>
        /// The XSD text of the schema.
        /// </summary>
        public abstract string XmlContent { get; }

        /// <summary>
        /// Names of the schema's root elements.
        /// </summary>
        public abstract string[] RootNodes { get; }

        /// <summary>
        /// Where the derived class keeps the parsed schema.
        /// </summary>
        protected abstract object RawSchema { get; set; }

        /// <summary>
        /// XmlContent parsed on first read and kept in RawSchema.
        /// </summary>
        public XmlSchema Schema
        {
            get
            {
                if (RawSchema == null)
                    RawSchema = XmlSchema.Read(new StringReader(XmlContent), null);
                return (XmlSchema)RawSchema;
            }
        }
    }

    public enum SchemaTypeEnum
    {
        Property
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SchemaTypeAttribute : Attribute
    {
        public SchemaTypeAttribute(SchemaTypeEnum type)
        {
            Type = type;
        }

        public SchemaTypeEnum Type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class SchemaReferenceAttribute : Attribute
    {
        public SchemaReferenceAttribute(string reference, Type type)
        {
            Reference = reference;
            Type = type;
        }

        public string Reference { get; private set; }

        public Type Type { get; private set; }
    }
}

using System;
using System.Linq;
using System.Xml.Schema;
using Microsoft.XLANGs.BaseTypes;
using Fennoro.SOA.ESB.Extensions.AdapterProviders.HTTP.Schemas;
using Fennoro.SOA.ESB.Extensions.AdapterProviders.MSMQ.Schemas;

namespace Fennoro.SOA.ESB.Extensions.Example
{
    /// <summary>
    /// Prints each property schema's target namespace and root nodes; a root node that the schema
    /// does not declare is marked.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            foreach (SchemaBase propertySchema in new SchemaBase[] { new bts_http_properties(), new MSMQPropertySchema() })
            {
                XmlSchema schema = propertySchema.Schema;
                Console.WriteLine("{0}: {1}", propertySchema.GetType().Name, schema.TargetNamespace);
                foreach (string rootNode in propertySchema.RootNodes)
                {
                    bool declared = schema.Items.OfType<XmlSchemaElement>().Any(e => e.Name == rootNode);
                    Console.WriteLine("  {0}{1}", rootNode, declared ? "" : " (not declared in the schema)");
                }
            }
        }
    }
}

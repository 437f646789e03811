/*
 * For the HTTP and MSMQ property schema classes, parses each XSD through SchemaBase.Schema and
 * compiles it in an XmlSchemaSet, which throws on an invalid schema. It then checks that RootNodes
 * lists the top-level elements in declaration order.
 */
using System.Linq;
using System.Xml.Schema;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.XLANGs.BaseTypes;
using Fennoro.SOA.ESB.Extensions.AdapterProviders.HTTP.Schemas;
using Fennoro.SOA.ESB.Extensions.AdapterProviders.MSMQ.Schemas;

namespace Fennoro.Tests
{
    [TestClass]
    public class PropertySchemaTests
    {
        [TestMethod]
        public void EachSchemaCompilesAndItsRootNodesAreItsElementsInOrder()
        {
            foreach (SchemaBase propertySchema in new SchemaBase[] { new bts_http_properties(), new MSMQPropertySchema() })
            {
                XmlSchemaSet set = new XmlSchemaSet();
                set.Add(propertySchema.Schema);
                set.Compile();
                // Items keeps top-level items in document order, and OfType drops anything that is
                // not an element declaration.
                string[] declared = propertySchema.Schema.Items.OfType<XmlSchemaElement>().Select(e => e.Name).ToArray();
                CollectionAssert.AreEqual(declared, propertySchema.RootNodes, propertySchema.GetType().Name);
            }
        }
    }
}

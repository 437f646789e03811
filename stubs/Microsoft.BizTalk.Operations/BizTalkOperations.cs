// Stand-in for the BizTalk management database API (Microsoft.BizTalk.Operations): the
// service instances come from BizTalkMgmtDb.xml beside this assembly instead of a database.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Microsoft.BizTalk.Operations
{
    public class BizTalkOperations
    {
        /// <summary>
        /// One Instance per Instance element of BizTalkMgmtDb.xml, read at each call.
        /// </summary>
        public IEnumerable GetServiceInstances()
        {
            XmlDocument database = new XmlDocument();
            database.Load(Path.Combine(Path.GetDirectoryName(typeof(BizTalkOperations).Assembly.Location), "BizTalkMgmtDb.xml"));
            List<Instance> instances = new List<Instance>();
            foreach (XmlElement element in database.DocumentElement.SelectNodes("Instance"))
                instances.Add(new Instance(new Guid(element.GetAttribute("ID"))));
            return instances;
        }
    }

    public class Instance
    {
        internal Instance(Guid id)
        {
            ID = id;
        }

        public Guid ID { get; private set; }
    }
}

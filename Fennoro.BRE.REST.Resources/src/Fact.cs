using System;
using System.IO;
using System.Xml;
using Microsoft.RuleEngine;
using Fennoro.BRE.REST.Resources.Util;
using Fennoro.BizTalk.RFID.REST.Resources;

namespace Fennoro.BRE.REST.Resources
{
    public class Fact :IUpdatableResource
    {

        private String _id;

        private String factInstance;
        private String factType;

        private static readonly object resultFileLock = new object();

        
        #region Properties

        public String ID
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public String FactInstance
        {
            get
            {
                return this.factInstance;
            }
            set
            {
                this.factInstance = value;
            }
        }

        public String FactType
        {
            get
            {
                return this.factType;
            }
            set
            {
                this.factType = value;
            }
        }

        #endregion

        #region Methods

        public void UpdateResource(string propertyName, object value)
        {
            
                this.Update(propertyName, value);
         
        
        }

        /// <summary>
        /// Runs the fact's XML through the policy named by the fact's ID and returns the typed
        /// document. Any failure, including a bad cast or malformed XML, is returned as the
        /// Exception object rather than thrown, so callers must check the result's type.
        /// </summary>
        public object UpdateUnderlyingObject(object baseObject)
        {
            try
            {
                Fact xmlFactItem = (Fact)baseObject;
              
                // Load Xml           
                XmlDocument factInstance = new XmlDocument();
                // Stops the loader from fetching external DTDs or entities named in the incoming
                // XML.
                factInstance.XmlResolver = null;
                factInstance.LoadXml(xmlFactItem.FactInstance);

                // Create typed document
                TypedXmlDocument tdoc = new TypedXmlDocument(xmlFactItem.FactType, factInstance);

                // Create policy type; disposing it releases the engine's resources, also when Execute throws.
                using (Microsoft.RuleEngine.Policy p = new Microsoft.RuleEngine.Policy(xmlFactItem.ID))
                {
                    // Execute changes tdoc in place, so the result is read back from tdoc afterwards.
                    p.Execute(tdoc);                   // Pass Fact to Policy Object
                }

                String result = tdoc.Document.InnerXml;  // Get XML result from operation  
                factInstance.LoadXml(result);
                // Writes to one fixed path, so each call overwrites the previous result. Its folder is
                // made when missing, and concurrent updates take turns to write the file.
                FileInfo resultFile = new FileInfo(@"C:\BRETest\Result.xml");
                lock (resultFileLock)
                {
                    resultFile.Directory.Create();
                    factInstance.Save(resultFile.FullName);
                }
                return tdoc;
            }

            catch (Exception e)
            {
                return e;           
            }
        }
        #endregion
    }
}

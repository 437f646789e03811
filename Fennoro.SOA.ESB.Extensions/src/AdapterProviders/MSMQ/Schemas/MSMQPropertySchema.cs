/*
 * Defines a BizTalk property schema for message context properties in the msmq-properties
 * namespace, covering message identity, timing, queues, priority, security, transactions,
 * acknowledgements and body type. The XSD is held as one constant string that XmlContent returns,
 * and RootNodes lists the schema's top-level element names in the same order. RawSchema gives the
 * SchemaBase machinery a static slot for whatever object it assigns, so one value is shared by
 * every instance of the class. The constructor does no work; all state is static or constant.
 */
namespace Fennoro.SOA.ESB.Extensions.AdapterProviders.MSMQ.Schemas {
    using System.Xml.Serialization;
    using Microsoft.XLANGs.BaseTypes;
    
    
    /// <summary>
    /// SchemaType(Property) marks the class as a property schema rather than a message schema. No
    /// SchemaReference attributes are declared, so this schema stands on its own and names no other
    /// schema types.
    /// </summary>
    [SchemaType(SchemaTypeEnum.Property)]
    [System.SerializableAttribute()]
    public sealed class MSMQPropertySchema : SchemaBase {
        
        /// <summary>
        /// Holds the object the base class stores through RawSchema. Because the field is static,
        /// one value serves all instances, and it stays null until the setter is first called.
        /// </summary>
        [System.NonSerializedAttribute()]
        private static object _rawSchema;
        
        /// <summary>
        /// Full XSD text of the property schema, built from concatenated literals. Each top-level
        /// xs:element names one context property and carries a b:fieldInfo annotation with its own
        /// propertyGuid and propSchFieldBase set to MessageContextPropertyBase. The declared types
        /// are wider than in the HTTP schema. ArrivedTime and SentTime are xs:dateTime,
        /// MaximumMessageSize is xs:unsignedInt, and the rest are xs:int, xs:boolean or xs:string.
        /// The root sets no elementFormDefault, but every element is global and therefore still
        /// sits in the msmq-properties target namespace.
        /// </summary>
        [System.NonSerializedAttribute()]
        private const string _strSchema = "<?xml version=\"1.0\" encoding=\"utf-16\"?><xs:schema xmlns=\"http://schemas.microsoft.com/BizTalk/2003/msmq-properties\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" targetNamespace=\"http://schemas.microsoft.com/BizTalk/2003/msmq-properties\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">\t<xs:annotation>\t\t<xs:appinfo>\t\t\t<b:schemaInfo schema_type=\"property\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/>\t\t</xs:appinfo>\t</xs:annotation>\t<xs:element name=\"AppSpecific\" type=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"ec76abf6-1c10-4383-8182-635eaf20a790\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"ArrivedTime\" type=\"xs:dateTime\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"3d8ae2da-2f26-4422-a68a-67f005cf32c8\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"Authenticated\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"36e29190-e4cc-4e64-b181-4a63488ccd75\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"CorrelationId\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"d16e9d65-f742-4982-9c71-59089fa23b22\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"Id\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"c0e64a4d-8a6f-4b21-936c-5531abb255f4\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:ele" +
            "ment name=\"Label\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo pr" +
            "opertyGuid=\"1ff2b7af-2dd8-4b38-8360-2373e5fb05f6\" xmlns:b=\"http://schemas.microsoft.com" +
            "/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annot" +
            "ation>\t</xs:element>\t<xs:element name=\"Priority\" type=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinf" +
            "o>\t\t\t\t<b:fieldInfo propertyGuid=\"7f13d6b8-21c6-4914-9025-b91dc03c0b24\" xmlns:b=\"http:" +
            "//schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</" +
            "xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"ResponseQueue\" type=\"xs:string" +
            "\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"8cf607f9-165e-43c8-" +
            "b730-07559d876b5c\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=" +
            "\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element " +
            "name=\"SentTime\" type=\"xs:dateTime\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo " +
            "propertyGuid=\"603ffea4-4fd9-443c-9362-b662b8aacddb\" xmlns:b=\"http://schemas.microsoft.c" +
            "om/BizTalk/2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:ann" +
            "otation>\t</xs:element>\t<xs:element name=\"SourceMachine\" type=\"xs:string\">\t\t<xs:annotation>\t\t" +
            "\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"32fbdf7b-d19f-4e27-9b45-331810780eef\" xmlns" +
            ":b=\"http://schemas.microsoft.com/BizTalk/2003\" propSchFieldBase=\"MessageContextPropert" +
            "yBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"MaximumMessageSiz" +
            "e\" type=\"xs:unsignedInt\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid" +
            "=\"a39c4964-731d-4185-a6cf-0e0bbdcb8510\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/" +
            "2003\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs" +
            ":element>\t<xs:element name=\"AdministrationQueue\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:ap" +
            "pinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"a87710d9-9d67-499b-a9da-40676f0056f1\" propSchField" +
            "Base=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/" +
            ">\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"TimeOut\" type=\"xs:int" +
            "\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"92067d06-f063-498c-" +
            "bb50-e121c0f2b08c\" propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas" +
            ".microsoft.com/BizTalk/2003\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element na" +
            "me=\"TimeOutUnits\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo prop" +
            "ertyGuid=\"DB35D799-E655-4046-A707-13E2FABC62CB\" propSchFieldBase=\"MessageContextProper" +
            "tyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/>\t\t\t</xs:appinfo>\t\t</xs:annotat" +
            "ion>\t</xs:element>\t<xs:element name=\"Recoverable\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs" +
            ":appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"7b3d4726-4c9b-4245-b5b7-b85c31f47533\" propSchFi" +
            "eldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003" +
            "\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"EncryptionAlgorithm\" typ" +
            "e=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"9de392d6-f8" +
            "9f-44bb-944b-de3bf534afc8\" propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http:" +
            "//schemas.microsoft.com/BizTalk/2003\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:" +
            "element name=\"UseAuthentication\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t" +
            "<b:fieldInfo propertyGuid=\"29bd13f5-1794-4131-a436-83345ce60601\" propSchFieldBase=\"Messag" +
            "eContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/>\t\t\t</xs:appinf" +
            "o>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"CertificateThumbPrint\" type=\"xs:string\">\t" +
            "\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"33650ee7-39e4-4634-9316" +
            "-0d71b9a6c140\" propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.mic" +
            "rosoft.com/BizTalk/2003\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"Se" +
            "gmentationSupport\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo pr" +
            "opertyGuid=\"6bb9b4fd-6fd4-47dc-ba88-38d5d23488f8\" propSchFieldBase=\"MessageContextPrope" +
            "rtyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/>\t\t\t</xs:appinfo>\t\t</xs:annotatio" +
            "n>\t</xs:element>\t<xs:element name=\"Transactional\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:" +
            "appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"d0060458-9e18-40c8-b40e-7e18e9400ea5\" propSchFiel" +
            "dBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/" +
            ">\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"UseJournalQueue\" type=\"xs" +
            ":boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"e4fb6b2f-9ffc-" +
            "4ff5-aff1-61a49f6f5943\" propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://s" +
            "chemas.microsoft.com/BizTalk/2003\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:elem" +
            "ent name=\"UseDeadLetterQueue\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b" +
            ":fieldInfo propertyGuid=\"51a4ebb4-a91d-4855-99c2-1dc8c2e795ee\" propSchFieldBase=\"Messa" +
            "geContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/>\t\t\t</xs:appin" +
            "fo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"AcknowledgeType\" type=\"xs:int\">\t\t<xs:a" +
            "nnotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"5b4a7e97-1733-4c6e-89e1-9d0c9c2" +
            "acb03\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</x" +
            "s:element>\t<xs:element name=\"MessageType\" type=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t" +
            "<b:fieldInfo propertyGuid=\"31931f02-985c-4fe7-b0c1-be02d5c7740a\" propSchFieldBase=\"Messag" +
            "eContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"Ackn" +
            "owledgement\" type=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGui" +
            "d=\"13c03bf6-1bc7-4aa5-bb24-aea3680d420e\" propSchFieldBase=\"MessageContextPropertyBase\"" +
            "/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"BodyType\" type=\"xs:int\">" +
            "\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propertyGuid=\"0174F51E-0386-43ae-9C2" +
            "C-23648E336997\" propSchFieldBase=\"MessageContextPropertyBase\"/>\t\t\t</xs:appinfo>\t\t</xs:an" +
            "notation>\t</xs:element></xs:schema>";
        
        /// <summary>
        /// Parameterless and empty; the schema text and root list come from constant data, so
        /// instances differ only in identity.
        /// </summary>
        public MSMQPropertySchema() {
        }
        
        /// <summary>
        /// Returns the constant schema text unchanged on every call; no parsing or validation
        /// happens here.
        /// </summary>
        public override string XmlContent {
            get {
                return _strSchema;
            }
        }
        
        /// <summary>
        /// Lists the 26 top-level element names of the schema, one per context property, in the
        /// order they appear in _strSchema.
        /// </summary>
        public override string[] RootNodes {
            get {
                // A fresh array is built on each read, so a caller that changes its copy cannot
                // alter what later callers get. The size must equal the number of assignments
                // below: a larger size would leave null entries, and a smaller one would throw
                // IndexOutOfRangeException at the first index past the end.
                string[] _RootElements = new string [26];
                // Index 0 matches the first xs:element, AppSpecific, and the sequence runs through
                // BodyType at index 25, the last element in the string.
                _RootElements[0] = "AppSpecific";
                _RootElements[1] = "ArrivedTime";
                _RootElements[2] = "Authenticated";
                _RootElements[3] = "CorrelationId";
                _RootElements[4] = "Id";
                _RootElements[5] = "Label";
                _RootElements[6] = "Priority";
                _RootElements[7] = "ResponseQueue";
                _RootElements[8] = "SentTime";
                _RootElements[9] = "SourceMachine";
                _RootElements[10] = "MaximumMessageSize";
                _RootElements[11] = "AdministrationQueue";
                // TimeOut and TimeOutUnits sit at adjacent indexes here, just as their elements
                // are adjacent in the schema. TimeOut is declared as xs:int and TimeOutUnits as
                // xs:string.
                _RootElements[12] = "TimeOut";
                _RootElements[13] = "TimeOutUnits";
                _RootElements[14] = "Recoverable";
                _RootElements[15] = "EncryptionAlgorithm";
                _RootElements[16] = "UseAuthentication";
                _RootElements[17] = "CertificateThumbPrint";
                _RootElements[18] = "SegmentationSupport";
                _RootElements[19] = "Transactional";
                _RootElements[20] = "UseJournalQueue";
                _RootElements[21] = "UseDeadLetterQueue";
                _RootElements[22] = "AcknowledgeType";
                _RootElements[23] = "MessageType";
                _RootElements[24] = "Acknowledgement";
                _RootElements[25] = "BodyType";
                return _RootElements;
            }
        }
        
        /// <summary>
        /// Exposes the static _rawSchema to SchemaBase. Any value stored through the setter is
        /// visible to every instance of MSMQPropertySchema, and the getter returns null until a
        /// value is stored.
        /// </summary>
        protected override object RawSchema {
            get {
                return _rawSchema;
            }
            // Overwrites the shared value with no locking or null check, so the last assignment
            // wins for all instances.
            set {
                _rawSchema = value;
            }
        }
    }
}

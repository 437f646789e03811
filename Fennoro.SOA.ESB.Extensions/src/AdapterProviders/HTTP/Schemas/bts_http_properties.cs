/*
 * Defines a BizTalk property schema for message context properties in the http-properties
 * namespace, covering proxy settings, timeouts, credentials, cookies, headers, redirects and the
 * response status code. The XSD is held as one constant string that XmlContent returns, and
 * RootNodes lists the schema's top-level element names in the same order. RawSchema gives the
 * SchemaBase machinery a static slot for whatever object it assigns, so one value is shared by
 * every instance of the class. The constructor does no work; all state is static or constant.
 */
namespace Fennoro.SOA.ESB.Extensions.AdapterProviders.HTTP.Schemas {
    using System.Xml.Serialization;
    using Microsoft.XLANGs.BaseTypes;
    
    
    /// <summary>
    /// SchemaType(Property) marks the class as a property schema rather than a message schema. The
    /// two SchemaReference attributes tie it to the system and BTF2 property schema types. Each
    /// names its target both as a string and as a typeof reference, so the two must stay in step.
    /// </summary>
    [SchemaType(SchemaTypeEnum.Property)]
    [System.SerializableAttribute()]
    [SchemaReference(@"BTS.bts_system_properties", typeof(global::BTS.bts_system_properties))]
    [SchemaReference(@"BTF2.bts_btf2_properties", typeof(global::BTF2.bts_btf2_properties))]
    public sealed class bts_http_properties : SchemaBase {
        
        /// <summary>
        /// Holds the object the base class stores through RawSchema. Because the field is static,
        /// one value serves all instances, and it stays null until the setter is first called.
        /// </summary>
        [System.NonSerializedAttribute()]
        private static object _rawSchema;
        
        /// <summary>
        /// Full XSD text of the property schema, built from concatenated literals. Each top-level
        /// xs:element names one context property and carries a b:fieldInfo annotation with
        /// propSchFieldBase set to MessageContextPropertyBase and its own propertyGuid; only
        /// Password and ProxyPassword also carry isSensitive set to true. The declared types are
        /// xs:string, xs:int and xs:boolean, so, for example, ProxyPort and RequestTimeout are ints
        /// while UseProxy and UseSSO are booleans. Adding, removing or renaming an element here
        /// means changing RootNodes to match.
        /// </summary>
        [System.NonSerializedAttribute()]
        private const string _strSchema = "<?xml version=\"1.0\" encoding=\"utf-16\"?><xs:schema xmlns=\"http://schemas.microsoft.com/BizTalk/2003/http-properties\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" elementFormDefault=\"qualified\" targetNamespace=\"http://schemas.microsoft.com/BizTalk/2003/http-properties\" xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">\t<xs:annotation>\t\t<xs:appinfo>\t\t\t<b:schemaInfo schema_type=\"property\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\"/>\t\t</xs:appinfo>\t</xs:annotation>\t<xs:element name=\"ProxyName\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGuid=\"17c33446-bd04-485b" + 
            "-9660-6ed8b35d1ce9\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<" +
            "xs:element name=\"ProxyPort\" type=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t" +
            "<b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.m" +
            "icrosoft.com/BizTalk/2003\" propertyGuid=\"9fa31e7e-75dc-4f0e-9404-8d1256353d24\"/>\t\t\t" +
            "</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"UseHandlerProxySett" +
            "ings\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propS" +
            "chFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/" +
            "2003\" propertyGuid=\"af8e1b11-3966-4a8f-bff4-7fa62285a994\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>" +
            "\t</xs:element>\t<xs:element name=\"UseProxy\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appi" +
            "nfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://sc" +
            "hemas.microsoft.com/BizTalk/2003\" propertyGuid=\"cac1900c-b3cd-49fa-b8fb-67adb67b8dfc\"/" +
            ">\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"EnableChunkedEncodin" +
            "g\" type=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchField" +
            "Base=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" " +
            "propertyGuid=\"AA3B5C33-65D6-4C2F-8967-04AE27AAD28D\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t<" +
            "/xs:element>\t<xs:element name=\"RequestTimeout\" type=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:ap" +
            "pinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http:/" +
            "/schemas.microsoft.com/BizTalk/2003\" propertyGuid=\"5a900672-523c-4835-8323-57143e6c6b8" +
            "4\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"Username\" type=\"x" +
            "s:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"Messag" +
            "eContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGuid" +
            "=\"a96bfab9-ce40-4ec3-ba68-d872671b8a4c\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t" +
            "<xs:element name=\"Password\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fi" +
            "eldInfo propSchFieldBase=\"MessageContextPropertyBase\" isSensitive=\"true\" xmlns:b=\"http://" +
            "schemas.microsoft.com/BizTalk/2003\" propertyGuid=\"b9f18ea1-5d6a-4dbb-9ada-7382c72bb9d5" +
            "\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"ProxyUsername\" type=" +
            "\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"Messag" +
            "eContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGuid" +
            "=\"a2383245-ecd6-420a-82c5-cb64e0b4e175\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs" +
            ":element name=\"ProxyPassword\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:" +
            "fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" isSensitive=\"true\" xmlns:b=\"htt" +
            "p://schemas.microsoft.com/BizTalk/2003\" propertyGuid=\"38e28565-e736-456d-b62b-fa4b9f4" +
            "f3810\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"MaxRedirects\" t" +
            "ype=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"Messa" +
            "geContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGui" +
            "d=\"049516aa-66d3-40a6-b9f1-96fe9407e096\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>" +
            "\t<xs:element name=\"ContentType\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<" +
            "b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.micro" +
            "soft.com/BizTalk/2003\" propertyGuid=\"a16d1551-0ce9-46ef-8ae8-e8cb00fb1167\"/>\t\t\t</xs:app" +
            "info>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"HttpCookie\" type=\"xs:string\">\t\t<xs:a" +
            "nnotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"MessageContextProperty" +
            "Base\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGuid=\"45bbe7b1-0773" +
            "-48aa-aa9e-ae53e50733bf\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=" +
            "\"AuthenticationScheme\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:field" +
            "Info propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.c" +
            "om/BizTalk/2003\" propertyGuid=\"4177900e-398b-4211-a470-077c685cd7c3\"/>\t\t\t</xs:appinfo>\t\t</" +
            "xs:annotation>\t</xs:element>\t<xs:element name=\"Certificate\" type=\"xs:string\">\t\t<xs:annotati" +
            "on>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xm" +
            "lns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGuid=\"b9fe34cd-dfaa-4eb4-a15" +
            "1-75b227dcc016\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"UseSSO\" typ" +
            "e=\"xs:boolean\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"Mess" +
            "ageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGu" +
            "id=\"d024410f-8f24-4ebc-be98-b72386473129\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>" +
            "\t<xs:element name=\"AffiliateApplicationName\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appi" +
            "nfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://sc" +
            "hemas.microsoft.com/BizTalk/2003\" propertyGuid=\"197010ba-8555-4b08-bcef-2de7c8001767\"/" +
            ">\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"InboundHttpHeaders\" t" +
            "ype=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"Mess" +
            "ageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGu" +
            "id=\"0b87756d-9a02-4ce8-8317-a1726f6b51c7\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>" +
            "\t<xs:element name=\"SubmissionHandle\" type=\"xs:string\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t" +
            "<b:fieldInfo propSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.micr" +
            "osoft.com/BizTalk/2003\" propertyGuid=\"55e00564-8aca-4977-ae97-8c590192178d\"/>\t\t\t</xs:app" +
            "info>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"UserHttpHeaders\" type=\"xs:string\">\t\t<" +
            "xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo propSchFieldBase=\"MessageContextPropert" +
            "yBase\" xmlns:b=\"http://schemas.microsoft.com/BizTalk/2003\" propertyGuid=\"CACC3ABC-D61" +
            "9-43e6-ADDD-43ED16E16555\"/>\t\t\t</xs:appinfo>\t\t</xs:annotation>\t</xs:element>\t<xs:element name=\"" +
            "ResponseStatusCode\" type=\"xs:int\">\t\t<xs:annotation>\t\t\t<xs:appinfo>\t\t\t\t<b:fieldInfo p" +
            "ropSchFieldBase=\"MessageContextPropertyBase\" xmlns:b=\"http://schemas.microsoft.com/Bi" +
            "zTalk/2003\" propertyGuid=\"8C7D5D4F-549B-4606-B91D-642D55EBEA69\"/>\t\t\t</xs:appinfo>\t\t</xs:" +
            "annotation>\t</xs:element></xs:schema>";
        
        /// <summary>
        /// Parameterless and empty; the schema text and root list come from constant data, so
        /// instances differ only in identity.
        /// </summary>
        public bts_http_properties() {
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
        /// Lists the 21 top-level element names of the schema, one per context property, in the
        /// order they appear in _strSchema.
        /// </summary>
        public override string[] RootNodes {
            get {
                // A fresh array is built on each read, so a caller that changes its copy cannot
                // alter what later callers get. The size must equal the number of assignments
                // below: a larger size would leave null entries, and a smaller one would throw
                // IndexOutOfRangeException at the first index past the end.
                string[] _RootElements = new string [21];
                // Index 0 matches the first xs:element, ProxyName, and the sequence runs through
                // ResponseStatusCode at index 20, the last element in the string.
                _RootElements[0] = "ProxyName";
                _RootElements[1] = "ProxyPort";
                _RootElements[2] = "UseHandlerProxySettings";
                _RootElements[3] = "UseProxy";
                _RootElements[4] = "EnableChunkedEncoding";
                _RootElements[5] = "RequestTimeout";
                _RootElements[6] = "Username";
                _RootElements[7] = "Password";
                _RootElements[8] = "ProxyUsername";
                _RootElements[9] = "ProxyPassword";
                _RootElements[10] = "MaxRedirects";
                _RootElements[11] = "ContentType";
                _RootElements[12] = "HttpCookie";
                _RootElements[13] = "AuthenticationScheme";
                _RootElements[14] = "Certificate";
                _RootElements[15] = "UseSSO";
                _RootElements[16] = "AffiliateApplicationName";
                _RootElements[17] = "InboundHttpHeaders";
                _RootElements[18] = "SubmissionHandle";
                _RootElements[19] = "UserHttpHeaders";
                _RootElements[20] = "ResponseStatusCode";
                return _RootElements;
            }
        }
        
        /// <summary>
        /// Exposes the static _rawSchema to SchemaBase. Any value stored through the setter is
        /// visible to every instance of bts_http_properties, and the getter returns null until a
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

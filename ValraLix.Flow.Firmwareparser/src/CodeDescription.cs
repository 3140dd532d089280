/*
 * Holds the code description that XmlSerializer reads from the XML the firmware parser builds, and
 * turns a C parameter type into the type it points to. CodeDescription is the root. It carries the
 * header strings and a list of function elements. Each function carries one role element, kept as
 * a text Item plus an ItemElementName enum that says which element it was, and a list of param
 * elements built the same way. GetValueTypeFromPointer stands apart from the serialized data and
 * works only on type strings.
 */
namespace ValraLix.Flow.Firmwareparser
{
    /// <summary>
    /// The code description of one firmware or driver (schema: Resource.FirmwareInfo), as
    /// XmlSerializer reads it. Its role enums are in Firmwareparser.Generated.Code.cs.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class CodeDescription {
        
        private string firmwarenameField;
        
        private string drivernameField;
        
        private string versionField;
        
        private string productnameField;
        
        private string vendornameField;
        
        private string producturlField;
        
        private string vendorurlField;
        
        private string descriptionField;
        
        /// <summary>
        /// With XmlElement("function") on the property, each function is a repeated direct child of
        /// the root and has no wrapper element. This can be null after reading, so Parse puts an
        /// empty array in its place before any semantic check runs.
        /// </summary>
        private function[] functionField;
        
        public string firmwarename {
            get { return this.firmwarenameField; }
            set { this.firmwarenameField = value; }
        }
        
        public string drivername {
            get { return this.drivernameField; }
            set { this.drivernameField = value; }
        }
        
        public string version {
            get { return this.versionField; }
            set { this.versionField = value; }
        }
        
        public string productname {
            get { return this.productnameField; }
            set { this.productnameField = value; }
        }
        
        public string vendorname {
            get { return this.vendornameField; }
            set { this.vendornameField = value; }
        }
        
        public string producturl {
            get { return this.producturlField; }
            set { this.producturlField = value; }
        }
        
        public string vendorurl {
            get { return this.vendorurlField; }
            set { this.vendorurlField = value; }
        }
        
        public string description {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("function")]
        public function[] function {
            get { return this.functionField; }
            set { this.functionField = value; }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class function {
        
        /// <summary>
        /// Holds the text of whichever role element the function had. For example,
        /// &lt;input&gt;Temperature&lt;/input&gt; gives "Temperature" here and the input member of
        /// ItemChoiceType in ItemElementName.
        /// </summary>
        private string itemField;
        
        /// <summary>
        /// Set by XmlSerializer when it reads a function, through XmlChoiceIdentifier. When it
        /// writes one, this value picks the element name for Item, so it must match the role that
        /// Item stands for.
        /// </summary>
        private ItemChoiceType itemElementNameField;
        
        private string nameField;
        
        private string typeField;
        
        private string descriptionField;
        
        private string fieldField;
        
        /// <summary>
        /// Stays 0 when the XML has no multiplicity element; only multiplicityFieldSpecified tells
        /// that case apart from an explicit 0.
        /// </summary>
        private uint multiplicityField;
        
        /// <summary>
        /// XmlSerializer's Specified convention: reading sets this to true only if a multiplicity
        /// element was present, and writing emits multiplicity only while this is true.
        /// </summary>
        private bool multiplicityFieldSpecified;
        
        private param[] paramField;
        
        /// <summary>
        /// Lists the nine element names that may carry a function's role; the XML may hold one of
        /// them per function.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("event", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("eventCallback", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("getVariable", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("input", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("inputInit", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("none", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("output", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("outputInit", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("setVariable", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get { return this.itemField; }
            set { this.itemField = value; }
        }
        
        /// <summary>
        /// Kept out of the XML with XmlIgnore, because the element name itself carries this value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get { return this.itemElementNameField; }
            set { this.itemElementNameField = value; }
        }
        
        public string name {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
        
        public string type {
            get { return this.typeField; }
            set { this.typeField = value; }
        }
        
        public string description {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }
        
        public string field {
            get { return this.fieldField; }
            set { this.fieldField = value; }
        }
        
        public uint multiplicity {
            get { return this.multiplicityField; }
            set { this.multiplicityField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool multiplicitySpecified {
            get { return this.multiplicityFieldSpecified; }
            set { this.multiplicityFieldSpecified = value; }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("param")]
        public param[] param {
            get { return this.paramField; }
            set { this.paramField = value; }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class param {
        
        private string itemField;
        
        /// <summary>
        /// Plays the same choice role as ItemElementName in function, but over the five parameter
        /// roles, so it uses its own enum ItemChoiceType1.
        /// </summary>
        private ItemChoiceType1 itemElementNameField;
        
        private string typeField;
        
        private string declnameField;
        
        private string defaultField;
        
        private string descriptionField;
        
        [System.Xml.Serialization.XmlElementAttribute("enabled", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("field", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("fieldenabled", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("none", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("parameter", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get { return this.itemField; }
            set { this.itemField = value; }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType1 ItemElementName {
            get { return this.itemElementNameField; }
            set { this.itemElementNameField = value; }
        }
        
        public string type {
            get { return this.typeField; }
            set { this.typeField = value; }
        }
        
        public string declname {
            get { return this.declnameField; }
            set { this.declnameField = value; }
        }
        
        /// <summary>
        /// The @ only escapes the C# keyword, so the XML element is still named "default".
        /// </summary>
        public string @default {
            get { return this.defaultField; }
            set { this.defaultField = value; }
        }
        
        public string description {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }
    }

    public partial class CodeDescription
    {
        /// <summary>
        /// The type a pointer or reference parameter points to: "int16_t *" gives "int16_t",
        /// "const char *" gives "char"; a value type is returned trimmed.
        /// </summary>
        public static string GetValueTypeFromPointer(string type)
        {
            // Treats a null type as empty, trims it and then strips every trailing '*', '&' and
            // space. For example, "int16_t **" gives "int16_t" and "const char *" gives "const
            // char" at this point.
            string valueType = (type ?? "").Trim().TrimEnd('*', '&', ' ');
            // Only one leading "const " is removed, and the rest is trimmed again, so "const char"
            // becomes "char".
            if (valueType.StartsWith("const "))
                valueType = valueType.Substring("const ".Length).Trim();
            return valueType;
        }
    }
}

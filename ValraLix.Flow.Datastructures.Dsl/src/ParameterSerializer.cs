using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using DslModeling = global::Microsoft.VisualStudio.Modeling;
using DslDiagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Serializer ParameterSerializer for DomainClass Parameter.
	/// </summary>
	[SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
	public class ParameterSerializer : FieldBaseSerializer
	{
        #region Member Fields
        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion Member Fields

        #region Constructors
        /// <summary>
        /// ParameterSerializer Constructor
        /// </summary>
		public ParameterSerializer()
			: base()
		{
		}
        #endregion Constructors

        /// <summary>
        /// Resets the serializer data.
        /// </summary>
        public override void Reset()
        {
            // Clearing both tables forces them to be rebuilt from the directory on next use, so a
            // serializer reused against a different model sees that model's derived classes.
            base.Reset();

            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

        #region Public Overrides
        /// <summary>
        /// Returns the name of the XML tag to serialize DomainClass Parameter.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get
            {
                return "parameter";
            }
        }

        /// <summary>
        /// Returns the name of the XML tag to serialize the moniker of the Parameter.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                return "parameterMoniker";
            }
        }

        /// <summary>
        /// Returns the name of the XML attribute to serialize the moniker attribute of Parameter.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                return "guid";
            }
        }

        /// <summary>
        /// Reads the Parameter, its extensions and its child elements.
        /// </summary>
        /// <param name="serializationContext">Serialization Context.</param>
        /// <param name="element">The instance of Parameter being read.</param>
		/// <param name="reader">Reader to read the serialized data.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            Debug.Assert(reader != null);
            if (null == reader) throw new ArgumentNullException("reader");

            // Attributes are read first; if they fail, children are not touched but the element is
            // still skipped below so the reader stays positioned after it.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            if (!serializationContext.Result.Failed)
            {
                if (!reader.IsEmptyElement)
                {
                    // Moves onto the first child so extensions and child elements are read from
                    // inside this element.
                    SerializationUtilities.SkipToFirstChild(reader);

                    // Extensions must come before the regular child elements, since they are read
                    // from the first child position.
                    DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

                    while (!serializationContext.Result.Failed
                        && !reader.EOF
                        && XmlNodeType.Element == reader.NodeType)
                    {
                        // ReadElements consumes every child it recognises; anything still on an
                        // element afterwards is unknown.
                        ReadElements(serializationContext, element, reader);

                        if (!serializationContext.Result.Failed
                            && !reader.EOF
                            && XmlNodeType.Element == reader.NodeType)
                        {
                            // An unknown child is reported and skipped rather than failing the
                            // load, so the loop can go on to later children.
                            DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
            }
            // Always run, even on failure or an empty element, to leave the reader past the end of
            // this element for the caller.
            SerializationUtilities.Skip(reader);
        }

        /// <summary>
        /// Creates an instance of Parameter in the specified partition in the specified
        /// serialization context using the specified XML reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader.</param>
        /// <param name="partition">Partition to put the new element.</param>
        /// <returns>New instance of Parameter.</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (null == reader) throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (null == partition) throw new ArgumentNullException("partition");

            ModelElement element = null;

            if (!serializationContext.Result.Failed
                && !reader.EOF
                && XmlNodeType.Element == reader.NodeType)
            {
                string name = reader.LocalName;
                if (0 == string.Compare(name, XmlTagName, StringComparison.CurrentCulture))
                {
                    element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // Try derived element as well.
                    if (null == this.derivedClasses)
                    {
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Debug.Assert(null != this.derivedClasses);
                    DomainClassInfo derivedClass = null;
                    // A tag that matches neither this class nor any registered derived class
                    // yields null, leaving the caller to treat the element as unknown.
                    if (this.derivedClasses.TryGetValue(name, out derivedClass) && (null != derivedClass))
                    {
                        ParameterSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ParameterSerializer;
                        Debug.Assert(null != serializer, "Cannot find serializer for " + derivedClass.Name + "!");
                        // The derived serializer's own CreateInstance is called directly, so the
                        // element gets the derived type rather than a plain Parameter.
                        element = serializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return element;
        }

        /// <summary>
        /// Creates an instance of Parameter in the specified partition in the specified
        /// serialization context using the specified XML reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XML reader.</param>
        /// <param name="partition">Partition to put the new element.</param>
        /// <returns>New instance of Parameter.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
            return new Parameter(partition);
        }

        /// <summary>
        /// Constructs a dictionary from XML tag names to derived DomainClassInfos.
        /// This construction is done at most once and should be considered read-only once it exists.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">DomainDataDirectory containing DomainClassInfos to be queried.</param>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(null == this.derivedClasses);
            // Built lazily on first use and kept until Reset; tags are compared with the current
            // culture, matching the comparison used against XmlTagName.
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Parameter.DomainClassId);
            Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
            if (null != allDescendants)
            {
                foreach (DomainClassInfo derivedClassInfo in allDescendants)
                {
                    Type iClass = derivedClassInfo.ImplementationClass;
                    // Abstract descendants are left out because no instance can be created for
                    // their tag.
                    if (!iClass.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
                        if (null != serializer)
                        {
                            string xmlTag = serializer.XmlTagName;
                            if (!string.IsNullOrEmpty(xmlTag))
                            {
                                // Two concrete descendants sharing one tag would make Add throw;
                                // the assert catches this earlier in debug builds.
                                Debug.Assert(!this.derivedClasses.ContainsKey(xmlTag));
                                this.derivedClasses.Add(xmlTag, derivedClassInfo);
                            }
                        }
                    }
                    else
                    {
                        // Abstract classes cannot be instantiated. Simply ignore them.
                    }
                }
            }
        }

        /// <summary>
        /// Creates an instance of moniker Moniker in the specified partition in the specified
        /// serialization context using the specified XML reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XmlReader.</param>
        /// <param name="sourceRolePlayer">The role player of the ModelRoot for the relationship.</param>
        /// <param name="relDomainClassId">An Id for the relationship that owns the moniker.</param>
        /// <param name="partition">Partition to put the relationship.</param>
        /// <returns>New instance of Moniker.</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (null == reader) throw new ArgumentNullException("reader");
            Debug.Assert(sourceRolePlayer != null);
            if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");
            Debug.Assert(partition != null);
            if (null == partition) throw new ArgumentNullException("partition");

            Moniker moniker = null;
            if (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
            {
                string name = reader.LocalName;
                if (0 == String.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture))
                {
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Try if derived class Moniker tag has defined.
                    if (null == this.derivedClassMonikers)
                    {
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    }
                    Debug.Assert(null != this.derivedClassMonikers);
                    DomainClassInfo derivedClass = null;
                    if (this.derivedClassMonikers.TryGetValue(name, out derivedClass) && (null != derivedClass))
                    {
                        ParameterSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as ParameterSerializer;
                        Debug.Assert(null != serializer, "Cannot find serializer for " + derivedClass.Name + "!");
                        moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return moniker;
        }

        /// <summary>
        /// Creates an instance of specified Moniker in the specified partition in the specified
        /// serialization context using the specified XML reader.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XML reader.</param>
        /// <param name="sourceRolePlayer">The role player of the ModelRoot for the relationship.</param>
        /// <param name="relDomainClassId">An Id for the relationship that owns the moniker.</param>
        /// <param name="partition">Partition to put the relationship.</param>
        /// <returns>New instance of Moniker.</returns>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            string monikerStr = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // An absent or empty guid attribute cannot be resolved, so a message is logged and
            // null is returned rather than creating a moniker with an empty key.
            if (String.IsNullOrEmpty(monikerStr))
            {
                DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }

            DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
            Debug.Assert(null != serializer, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

            // The relationship serializer turns the Guid string into a moniker qualified by the
            // source role player's context; resolution against the store happens later, so a
            // dangling Guid is not reported here. The result is dereferenced without a null check.
            Moniker moniker = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, Parameter.DomainClassId, monikerStr, partition.Store);
            moniker.Location = serializationContext.Location;

            // Line and column are recorded only when the reader tracks positions, so that a later
            // unresolved-moniker message can point into the file; otherwise they stay at their
            // defaults.
            IXmlLineInfo lineInfo = reader as IXmlLineInfo;
            if (null != lineInfo)
            {
                moniker.Line = lineInfo.LineNumber;
                moniker.Column = lineInfo.LinePosition;
            }
            return moniker;
        }

        /// <summary>
        /// Constructs a dictionary from XML tag names to derived DomainClassInfos.
        /// This construction is done at most once and should be considered read-only once it exists.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="domainDataDirectory">DomainDataDirectory containing DomainClassInfos to be queried.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            // Unlike the element table, abstract descendants are included here, because a
            // reference may name a concrete element through an abstract class's moniker tag.
            Debug.Assert(null == this.derivedClassMonikers);
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Parameter.DomainClassId);
            Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
            if (null != allDescendants)
            {
                foreach (DomainClassInfo derivedClassInfo in allDescendants)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
                    if (null != serializer)
                    {
                        string monikerTag = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(monikerTag))
                        {
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTag));
                            this.derivedClassMonikers.Add(monikerTag, derivedClassInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the Parameter as a moniker instance.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The Parameter instance being serialized.</param>
        /// <param name="writer">Writer to serialize to.</param>
        /// <param name="sourceRolePlayer">The relationship role player the moniker is going to be relative to.</param>
        /// <param name="relSerializer">DomainRelationshipXmlSerializer being used.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (null == writer) throw new ArgumentNullException("writer");
            Debug.Assert(sourceRolePlayer != null);
            if (null == sourceRolePlayer) throw new ArgumentNullException("sourceRolePlayer");
            Debug.Assert(relSerializer != null);
            if (null == relSerializer) throw new ArgumentNullException("relSerializer");

            string monikerStr = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
            // An empty reference string would write a moniker that cannot be read back, since
            // reading treats an empty guid as missing.
            Debug.Assert(!string.IsNullOrEmpty(monikerStr));
            writer.WriteStartElement(this.MonikerTagName);
            DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerStr);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Serializes the specified Parameter.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">The Parameter instance being serialized.</param>
        /// <param name="writer">Writer to serialize to.</param>
        /// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            Debug.Assert(serializationContext != null);
            if (null == serializationContext) throw new ArgumentNullException("serializationContext");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");
            Debug.Assert(writer != null);
            if (null == writer) throw new ArgumentNullException("writer");

            // With a target namespace this element becomes the document root, so the domain model
            // namespace declarations are written on it.
            if (null != rootElementSettings && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }

            if (null != rootElementSettings && null != rootElementSettings.Version)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

            WritePropertiesAsAttributes(serializationContext, element, writer);

            // A non-null settings object marks this element as the document root; nested
            // parameters written by their parent get no extensions.
            if (null != rootElementSettings)
            {   // Only write extensions if this is really the root element being Write().
                if (!serializationContext.Result.Failed)
                {
                    DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
                }
            }

            // Children are skipped once an error has been recorded, but the end tag is still
            // written so the XML stays well formed.
            if (!serializationContext.Result.Failed)
            {
                WriteElements(serializationContext, element, writer);
            }

            writer.WriteEndElement();
        }
        #endregion Public Overrides

        #region CalculateQualifiedName & GetMonikerQualifier
        /// <summary>
        /// Gets the fully qualified name of Parameter to use in a moniker.
        /// </summary>
        /// <param name="directory">Directory instance.</param>
        /// <param name="element">Parameter instance.</param>
        /// <returns>Moniker string.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (null == directory) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");

            Parameter parameter = element as Parameter;
            Debug.Assert(null != parameter, "Expecting an instance of Parameter!");
            // The moniker key is the parameter's Guid, written as a string; it is only unique
            // under its function, which is why the function's qualified name is prepended below.
            string elementId = SerializationUtilities.GetString<Guid>(parameter.Guid);

            string functionQName = null;
            ModelElement function = parameter.Function;
            if (null != function)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(function.GetDomainClass().Id);
                Debug.Assert(null != serializer, "Cannot find serializer for " + function.GetDomainClass().Name + "!");
                functionQName = serializer.CalculateQualifiedName(directory, function);
            }

            // Three shapes come out of this: no function gives "/id"; a function name already
            // starting fully qualified gives "fname/id"; otherwise a leading slash is added,
            // giving "/fname/id". A parameter with no function therefore gets a name that cannot
            // tell it apart from a same-Guid parameter elsewhere only if Guids repeat.
            if (string.IsNullOrEmpty(functionQName))
            {   // no outer context (/ prefix)
                return string.Format(CultureInfo.CurrentCulture, "/{0}", elementId);
            }
            else if (SimpleMonikerResolver.IsFullyQualified(functionQName))
            {   // already fully qualified (just append id)
                return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", functionQName, elementId);
            }
            else
            {   // add qualifer (i.e. prefix / and then append context and id)
                return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", functionQName, elementId);
            }
        }

        /// <summary>
        /// Returns the moniker qualifier (parent context) for specified Parameter.
        /// </summary>
        /// <param name="directory">Directory instance.</param>
        /// <param name="element">Parameter instance.</param>
        /// <returns>Qualifier string.</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (null == directory) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (null == element) throw new ArgumentNullException("element");

            Parameter parameter = element as Parameter;
            Debug.Assert(null != parameter, "Expecting an instance of Parameter!");

            ModelElement function = parameter.Function;

            // A parameter without a function has no qualifier, so an empty string is returned and
            // the moniker is treated as global.
            if (null != function)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(function.GetDomainClass().Id);
                Debug.Assert(null != serializer, "Cannot find serializer for " + function.GetDomainClass().Name + "!");

                // The qualifier is the function's own qualifier, not the function's name, so
                // parameters share the context their function lives in.
                return serializer.GetMonikerQualifier(directory, function);
            }
            return string.Empty;
        }
        #endregion CalculateQualifiedName & GetMonikerQualifier	
	}
}

using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;


using ValraLix.Flow.Datastructures.Data;

namespace ValraLix.Flow.DataFlow
{
    #region Serialization
    /// <summary>
    /// Serializes a "FunctionCallReferencesFunctionReturn" element.
    /// </summary>
    public class FunctionCallReferencesFunctionReturnSerializer :
        DomainRelationshipXmlSerializer
    {
        #region Private Fields
        /// <summary>
        /// Lookup table of derived classes indexed by their xml tag name.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;

        /// <summary>
        /// Lookup table of derived classes indexed by their moniker tag name.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FunctionCallReferencesFunctionReturnSerializer() : base() { }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Clears the cached fields before being returned to the serializer cache.
        /// </summary>
        public override void Reset()
        {
            // Both lookup tables depend on the serialization directory in use. Clearing them
            // forces a rebuild, so stale entries are never carried into the next use.
            base.Reset();
            derivedClasses = null;
            derivedClassMonikers = null;
        }

        /// <summary>
        /// The name of the xml tag for FunctionCallReferencesFunctionReturn elements.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get { return "functionCallReferencesFunctionReturn"; }
        }

        /// <summary>
        /// FunctionCallReferencesFunctionReturn elements do not have an xml tag for their moniker.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// FunctionCallReferencesFunctionReturn elements do not have a moniker attribute.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// Reads a xml representation of an element and populates
        /// the given semantic model element with the deserialized data.
        /// </summary>
        public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            this.ReadPropertiesFromAttributes(serializationContext, element, reader);

            if (!serializationContext.Result.Failed)
            {
                if (!reader.IsEmptyElement)
                {
                    SerializationUtilities.SkipToFirstChild(reader);
                    DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
                    // Extensions are read before the target reference, so the target reference is
                    // expected as the first element child after any extension data.
                    this.ReadTargetRolePlayer(serializationContext, element, reader);

                    // Any element left that ReadElements does not consume is reported and skipped.
                    // The loop always moves forward, so unknown children cannot make it spin.
                    while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        this.ReadElements(serializationContext, element, reader);

                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    // An empty element has no child to carry the target reference, so the link is
                    // reported as dangling rather than left half-formed.
                    DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FunctionCallReferencesFunctionReturn");
                }
            }

            // Consumes the relationship element's end tag, or the rest of the element, whatever
            // the outcome. This leaves the reader on the next sibling even after a failure or a
            // dangling relationship.
            SerializationUtilities.Skip(reader);
        }
        
        /// <summary>
        /// Reads target role-player moniker from attribute or element and move on to the next element.
        /// </summary>
        protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            Moniker targetRolePlayerMoniker = null;

            DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(FunctionReturn.DomainClassId);
            Debug.Assert(null != serializer, "Cannot find serializer for FunctionReturn!");

            // Skips unrecognized elements until one yields a moniker for the FunctionReturn role.
            // Only the first match is used, and the loop stops there.
            while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                // The cast assumes the element being read is a
                // FunctionCallReferencesFunctionReturn link. Passing any other element type throws
                // an InvalidCastException.
                targetRolePlayerMoniker = serializer.TryCreateMonikerInstance(serializationContext, reader, ((FunctionCallReferencesFunctionReturn)element).FunctionCall, FunctionCallReferencesFunctionReturn.DomainClassId, element.Partition);

                if (targetRolePlayerMoniker != null)
                {
                    DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink,
                        FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId, targetRolePlayerMoniker);
                    // Steps past the moniker element so that ReadElements starts on the next
                    // sibling.
                    SerializationUtilities.Skip(reader);
                    break;
                }

                DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                SerializationUtilities.Skip(reader);
            }

            // Running out of elements, or hitting a failure, before any moniker is found leaves
            // the FunctionReturn role unset. That case is reported as a dangling relationship.
            if (targetRolePlayerMoniker == null)
            {
                DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FunctionCallReferencesFunctionReturn");
            }
        }
        
        /// <summary>
        /// Reads the property values encoded as xml attributes.
        /// </summary>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
        }

        /// <summary>
        /// Reads the element begining at the current element.
        /// </summary>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
        {
            base.ReadElements(serializationContext, element, reader);
        }

        /// <summary>
        /// Attempts to read and create an instance of the element or a derived class from the given xml.
        /// </summary>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            return this.InternalTryCreateInstance(serializationContext, reader, partition, false/*derivedTypesOnly*/);
        }

        /// <summary>
        /// Attempts to read and create an instance of a derived class from the given xml (do not match the base class).
        /// </summary>
        public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            return this.InternalTryCreateInstance(serializationContext, reader, partition, true/*derivedTypesOnly*/) as ElementLink;
        }

        /// <summary>
        /// Attempts to read and create a new instance of a DataFlow element or a derived class
        /// represented by the xml provided by the reader.
        /// </summary>
        ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
        {
            ModelElement created = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // A tag that matches this class's own name is created directly unless only derived
                // types are wanted. Any other tag is looked up in the derived-class table.
                if (!derivedTypesOnly && String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
                {
                    /* The current node corresponds to "this" type. */
                    created = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // The table is built lazily on first use. Reset clears it, so it gets rebuilt
                    // for the next use of this cached serializer.
                    if (null == derivedClasses)
                        ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(null != derivedClasses);
                    DomainClassInfo derivedClass = null;
                    // A tag with no entry in the table leaves the result null, so callers can try
                    // other serializers.
                    if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
                    {
                        FunctionCallReferencesFunctionReturnSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FunctionCallReferencesFunctionReturnSerializer;
                        Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + derivedClass.Name + "!");
                        created = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }
            return created;
        }
        /// <summary>
        /// Creates a new instance of FunctionCallReferencesFunctionReturn.
        /// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
        {
            // Both roles start as placeholders. The FunctionReturn role is filled later from the
            // moniker in ReadTargetRolePlayer.
            return new FunctionCallReferencesFunctionReturn(partition, new RoleAssignment[] {
                RoleAssignment.CreatePlaceholderRoleAssignment(FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId),
                RoleAssignment.CreatePlaceholderRoleAssignment(FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId),
            });
        }

        /// <summary>
        /// Create a lookup table for the derived classes
        /// of the FunctionCallReferencesFunctionReturn class. The lookup table is indexed
        /// by the xml tag name of the element encoding a derived class.
        /// </summary>
        void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClasses == null);
            this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            /* Find the xml serializer of all derived classes. */
            DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(FunctionCallReferencesFunctionReturn.DomainClassId);
            Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            ReadOnlyCollection<DomainClassInfo> ModelRootDerivedClasses = rootDomainClass.AllDescendants;
            if (ModelRootDerivedClasses != null)
            {
                foreach (DomainClassInfo info in ModelRootDerivedClasses)
                {
                    Type implClass = info.ImplementationClass;
                    // Abstract classes cannot be created from XML, so they get no tag entry.
                    if (!implClass.IsAbstract)
                    {
                        DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
                        if (serializer != null)
                        {
                            string tagName = serializer.XmlTagName;
                            // Derived classes with no tag name cannot be matched from XML, so they
                            // are left out.
                            if (!String.IsNullOrEmpty(tagName))
                            {
                                // Two derived classes sharing one tag would make lookup ambiguous.
                                // Dictionary.Add would throw on the duplicate after this assert.
                                Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
                                this.derivedClasses.Add(tagName, info);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attempts to read and create an instance of the element or a derived class from the given xml.
        /// </summary>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");

            Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");

            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            Moniker created = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // MonikerTagName is empty here. A reader's LocalName for an element is never
                // empty, so this branch never matches, and only derived moniker tags can produce a
                // moniker.
                if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    /* The current node corresponds to "this" type. */
                    created = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    if (null == derivedClassMonikers)
                        ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

                    Debug.Assert(null != derivedClassMonikers);
                    DomainClassInfo derivedClass = null;
                    if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
                    {
                        FunctionCallReferencesFunctionReturnSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FunctionCallReferencesFunctionReturnSerializer;
                        Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + derivedClass.Name + "!");
                        created = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }
            return created;
        }

        /// <summary>
        /// FunctionCallReferencesFunctionReturn does not define a moniker.
        /// </summary>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // Reached only through the own-tag branch, which an empty MonikerTagName prevents from
            // matching.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Create a lookup table for the derived classes
        /// of the FunctionCallReferencesFunctionReturn class. The lookup table is indexed
        /// by the moniker tag name of the element encoding a derived class.
        /// </summary>
        void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            /* Find the xml serializer of all derived classes. */
            DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(FunctionCallReferencesFunctionReturn.DomainClassId);
            Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

            ReadOnlyCollection<DomainClassInfo> ModelRootDerivedClasses = rootDomainClass.AllDescendants;
            if (ModelRootDerivedClasses != null)
            {
                foreach (DomainClassInfo info in ModelRootDerivedClasses)
                {
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
                    if (serializer != null)
                    {
                        string tagName = serializer.MonikerTagName;
                        // Unlike the XML tag table, abstract classes are not filtered out here.
                        // Only classes whose serializer declares a moniker tag are added.
                        if (!String.IsNullOrEmpty(tagName))
                        {
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
                            this.derivedClassMonikers.Add(tagName, info);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the moniker for a given semantic model element.
        /// </summary>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // This link has no moniker form, so any request to write one is reported through the
            // context rather than emitting XML.
            DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FunctionCallReferencesFunctionReturn");
        }

        /// <summary>
        /// Serializes a semantic model element as XML.
        /// </summary>
        public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
        {
            // The link is only read and is never written as its own element.
            throw new NotSupportedException();
        }
        /// <summary>
        /// Serializes the properties as xml attributes.
        /// </summary>
        protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
        {
            base.WritePropertiesAsAttributes(serializationContext, element, writer);
        }

        /// <summary>
        /// Serializes the element's owned elements.
        /// </summary>
        protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
        {
            base.WriteElements(serializationContext, element, writer);
        }

        /// <summary>
        /// Gets the QualifiedName of a semantic model element.
        /// </summary>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            FunctionCallReferencesFunctionReturn functioncallreferencesfunctionreturn = element as FunctionCallReferencesFunctionReturn;
            Debug.Assert(functioncallreferencesfunctionreturn != null, "Expecting an instance of FunctionCallReferencesFunctionReturn!");

            FunctionCall functioncall = functioncallreferencesfunctionreturn.FunctionCall;
            // A link with no FunctionCall has no qualified name. An empty string is returned
            // instead of throwing, so serialization can continue.
            if (functioncall != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(functioncall.GetDomainClass().Id);
                Debug.Assert(null != serializer, "Cannot find serializer for " + functioncall.GetDomainClass().Name + "!");

                return serializer.CalculateQualifiedName(directory, functioncall);
            }

            /* This is a semantic error! We should serialize the semantic property anyway to keep the error
             * information. */
            return String.Empty;
        }

        /// <summary>
        /// Gets the MonikerQualifier of a semantic model element.
        /// </summary>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");

            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            FunctionCallReferencesFunctionReturn functioncallreferencesfunctionreturn = element as FunctionCallReferencesFunctionReturn;
            Debug.Assert(functioncallreferencesfunctionreturn != null, "Expecting an instance of FunctionCallReferencesFunctionReturn!");

            FunctionCall functioncall = functioncallreferencesfunctionreturn.FunctionCall;
            // Same as CalculateQualifiedName: the qualifier comes from the FunctionCall, and it is
            // empty when there is none.
            if (functioncall != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(functioncall.GetDomainClass().Id);
                Debug.Assert(null != serializer, "Cannot find serializer for " + functioncall.GetDomainClass().Name + "!");

                return serializer.GetMonikerQualifier(directory, functioncall);
            }

            /* This is a semantic error! We should serialize the semantic property anyway to keep the error
             * information. */
            return String.Empty;
        }

        /// <summary>
        /// Turns a string representing a reference into a Moniker.
        /// </summary>
        public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(sourceElement != null);
            if (sourceElement == null) throw new ArgumentNullException("sourceElement");

            Debug.Assert(sourceElement is FunctionCall, "Expecting an instance of FunctionCall!");

            Debug.Assert(!String.IsNullOrEmpty(monikerString));
            // An empty reference string cannot be resolved to any element, so it is rejected up
            // front.
            if (String.IsNullOrEmpty(monikerString)) throw new ArgumentNullException("monikerString");

            Debug.Assert(store != null);
            if (store == null) throw new ArgumentNullException("store");

            MonikerKey moniker = null;
            // A path the resolver already treats as fully qualified is kept as written. Prefixing
            // it with the qualifier would give a key that no target element resolves to.
            if (SimpleMonikerResolver.IsFullyQualified(monikerString))
            {
                /* The moniker string is an absolute path; serializing a path that starts with '/'
                * is forbidden by the Create XML Serializer Code settings. Therefore, we can just
                * create a moniker and return it right away. */
                moniker = new MonikerKey(monikerString, FunctionCallReferencesFunctionReturn.DomainClassId, domainClassId, store);
            }
            else
            {
                /* Get the path form of the class id that holds the FunctionCall role. */
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
                Debug.Assert(null != serializer, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");

                string qualifierString = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
                // Rebuilds the path that SerializeReference shortened. The qualifier here comes
                // from the source FunctionCall, not the target. This only works because
                // SerializeReference shortens a reference only when both qualifiers compare equal.
                moniker = new MonikerKey(String.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifierString, monikerString), FunctionCallReferencesFunctionReturn.DomainClassId, domainClassId, store);
            }
            return new Moniker(moniker, store);
        }

        /// <summary>
        /// Serializes the reference to another model element (target element)
        /// in the XML node representing the passed in model element (source element).
        /// </summary>
        public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
        {
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");

            Debug.Assert(sourceElement != null);
            if (sourceElement == null) throw new ArgumentNullException("sourceElement");

            Debug.Assert(sourceElement is FunctionCall, "Expecting an instance of FunctionCall!");

            Debug.Assert(targetElement != null);
            if (targetElement == null) throw new ArgumentNullException("targetElement");

            Debug.Assert(targetElement is FunctionReturn, "Expecting an instance of FunctionReturn!");

            /* Calculate the qualified name of the targetRolePlayer. */
            DomainClassXmlSerializer targetrolePlayerSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
            Debug.Assert(null != targetrolePlayerSerializer, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
            // Both the full name and the qualifier come from the target's own serializer. This
            // keeps the prefix check below consistent with how the target names itself.
            string targetQualifiedName = targetrolePlayerSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
            string targetMonikerQualifier = targetrolePlayerSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);

            /* Get the path form of the class id that holds the FunctionCall role. */
            if (!string.IsNullOrEmpty(targetMonikerQualifier))
            {
                DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
                Debug.Assert(null != serializer, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
                string sourceMonikerQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
                // References are shortened only when source and target share the same qualifier. A
                // reference to a target under another qualifier is always written in full.
                if (String.Compare(targetMonikerQualifier, sourceMonikerQualifier, StringComparison.CurrentCulture) == 0)
                {
                    /* The qualified name of semantic model targetRolePlayer element starts with the same path form as
                     * the monikerized class id (e.g. FunctionCall, etc) and can be further compressed by serializing its relative path. */
                    Debug.Assert(targetQualifiedName.StartsWith(targetMonikerQualifier + "/", StringComparison.CurrentCulture));
                    // Strips the shared qualifier and its separating slash. For example, with
                    // qualifier "Module1" and qualified name "Module1/Return2", the stored
                    // reference becomes "Return2". MonikerizeReference rebuilds the full path by
                    // adding the source's qualifier back in front.
                    string relativePath = targetQualifiedName.Substring(targetMonikerQualifier.Length + 1);
                    
                    /* Serialize the relative path if it is as not an absolute path. */
                    if (!SimpleMonikerResolver.IsFullyQualified(relativePath))
                    {
                        targetQualifiedName = relativePath;
                    }
                }
            }

            /* Serialize the reference. */
            return targetQualifiedName;
        }

        /// <summary>
        /// FunctionCallReferencesFunctionReturn elements do not serialize their id.
        /// </summary>
        public override bool SerializesId
        {
            // The link carries no identifier of its own in the file. It is identified only through
            // its role players.
            get { return false; }
        }

        /// <summary>
        /// FunctionCallReferencesFunctionReturn elements do not use the full form.
        /// </summary>
        public override bool UsesFullForm
        {
            get { return false; }
        }
        #endregion
    }

    #endregion

}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
    /// <summary>
    /// The serializer polymorphically handle deserialization in such a way as the caller can just pass the 
    /// whole element in without app need to know what type or moniker it might actually represent
    /// </summary>
    public class TransformationBaseSerializer : FlowElementSerializer
    {
        #region private fields

        // construct on first use
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Built lazily by ConstructDerivedClassMonikersLookupTable on the first moniker read and
        /// cleared by Reset. Unlike derivedClasses it also keeps abstract descendants, provided
        /// their serializer reports a non-empty moniker tag name.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        #endregion

        public TransformationBaseSerializer()
        {
        }
        #region Overrides

        /// <summary>
        /// base supports resetting but it doesn't flow down to derived contexts
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // Both tables depend on the serializer directory and domain data. Clearing them here
            // makes the next read rebuild them, so classes registered after this point are picked
            // up.
            derivedClasses = null;
            derivedClassMonikers = null;
        }

        /// <summary>
        /// the abstract class has no xml tag of its own
        /// </summary>
        public override string XmlTagName
        {
            // An empty tag keeps this abstract class out of every derived lookup table built here.
            [DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// the abstract class has no moniker tag of its own
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// the abstract class has no moniker attribute of its own
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return String.Empty; }
        }

        /// <summary>
        /// since this shouldn't be hit - throw
        /// </summary>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Reads are expected to go through TryCreateInstance, which hands the element to the
            // concrete serializer, so this serializer never reads element content itself.
            throw new NotSupportedException();
        }
        #endregion //Overrides

        #region overrides to make the class polymorphically serializable
        /// <summary>
        /// polymorphic read so app doesn't need to know what the element might be
        /// </summary>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            // asserts and argument checks here and called methods handle exceptions
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            ModelElement result = null;

            // Once the context has recorded a failure, no element is created and null is returned.
            if (!serializationContext.Result.Failed)
            {
                // Only a reader positioned on an element start is matched by its local name.
                // Anything else, including end-of-file, gives null so the caller can try other
                // serializers.
                if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
                {
                    string localName = reader.LocalName;

                    // cache the dictionary since it doesn't change
                    if (derivedClasses == null) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
                    Debug.Assert(derivedClasses != null);

                    DomainClassInfo domainClassInfo = null;
                    
                    // An unknown tag returns null rather than reporting an error, leaving the
                    // decision to the caller.
                    if (derivedClasses.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
                    {
                        // The derived serializer must itself derive from
                        // TransformationBaseSerializer, because only then can its protected
                        // CreateInstance be reached. If it does not, the cast yields null and the
                        // next call throws NullReferenceException in release builds.
                        TransformationBaseSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as TransformationBaseSerializer;

                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");

                        result = derivedSerializer.CreateInstance(serializationContext, reader, partition);
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// since this shouldn't be hit - throw
        /// </summary>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// construct the set of known serializable classes - lasts the lifetime of this serializer
        /// Class id->xmltagname mapping 
        /// </summary>
        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(derivedClasses == null);

            // Tag lookup uses the current culture's string comparison. A duplicate tag among
            // descendants fails the assert in debug builds, and Dictionary.Add throws
            // ArgumentException in release builds.
            derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo baseDomainClassInfo = domainDataDirectory.GetDomainClass(TransformationBase.DomainClassId);

            Debug.Assert(baseDomainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

            // AllDescendants covers every level below TransformationBase, not only direct
            // subclasses.
            ReadOnlyCollection<DomainClassInfo> derived = baseDomainClassInfo.AllDescendants;
            if (derived != null)
            {
                foreach (DomainClassInfo domainClassInfo in derived)
                {
                    Type item = domainClassInfo.ImplementationClass;

                    // Abstract descendants are skipped, so an element tag naming an abstract class
                    // finds no entry and TryCreateInstance returns null for it.
                    if (!item.IsAbstract)
                    {
                        // is it serializable
                        DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);

                        if (xmlSerializer != null)
                        {
                            string tagName = xmlSerializer.XmlTagName;
                            // A serializer that reports an empty tag, as this class does, is left
                            // out of the table. The abstract base therefore never dispatches to
                            // itself.
                            if (!String.IsNullOrEmpty(tagName))
                            {
                                Debug.Assert(!derivedClasses.ContainsKey(tagName));
                                // The key is the derived serializer's XmlTagName, so renaming a
                                // tag changes which XML elements map to that class.
                                derivedClasses.Add(tagName, domainClassInfo);
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// polymorphic read so app doesn't need to know what the element might be
        /// </summary>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            // asserts and argument checks here and called methods handle exceptions
            Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new ArgumentNullException("serializationContext");
            Debug.Assert(reader != null);
            if (reader == null) throw new ArgumentNullException("reader");
            Debug.Assert(sourceRolePlayer != null);
            if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
            Debug.Assert(partition != null);
            if (partition == null) throw new ArgumentNullException("partition");

            Moniker result = null;

            if (!serializationContext.Result.Failed)
            {
                if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
                {
                    string localName = reader.LocalName;

                    // cache the dictionary since it doesn't change
                    if (derivedClassMonikers == null) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    Debug.Assert(derivedClassMonikers != null);

                    DomainClassInfo domainClassInfo = null;

                    if (derivedClassMonikers.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
                    {
                        // The same cast rule as for element reads applies here, so a derived
                        // serializer of another type would make this call throw
                        // NullReferenceException.
                        TransformationBaseSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as TransformationBaseSerializer;

                        Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");

                        // The moniker is resolved by the concrete class's serializer. Its moniker
                        // tag, not its element tag, selected it.
                        result = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// since this shouldn't be hit - throw
        /// </summary>
        protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// construct the set of known serializable classes - lasts the lifetime of this serializer
        /// Class id->moniker tag name mapping 
        /// </summary>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(derivedClassMonikers == null);

            // Keys are compared with the current culture, as in the element tag table.
            derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            DomainClassInfo baseDomainClassInfo = domainDataDirectory.GetDomainClass(TransformationBase.DomainClassId);

            Debug.Assert(baseDomainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

            ReadOnlyCollection<DomainClassInfo> derived = baseDomainClassInfo.AllDescendants;
            if (derived != null)
            {
                foreach (DomainClassInfo domainClassInfo in derived)
                {
                    // is it serializable
                    DomainClassXmlSerializer xmlSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);

                    if (xmlSerializer != null)
                    {
                        string monikerTag = xmlSerializer.MonikerTagName;
                        if (!String.IsNullOrEmpty(monikerTag))
                        {
                            Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTag));
                            derivedClassMonikers.Add(monikerTag, domainClassInfo);
                        }
                    }
                }
            }

        }
        #endregion //overrides to make the class polymorphically serializable

        #region serializer writer overrides
        /// <summary>
        /// the abstract class cannot be monikerized - report it
        /// </summary>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
        {
            // Referencing an element through the abstract class is reported on the context as a
            // serialization message and nothing is written. The caller should check
            // serializationContext.Result.
            DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "TransformationBase");
        }

        /// <summary>
        /// since this shouldn't be hit - throw
        /// </summary>
        public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
        {
            throw new NotSupportedException();
        }
        #endregion //serializer writer overrides

        #region unchanging virtuals in DomainXmlSerializer --> only reproduced here for safety first

        /// <summary>
        /// Calculate the qualified name for the element. The qualified name is a name 
        /// that must be statically definite and unique within only a single model.
        /// This name is stable across serialization and deserialization
        /// and is used as a serializable representation for a monikerized metaclass
        /// if any of the metaclass properties have <see cref="DomainPropertyInfoAttribute"/>
        /// applied with <c>GeneratesDoubleDerived=true</c>.
        /// A <see langword="null"/> return value indicates that there is no qualified name
        /// avaiable for this element. The default implementation is:
        /// <code language="cs">
        /// <![CDATA[
        ///  public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        ///  {
        ///		return null;
        ///  }
        ///  ]]>
        /// </code>
        /// </summary>
        /// <param name="directory">The serializer directory.</param>
        /// <param name="element">The element.</param>
        /// <returns>A string containing the qualified name, or <see langword="null"/> 
        /// if the element does not have a qualified name.</returns>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            // Get element
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            // depending on the derived type - defer the call to the FlowBase
            TransformationBase transformationBase = element as TransformationBase;

            // In release builds a non-TransformationBase element passes this point, and reading
            // FlowBase then throws NullReferenceException.
            Debug.Assert(transformationBase != null, "Expecting an instance of TransformationBase!");

            // Naming is delegated to the owning flow, so every transformation under one flow gets
            // that flow's qualified name and moniker qualifier.
            ModelElement flowBase = transformationBase.FlowBase;

            if (flowBase != null)
            {

                // The owning flow's serializer is looked up by its runtime domain class. This
                // makes the name come from the concrete flow type, not from a fixed base
                // serializer.
                DomainClassXmlSerializer serializer = directory.GetSerializer(flowBase.GetDomainClass().Id);

                Debug.Assert(serializer != null, "Cannot find serializer for " + flowBase.GetDomainClass().Name + "!");

                return serializer.CalculateQualifiedName(directory, flowBase);
            }
            else
            {
                // A transformation with no owning flow gets an empty string rather than null, so
                // it is still treated as having a qualified name.
                return String.Empty;
            }
        }

        /// <summary>
        /// got to override this so the monikerize the metaclass so we retrieve the right implementation for the model as a whole.
        /// </summary>
        /// <param name="directory">The serializer directory.</param>
        /// <param name="element">The element.</param>
        /// <returns>A string containing the qualified name, or <see langword="null"/> if the
        /// element does not have a qualified name.</returns>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
            // Get element
            Debug.Assert(directory != null);
            if (directory == null) throw new ArgumentNullException("directory");
            Debug.Assert(element != null);
            if (element == null) throw new ArgumentNullException("element");

            // depending on the derived type - defer the call to the FlowBase
            TransformationBase transformationBase = element as TransformationBase;

            Debug.Assert(transformationBase != null, "Expecting an instance of TransformationBase!");

            ModelElement flowBase = transformationBase.FlowBase;
            if (flowBase != null)
            {
                DomainClassXmlSerializer serializer = directory.GetSerializer(flowBase.GetDomainClass().Id);

                Debug.Assert(serializer != null, "Cannot find serializer for " + flowBase.GetDomainClass().Name + "!");

                return serializer.GetMonikerQualifier(directory, flowBase);
            }
            else
            {
                // This returns an empty qualifier, not null, when no flow owns the element,
                // matching CalculateQualifiedName.
                return String.Empty;
            }
        }
        #endregion //unchanging virtuals in DomainXmlSerializer --> only reproduced here for safety first

    }
}

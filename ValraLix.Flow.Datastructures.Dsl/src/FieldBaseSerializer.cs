#define DEBUG

using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement;
using ValraLix.Flow.DataTypes;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// This is the abstract-level serializer for fields. It writes no element of its own (the tag
	/// names are empty) and only picks the serializer for the concrete subclass from the XML tag.
	/// It handles the type and stringLength attributes shared by all subclasses.
	/// </summary>
	public class FieldBaseSerializer : BaseDomainClassSerializer
	{
		#region Member Variables
		private Dictionary<String, DomainClassInfo> derivedClasses;
		private Dictionary<String, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructors
		public FieldBaseSerializer() : base()
		{
		}
		#endregion

		#region Abstract Methods Impl
		/// <summary>
		/// Resets the serializer
		/// </summary>
		public override void Reset()
		{
			// The lookup tables are cleared so that they are rebuilt from the domain directory on
			// the next create call.
			base.Reset();

			// Remove any constructed lookup table
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the XML tag name for this domain class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the tag name under which a Moniker to an instance of the Domain Element will be persisted.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the name of the Moniker attribute that will be used when the Moniker to new instance of the Domain Element is persisted. This is only a suggestion and not necessarily what will be used during serialization.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Reads the current XmlNode and its subtree in order to fully initialize an existing instance of the backing class for the given DomainClassInfo. This instance exists inside the passed in partition.  
		/// This advances reader to the next node.
		/// </summary>
		/// <param name="serializationContext">The DomainModel's serialization context</param>
		/// <param name="element">partially initialized instance of the backing class for the given DomainClassInfo. The instance exists inside the passed in partition. NOTE: the intial instance will contains the already read properties, it is safe to ovewrite these properties if callig properties' setters in this method. </param>
		/// <param name="reader">XmlReader to read data from</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Reads properties/attributes from the current XmlNode that need to be initialized before the instance can be added to its domain data directory.
		/// This relies on the DomainDataDirectory being available, so it needs to be overriden if some properties need to read the DDD
		/// Unlike the Read, this function does not directly modify the XmlReader, but only uses the reader to query state and retrieve data
		/// This is an expiermental method are be prepared to customized your serializers
		/// </summary>
		/// <param name="serializationContext">The DomainModel's serialization context</param>
		/// <param name="element">Properties that can be set before the element is added to thje partition will be set. </param>
		/// <param name="reader">XmlReader to read data from</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			FieldBase instance = element as FieldBase;
			Debug.Assert(instance != null, "Expecting an instance of FieldBase");
			// Each property is read only while no earlier error has been recorded, so one failure
			// stops the rest of the attributes from being applied.
			if (false == serializationContext.Result.Failed)
			{
				String attr_Value = (String)DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
				if (null != attr_Value)
				{
					DataTypeString val;
					// A type value that cannot be converted to DataTypeString is reported through
					// IgnoredPropertyValue and skipped. Loading goes on with the element's
					// existing Type.
					if (SerializationUtilities.TryGetValue<DataTypeString>(serializationContext, attr_Value, out val))
					{
						instance.Type = val;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(DataTypeString), attr_Value);
					}
				}
			}
			if (false == serializationContext.Result.Failed)
			{
				String attr_Value = (String)DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "stringLength");
				if (null != attr_Value)
				{
					UInt16 val;
					// The value must parse as UInt16 (0 to 65535). Text such as "70000" or "-1"
					// fails TryGetValue, so a message is logged and StringLength keeps its current
					// value instead of throwing.
					if (SerializationUtilities.TryGetValue<UInt16>(serializationContext, attr_Value, out val))
					{
						instance.StringLength = val;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "stringLength", typeof(UInt16), attr_Value);
					}
				}
			}
		}

		/// <summary>
		/// Attempts to create an instance of the ModelElement referenced in the source XmlReader at its current node
		/// </summary>
		/// <returns>Null - if mapping for the current node-type was not found</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
            Debug.Assert((null != serializationContext));
            if (null == serializationContext)
                throw new ArgumentNullException("serializationContext");
            Debug.Assert((null != reader));
            if (null == reader)
                throw new ArgumentNullException("reader");
            Debug.Assert((null != partition));
            if (null == partition)
                throw new ArgumentNullException("partition");

            ModelElement instance = null;
            // Only an element node is handled. At end of file, after an earlier failure, or on any
            // other node kind, null is returned.
            if ((false == serializationContext.Result.Failed) && (false == reader.EOF) && (XmlNodeType.Element == reader.NodeType))
            {
                String tagName = reader.LocalName;

                // First call to TryCreateInstance, so create lookup table first if not already constructed
                if (null == derivedClasses)
                    ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

                // Ensure lookup table exists
                Debug.Assert(null != derivedClasses);

                // Then ask custom serialzier to create an empty instance
                DomainClassInfo instanceDomainClass;
                // A tag with no entry gives a null result rather than an error, so the caller can
                // offer the node to other serializers. Matching is case-sensitive and
                // culture-based, as set when the table was built.
                if (derivedClasses.TryGetValue(tagName, out instanceDomainClass) && (null != instanceDomainClass))
                {
                    FieldBaseSerializer serializer = serializationContext.Directory.GetSerializer(instanceDomainClass.Id) as FieldBaseSerializer;
                    Debug.Assert(null != serializer, "Cannot find serializer for " + instanceDomainClass.Name + "!");
                    // Creation is handed to the serializer of the concrete subclass because this
                    // class throws from CreateInstance. Every class in the table must therefore
                    // have a FieldBaseSerializer, or the cast yields null and the call fails.
                    instance = serializer.CreateInstance(serializationContext, reader, partition);
                }
            }
            return instance;
		}

		/// <summary>
		/// Default implementation of CreateInstance that instantiates an instance of the domainclass of this
		/// serializer's T using the constructor taking (Partition) signature.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">Partition</param>
		/// <returns>ModelElement instancew</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new System.NotSupportedException();
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == derivedClasses);
			// The table is built once per serializer and reused until Reset clears it, so changes
			// to the domain model after the first lookup are not seen until then.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(FieldBase.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = rootDomainClass.AllDescendants;
			if (null != descendants)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					Type descendantImplementationType = descendant.ImplementationClass;
					// Abstract subclasses are left out because no instance of them can be created.
					// The moniker table below does not apply this filter, since a reference may
					// name any class.
					if (false == descendantImplementationType.IsAbstract)
					{
						// custom serializer
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							// Serializers that return an empty tag, including this one, are never
							// added, so the base class itself cannot be the target of a lookup.
							if (false == String.IsNullOrEmpty(tagName))
							{
								// Two concrete subclasses with the same tag would make Add throw.
								// The assert reports the clash sooner in debug builds.
								Debug.Assert(false == derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Attempts to ccreate an instance of Moniker refernced by the current node of the source XmlReader.
		/// Occurs when deserializing non containment relationship elements. When encountering a valid node fot this
		/// serializer, this function will first create a specialized serializer with which to create the desired element
		/// </summary>
		/// <param name="sourceRolePlayer">The instance of the element that plays the source role of the relationship</param>
		/// <param name="relDomainClassId">The Guid of the relationship that links this type of element with its source element</param>
		/// <returns>Null - if mapping for the current node-type was not found</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert((null != serializationContext));
			if ((null == serializationContext))
				throw new ArgumentNullException("serializationContext");
			Debug.Assert((null != reader));
			if ((null == reader))
				throw new ArgumentNullException("reader");
			Debug.Assert((null != sourceRolePlayer));
			if ((null == sourceRolePlayer))
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert((null != partition));
			if (null == partition)
				throw new ArgumentNullException("partition");

			Moniker moniker = null;
			// The same guard as TryCreateInstance applies: references are looked up only on
			// element nodes while the result has not failed.
			if ((false == serializationContext.Result.Failed) && (false == reader.EOF) && (XmlNodeType.Element == reader.NodeType))
			{
				String tagName = reader.LocalName;

				// First call to TryCreateMonikerInstance, so create lookup table first if not already constructed
				if (null == derivedClassMonikers)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

				// Ensure lookup table exists
				Debug.Assert(null != derivedClassMonikers);

				// Then ask custom serialzier to create an empty instance
				DomainClassInfo monikerDomainClass;
				if (derivedClassMonikers.TryGetValue(tagName, out monikerDomainClass) && (null != monikerDomainClass))
				{
					FieldBaseSerializer serializer = serializationContext.Directory.GetSerializer(monikerDomainClass.Id) as FieldBaseSerializer;
					Debug.Assert(null != serializer, "Cannot find serializer for " + monikerDomainClass.Name + "!");
					// As with instances, the moniker is built by the concrete subclass's
					// serializer. This relies on that subclass overriding MonikerAttributeName,
					// because here it is empty.
					moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}

		/// <summary>
		/// Default implementation of CreateMonikerInstance that instantiates an instance of the domainclass of this
		/// serializer's T using the constructor taking (Partition) signature.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The element present at the source role of the relationship that contains this Moniker</param>
		/// <param name="relDomainClassId">The Guid of the relationship that attaches the Moniker to its containing element</param>
		/// <param name="partition">Partition</param>
		/// <returns>ModelElement instancew</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			String stringValue = (String)DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty reference attribute is reported and returns null, so the
			// relationship is dropped instead of pointing at nothing.
			if (String.IsNullOrEmpty(stringValue))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(null != serializer, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The reference is resolved against FieldBase.DomainClassId, not the subclass, so one
			// moniker format covers every field kind.
			Moniker result = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, FieldBase.DomainClassId, stringValue, partition.Store);
			// The location, line and column are recorded so that an unresolved reference can be
			// reported at its place in the file. Readers without IXmlLineInfo leave line and
			// column unset.
			result.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (null != lineInfo)
			{
				result.Line = lineInfo.LineNumber;
				result.Column = lineInfo.LinePosition;
			}
			return result;
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == derivedClassMonikers);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootDomainClass = domainDataDirectory.GetDomainClass(FieldBase.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = rootDomainClass.AllDescendants;
			if (null != descendants)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					// custom serializer
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (false == String.IsNullOrEmpty(tagName))
						{
							Debug.Assert(false == derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, descendant);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// This function will be called in place of the Write function, if the ModelElement should be serialized
		/// as a Moniker. It only needs to be overriden for elements in the ModelRoot aggregate that can be 
		/// monikerized (contain a Guid attribute). Unlike the Write function,
		/// this function does not directly modify the XmlWriter, but only uses the writer to write serialized state.
		/// </summary>
		/// <param name="serializationContext">SerilaizationContext</param>
		/// <param name="element">element to persist</param>
		/// <param name="writer">XmlWriter to write data to</param>
		/// <param name="sourceRolePlayer">The element check to see if it needs to be written out or it can be skipped if its
		/// sourceRole is not being persisted</param>
		/// <param name="relSerializer">The relationship that connects the source element to this element</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Fields cannot be written as monikers. Any attempt is only reported as a message, and
			// nothing is written.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FieldBase");
		}

		/// <summary>
		/// Writes out an xmlrepresentation of the DomainInstance modelElement that this serializer handles.
		/// </summary>
		/// <param name="serializationContext">SerilaizationContext</param>
		/// <param name="element">element to persist</param>
		/// <param name="writer">XmlWriter to write data to</param>
		/// <param name="rootElementSettings">Not Used, enables root elements to write out pertinent schema data.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Writes model element properties out as XmlWriter attribute properties.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">element to persist</param>
		/// <param name="writer">XmlWriter</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			FieldBase instance = element as FieldBase;
			Debug.Assert(instance != null, "Expecting an instance of FieldBase");

			// The result is checked again after the conversion because GetString can itself record
			// a failure, and in that case no attribute is written.
			if (false == serializationContext.Result.Failed)
			{
				DataTypeString propValue = instance.Type;
				String stringValue = (String)SerializationUtilities.GetString<DataTypeString>(serializationContext, propValue);
				if (false == serializationContext.Result.Failed)
				{
					// The type attribute is left out when its string form equals a single space,
					// which is treated here as the default; setting
					// WriteOptionalPropertiesWithDefaultValue forces it to be written anyway. A
					// reader then sees no type attribute and keeps whatever value the element
					// already had.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(stringValue, " ") != 0))
					{
						DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", stringValue);
					}
				}
			}
			if (false == serializationContext.Result.Failed)
			{
				UInt16 propValue = instance.StringLength;
				String stringValue = (String)SerializationUtilities.GetString<UInt16>(serializationContext, propValue);
				if (false == serializationContext.Result.Failed)
				{
					// The stringLength attribute is left out when its string form is exactly "20",
					// so a field with StringLength 20 produces no attribute while 21 writes
					// stringLength="21". The comparison is ordinal on the text, so it relies on
					// GetString giving the plain decimal form.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || (string.CompareOrdinal(stringValue, "20") != 0))
					{
						DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "stringLength", stringValue);
					}
				}
			}
		}

		/// <summary>
		/// Must return a string that uniquely identifies this ModelElement amongst its siblings relative to its
		/// direct parents. Siblings are elements that share the same Embedding Relationship
		///
		/// This function will be called on every ModelElement that is monikrized for an object contained
		/// within the ModelRoot. 
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (null == directory)
				throw new ArgumentNullException("directory");
			Debug.Assert(null != element);
			if (null == element)
				throw new ArgumentNullException("element");

			FieldBase instance = element as FieldBase;
			Debug.Assert(instance != null, "Expecting an instance of FieldBase!");

			// Each field is identified by its Guid, which stays unique among siblings even when
			// they share a name.
			String qualityTag = SerializationUtilities.GetString<Guid>(instance.Guid);

			// Calculate qualified name of parent
			string parentQualityTag = null;
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
			if (null != parent)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(null != serializer, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				parentQualityTag = serializer.CalculateQualifiedName(directory, parent);
			}

			// Construct qualitiedname by appending instance name to parent's qualified name
			if (String.IsNullOrEmpty(parentQualityTag))
				return String.Format(CultureInfo.CurrentCulture, "/{0}", qualityTag);
			else if (SimpleMonikerResolver.IsFullyQualified(parentQualityTag))
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentQualityTag, qualityTag);
			else
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentQualityTag, qualityTag);
		}

		/// <summary>
		/// This function must return a string that identifies how to scope the current model element
		/// in its immeidate containing relationship.
		///
		/// Containing element can be found from walking up the tree: element.GetParent().GetParentPath()
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(null != directory);
			if (null == directory)
				throw new ArgumentNullException("directory");
			Debug.Assert(null != element);
			if (null == element)
				throw new ArgumentNullException("element");

			FieldBase instance = element as FieldBase;
			Debug.Assert(instance != null, "Expecting an instance of FieldBase!");

			// A field has no scope of its own and takes its qualifier from its embedding parent. A
			// field that is not embedded gets an empty qualifier.
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
			if (null != parent)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(null != serializer, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, parent);
			}
			return String.Empty;
		}
		#endregion
	}
}

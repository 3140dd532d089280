using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer
	/// </summary>
	public class OperatorShapeSerializer : NodeShapeSerializer
	{
		#region Constructor
		/// <summary>
		/// OperatorShapeSerializer Constructor
		/// </summary>
		public OperatorShapeSerializer()
		{
		}
		#endregion
		#region Overridden Methods
		/// <summary>
		/// Reset the dictionaries that hold elements' views and markers
		/// </summary>
		public override void Reset()
		{
			// call the base
			base.Reset();
			// must also reset our own dictionaries
			this.derivedClasses = null;
			// Both lookup tables are cached from the serializer directory. Clearing them makes
			// them rebuild on next use against the current directory.
			this.derivedClassMonikers = null;
		}
		#endregion
		#region Elements
		#region XmlTagName
		/// <summary>
		/// XML tag name for OperatorShape.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "operatorShape"; }
		}
		#endregion
		#region MonikerTagName
		/// <summary>
		/// Gets the tag name used to persist monikers of OperatorShape instances.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "operatorShapeMoniker"; }
		}
		#endregion
		#region MonikerAttributeName
		/// <summary>
		/// Gets the name of the attribute that contains the moniker of a
		/// OperatorShape instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion
		#region Serializers override

		#region Read/TryCreateInstance/CreateInstance Methods
		/// <summary>
		/// Reads a OperatorShape instance from the specified XML reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory instance of the element.</param>
		/// <param name="reader">The XmlReader to deserialize from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// read properties from attributes
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Children are read only if the attribute pass did not fail. The end-of-element skip
			// below still runs, so the reader always leaves this element.
			if(!serializationContext.Result.Failed)
			{
				// Read past the start element node
            	if(!reader.IsEmptyElement)
            	{
					// Skip anything that isn't an element til we reach the first child
					SerializationUtilities.SkipToFirstChild(reader);
					// Read extensions
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Read the element
					while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// read elements
						base.ReadElements(serializationContext, element, reader);
						// check if there was no reader issue
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Invalid element unexpected!
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// skip this element
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Skip past the end node
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Attempts to create a OperatorShape instance from an xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">The partition containing the root model element.</param>
		/// <returns>A OperatorShape instance if the reader contains a OperatorShape element, otherwise null.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement instance = null;

			// Verify we have successfully read elements and are not at the end docoument.
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Try to create current class
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Not the class we initially asked for, 
					// It might be a derived class, look into the derived classes table to find out.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);

					DomainClassInfo dci = null;
					// Unknown tag names leave instance null, so the caller can try other
					// serializers or report the element.
					if (this.derivedClasses.TryGetValue(localName, out dci) && dci != null)
					{
						// Only serializers that derive from OperatorShapeSerializer are used here.
						// Any other serializer type gives null, so the next line would fail.
						OperatorShapeSerializer ser = serializationContext.Directory.GetSerializer(dci.Id) as OperatorShapeSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + dci.Name + "!");
						instance = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// Creates a OperatorShape instance from an xml element. Assumes the
		/// Xml element maps directly to the custom type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="partition">The partition containing the root model element.</param>
		/// <returns>A OperatorShape instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Special case On Demand Id generation
			// This eliminates the need to do a schema update step for every model that uses a generated Id
			string id = reader.GetAttribute("Id");
			Guid guid;
			try
			{
				if (string.IsNullOrEmpty(id))
				{
					// A missing or empty Id gets a fresh GUID, and a warning is logged rather than
					// failing the load. A reference elsewhere in the file that used the missing Id
					// cannot resolve to this new value.
					guid = Guid.NewGuid(); // generate an id
					// log a warning that id was not specified and was automatically generated
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					// A non-empty value that is not a valid GUID throws here; the catch blocks
					// below report it, and the method then returns null instead of creating a
					// shape.
					guid = new Guid(id);
				}
				// Note: by specifying the preferedId of OperatorShape as the guid
				// we are creating above we are avoiding an unnecessary extra fixup phase.
				return new OperatorShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch(ArgumentNullException)
			{
				// then, new Guid(value) or new Guid(values) failed.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch(FormatException)
			{
				// then, new Guid(value) or new Guid(values) failed.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch(OverflowException)
			{
				// then, new Guid(value) or new Guid(values) failed.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			// Reached only after a bad Id has been reported. Callers get null and no OperatorShape
			// is created for this element.
			return null;
		}

		/// <summary>
		/// Construct a the lookup table that contains OperatorShape and its all
		/// derived classes. The lookup table stores xml tag name and its corresponding
		/// DomainClassInfo. It is used in the TryCreateInstance(...) method
		/// to figure out which element to initiate given an xml tag name
		/// (if it is for the derived class).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory object contains the information of all the domain classes.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// The keys are XML tag names, and they use the same culture comparer as the direct tag
			// check in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo modelRootDci = domainDataDirectory.GetDomainClass(OperatorShape.DomainClassId);
			Debug.Assert(modelRootDci != null, "Cannot find DomainClassInfo for ModelRoot!");

			// add all of the descendants of our base
			// we do this so that any NGC derived elements are formatted as OperatorShape
			ReadOnlyCollection<DomainClassInfo> derivedDcis = modelRootDci.AllDescendants;
			if (derivedDcis != null)
			{
				foreach (DomainClassInfo dci in derivedDcis)
				{
					Type type = dci.ImplementationClass;
					// Abstract classes cannot be instantiated from XML, so they get no tag entry.
					// The moniker table below has no such filter, because a reference may name any
					// descendant.
					if (!type.IsAbstract) // filter abstract elements
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(dci.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two descendants with the same tag would make Add throw an
								// ArgumentException. The assert only reports this in debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, dci);
							}
						}
					}
				}
			}
		}
		#endregion // Read/TryCreateInstance/CreateInstance Methods
		#region Moniker Resolution
		/// <summary>
		/// Attempts to create a moniker instance from an xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The ModelElement object at the source of the relationship.</param>
		/// <param name="relDomainClassId">The unique DomainClassId of the custom relationship for this moniker.</param>
		/// <param name="partition">The partition containing the root model element.</param>
		/// <returns>A Moniker instance if the reader contains a Moniker element, otherwise null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;

			// Verify we have successfully read elements and are not at the end docoument.
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Try to create current class
				if (String.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Not the class we initially asked for, 
					// It might be a derived class, look into the derived classes table to find out.
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);

					DomainClassInfo dci = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out dci) && dci != null)
					{
						OperatorShapeSerializer ser = serializationContext.Directory.GetSerializer(dci.Id) as OperatorShapeSerializer;
						Debug.Assert(ser != null, "Cannot find serializer for " + dci.Name + "!");
						moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates a Moniker instance from from an xml element. Assumes the
		/// Xml element maps directly to the custom type.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader</param>
		/// <param name="sourceRolePlayer">The ModelElement object at the source of the relationship.</param>
		/// <param name="relDomainClassId">The unique DomainClassId of the custom relationship for this moniker.</param>
		/// <param name="partition">The Domain&lt;see cref="Partition"/> containing the root element.</param>
		/// <returns>A Moniker instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Qualifier is not included. OperatorShape does not have element
			// and class name as qualifier.
			string qualifiedId = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A moniker without an Id is reported and skipped. It is not given a generated GUID,
			// because a new GUID could never match an existing shape.
			if (string.IsNullOrEmpty(qualifiedId))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid guid = new Guid(qualifiedId);

				// Convert the guid to a properly formatted string (include the dashes).
				qualifiedId = guid.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the normalized Id, the relationship class and the OperatorShape
				// class, so one GUID can be referred to through several relationships without
				// clashing.
				Moniker moniker = new Moniker(new MonikerKey(qualifiedId, relDomainClassId, OperatorShape.DomainClassId, partition.Store), partition.Store);

				// Report the current position of the reader in the current file to
				// the Location object
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader tracks positions, so that a
				// moniker that cannot be resolved can be reported at its place in the file.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch(FormatException)
			{
				// then, new Guid(value) fails
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedId);
			}
			catch(OverflowException)
			{
				// then, new Guid(value) fails
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), qualifiedId);
			}
			return null;
		}

		/// <summary>
		/// Construct a the lookup table that contains OperatorShape and its all
		/// derived classes. The lookup table stores moniker tag name and its corresponding
		/// DomainClassInfo. It is used in the TryCreateMonikerInstance(...) method
		/// to figure out which moniker to initiate given an xml tag name
		/// (if it is for the derived class).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory object contains the information of all the domain classes.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo modelRootDci = domainDataDirectory.GetDomainClass(OperatorShape.DomainClassId);
			Debug.Assert(modelRootDci != null, "Cannot find DomainClassInfo for ModelRoot!");

			// add all of the descendants of our base
			// we do this so that any NGC derived elements are formatted as OperatorShape
			ReadOnlyCollection<DomainClassInfo> derivedDcis = modelRootDci.AllDescendants;
			if (derivedDcis != null)
			{
				foreach (DomainClassInfo dci in derivedDcis)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(dci.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, dci);
						}
					}
				}
			}
		}
		/// <summary>
		/// Called when a relationship has to be serialized, but does not have a
		/// valid relationship instance serializer. This gives the serializer
		/// for the non-existant relationship a chance to instantiate the ends of
		/// the relationship as monikers.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory instance of the element.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		/// <param name="sourceRolePlayer">The ModelElement object at the source of the relationship.</param>
		/// <param name="relSerializer">The relationship that has to be serialized.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");


			// Qualifier is not included. OperatorShape does not have element
			// and class name as qualifier.
			string qualifiedId = this.CalculateQualifiedName(serializationContext.Directory, element);

			Debug.Assert(!string.IsNullOrEmpty(qualifiedId));

			// A reference is written as an empty moniker element that holds only the target's Id.
			// No qualifier is added, matching GetMonikerQualifier.
			writer.WriteStartElement(this.MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedId);
			writer.WriteEndElement();
		}
		#endregion // Moniker Resolution
		#region Write Methods
		/// <summary>
		/// Writes the XML serialization of a OperatorShape instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory instance of the element.</param>
		/// <param name="writer">The XmlWriter to serialize to.</param>
		/// <param name="rootElementSettings">Xml settings for the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// This lets us special case first element written
			// to include standard domain model namespaces
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			// Write out the ModelElement
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); // supports backward compat seattle->jill
			// The Id is written in "D" form, the same form that moniker reading normalizes to, so
			// references written elsewhere match it.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Write extensions here
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if(!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			// The end element is written even after a failure, so the XML stays well-formed.
			writer.WriteEndElement();
		}
		#endregion // Write Methods
		#region Other
		/// <summary>
		/// Gets a string representation of the relative/qualified name of the instance
		/// relative to its containing partition.
		/// </summary>
		/// <param name="directory">The schema directory for this model.</param>
		/// <param name="element">The element to be named.</param>
		/// <returns>A string representation of the relative/qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// A non-OperatorShape element makes domainElem null. The assert reports this only in
			// debug builds, and the next line then throws a NullReferenceException.
			OperatorShape domainElem = element as OperatorShape;

			Debug.Assert(domainElem != null, "Expecting an instance of OperatorShape!");
			return domainElem.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets a string representation of the relative/qualified name of the instance
		/// relative to its containing partition.
		/// </summary>
		/// <param name="directory">The schema directory for this model.</param>
		/// <param name="element">The element to be named.</param>
		/// <returns>A string representation of the relative/qualified name.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// OperatorShape does not use qualifier
			return string.Empty;
		}
        #endregion Other

		#endregion
		#endregion


        private Dictionary<string, DomainClassInfo> derivedClasses;
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;


    }
}

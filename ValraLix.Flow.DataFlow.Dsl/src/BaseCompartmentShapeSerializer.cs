using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using Microsoft.VisualStudio.Modeling;
namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer for element BaseCompartmentShape
	/// </summary>
	public class BaseCompartmentShapeSerializer : Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShapeSerializer
	{
		#region Constructor, Reset
		/// <summary>
		/// Initializes a new instance of <see cref="BaseCompartmentShapeSerializer"/>. 
		/// </summary>
		public BaseCompartmentShapeSerializer() : base()
		{
		}
		
		/// <summary>
		/// Reset serialization cache.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			
			// The two lookup tables depend on the serializer directory and domain data directory
			// of the context that built them, so they are dropped here and rebuilt lazily on the
			// next read.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion
		
		#region Public Read methods
		/// <summary>
		/// Gets string used for XML tag name.
		/// </summary>
		public override string XmlTagName
		{
			
			[DebuggerStepThrough()]
			get { return "baseCompartmentShape"; }
		}
		/// <summary>
		/// Gets string used for moniker XML tag name.
		/// </summary>
		public override string  MonikerTagName
		{
			
			[DebuggerStepThrough()]
			get { return "baseCompartmentShapeMoniker"; }
		}
		/// <summary>
		/// Gets string used for moniker attribute
		/// </summary>
		public override string MonikerAttributeName
		{
			
			[DebuggerStepThrough()]
			get { return "Id"; }
		}
		/// <summary>
		/// Reads a BaseCompartmentShape element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance of BaseCompartmentShape to be serialized.</param>
		/// <param name="reader">XmlReader to read serialized data from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child content is only read if the attributes were read without failure; otherwise
			// the whole element is skipped below.
			if (!serializationContext.Result.Failed)
			{
				// Check if we have a child element
				if (!reader.IsEmptyElement)
				{
					// Go to first child element
					SerializationUtilities.SkipToFirstChild(reader);

					// First, read extensions
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Each pass lets ReadElements consume the children it recognises; any element
					// still current afterwards is unknown, so it is reported and skipped, which
					// guarantees the loop advances rather than spinning on the same node.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							// Either way, skip to (hopefully next sibling element or) element end tag
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This moves the reader past this element's end tag (or past the empty element),
			// leaving it on the next sibling for the caller, even after a failure.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Tries to create a new instance of BaseCompartmentShape.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Serialized element to represent BaseCompartmentShape.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <returns>ModelElement that was created an initialized properly, or null if something failed.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Only an exact match on this class's own tag creates a BaseCompartmentShape; any
				// other tag is looked up among derived classes, and an unknown tag leaves the
				// result null without logging anything.
				if (String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check if this is a derived type

					// First, construct table of derived element local names (lazy construction)
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedType = null;
					// A derived entry is only ever added with a non-null DomainClassInfo, so the
					// null test is a guard; the derived serializer is called directly on
					// CreateInstance to avoid dispatching through TryCreateInstance again.
					if (derivedClasses.TryGetValue(localName, out derivedType) && (derivedType != null))
					{
						BaseCompartmentShapeSerializer derivedTypeSerializer = 
							serializationContext.Directory.GetSerializer(derivedType.Id) as BaseCompartmentShapeSerializer;
						Debug.Assert(derivedTypeSerializer != null, "Cannot find serializer for " + derivedType.Name + "!");
						// If the directory returns a serializer that is not a
						// BaseCompartmentShapeSerializer, the cast yields null and this call
						// throws NullReferenceException in release builds, where the assertion is
						// absent.
						element = derivedTypeSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Creates a new instance of BaseCompartmentShape
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Serialized element to represent BaseCompartmentShape.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <returns>ModelElement that was created an initialized properly, or null if something failed.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Guid elementId;
			string idString = reader.GetAttribute("Id");
			try
			{
				if (string.IsNullOrEmpty(idString))
				{
					// A missing or empty Id does not fail the read: the shape gets a fresh
					// identity and only a message is logged, so any moniker that referred to the
					// old id will no longer resolve to this shape.
					elementId = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// new Guid(string) accepts the usual textual forms; a malformed value throws
					// FormatException or OverflowException, which the handlers below report as an
					// invalid "Id" and turn into a null result instead of aborting the load.
					elementId = new Guid(idString);
				}
				ModelElement result = new BaseCompartmentShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId)
				);
				
				return result;
			}
			catch (ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
				return null;
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
				return null;
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
				return null;
			}
}

		/// <summary>
		/// Constructs table of xml tag names to DomainClassInfo for all derived classes of BaseCompartmentShape.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use for retrieving necessary DomainClassInfo.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo root = domainDataDirectory.GetDomainClass(BaseCompartmentShape.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerived = root.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derived in allDerived)
				{
					// Skip abstract classes - they cannot be serialized anyway.
					Type derivedType = derived.ImplementationClass;
					// Abstract classes never appear as element tags, so they are left out of the
					// element table; the moniker table below keeps them, because a reference may
					// name an abstract type.
					if (!derivedType.IsAbstract)
					{
						DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(derived.Id);
						if (elementSerializer != null)
						{
							string tagName = elementSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two derived classes sharing a tag name would make Add throw
								// ArgumentException; the assertion only reports it earlier in
								// debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, derived);
							}
						}
					}
				}
			}
		}

		#endregion
		
		#region Public Moniker methods
		
		/// <summary>
		/// Try to create a new instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Serialized element to represent BaseCompartmentShape.</param>
		/// <param name="sourceRolePlayer">Element that plays the "source" role for the relationship we need to create instance for.</param>
		/// <param name="relDomainClassId">Relationship class.</param>
		/// <param name="partition">Partition to create element in.</param>
		/// <returns>Moniker to created element instance.</returns>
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

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check if this is a derived type

					// First, construct table of derived element local names (lazy construction)
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedType = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedType) && (derivedType != null))
					{
						BaseCompartmentShapeSerializer derivedTypeSerializer = 
							serializationContext.Directory.GetSerializer(derivedType.Id) as BaseCompartmentShapeSerializer;
						Debug.Assert(derivedTypeSerializer != null, "Cannot find serializer for " + derivedType.Name + "!");
						moniker = derivedTypeSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a new instance of a Moniker
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Serialized element to represent BaseCompartmentShape.</param>
		/// <param name="sourceRolePlayer">Element that plays the "source" role for the relationship we need to create instance for.</param>
		/// <param name="relDomainClassId">Relationship class.</param>
		/// <param name="partition">Partition to create element in.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerAttribute = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty moniker attribute logs a message and yields null, so the
			// reference is dropped rather than failing the whole load.
			if (string.IsNullOrEmpty(monikerAttribute))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			
			try
			{
				// Make sure moniker is well-formed.
				Guid id = new Guid(monikerAttribute);
				// Round-tripping through Guid normalises the key to the "D" form (32 hex digits
				// with hyphens, lower case), so a moniker written in braces or upper case still
				// matches the key produced by CalculateQualifiedName.
				monikerAttribute = id.ToString("D", CultureInfo.CurrentCulture);
				
				Moniker moniker = new Moniker(
					new MonikerKey(monikerAttribute, relDomainClassId, BaseCompartmentShape.DomainClassId, partition.Store),
					partition.Store
				);
				
				// set Location and Line/Column
				moniker.Location = serializationContext.Location;
				// Line and column are only recorded when the reader tracks positions; otherwise
				// the moniker keeps only the location of the context.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttribute);
				return null;
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttribute);
				return null;
			}
		}

		/// <summary>
		/// Constructs table of xml tag names to DomainClassInfo for all derived classes of BaseCompartmentShape.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use for retrieving necessary DomainClassInfo.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo root = domainDataDirectory.GetDomainClass(BaseCompartmentShape.DomainClassId);
			Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerived = root.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derived in allDerived)
				{
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(derived.Id);
					if (elementSerializer != null)
					{
						string tagName = elementSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, derived);
						}
					}
				}
			}
		}
		/// <summary>
		/// Write Moniker to a referenced Element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">BaseCompartmentShape instance to be serialized.</param>
		/// <param name="writer">XmlWrite to write serialized data to.</param>
		/// <param name="sourceRolePlayer">Element that plays the "source" role for the relationship we need to create instance for.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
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

			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}


		#endregion
		
		#region Public Write method
		
		/// <summary>
		/// Writes a BaseCompartmentShape element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance of BaseCompartmentShape to be serialized.</param>
		/// <param name="writer">XmlWrite to write serialized data to.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// The namespace is written only when this shape is serialized as a document root with
			// a target namespace; nested shapes inherit the namespace of the enclosing element.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
 				writer.WriteStartElement(XmlTagName);
			}
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); // 4 means build # + revision #
			// The Id attribute is always written so that CreateInstance can restore the same
			// identity and monikers pointing at this shape still resolve.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element, which mirrors ReadExtensions being
			// called on the first child during reading.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		#endregion
		
		#region Serialization Helpers
		/// <summary>
		/// Calculate target element's requested moniker portion.
		/// </summary>
		/// <param name="directory">Current DomainClassXmlSerializationDirectory.</param>
		/// <param name="element">Element for we need to compute name for.</param>
		/// <returns>Non-empty qualified name for the given element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			BaseCompartmentShape baseCompartmentShape = element as BaseCompartmentShape;
			Debug.Assert(baseCompartmentShape != null, "Expecting an instance of BaseCompartmentShape!");
			// This must use the same "D" format as CreateMonikerInstance, otherwise written
			// monikers would not match the keys built when they are read back.
			return baseCompartmentShape.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets monikers qualifier for given element.
		/// </summary>
		/// <param name="directory">Current DomainClassXmlSerializationDirectory.</param>
		/// <param name="element">Element for we need to compute name for.</param>
		/// <returns>Modeling qualifier part.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// Monikers for this shape carry no qualifier; the plain Id is enough to identify it.
			return string.Empty;
		}


		#endregion
		
		#region Private fields
		
		/// <summary>
		/// Maps XML tag names of concrete derived classes to their domain class; built lazily on
		/// first use and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps moniker tag names of all derived classes, abstract ones included; built lazily and
		/// cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
	}
}

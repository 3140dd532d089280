using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Xml;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// XML serializer for classes derived from domain class VariableShape.
	/// </summary>
	public class VariableShapeSerializer : NodeShapeSerializer
	{
		#region Fields

		/// <summary>
		/// Maps the element tag name of each non-abstract class derived from VariableShape to its
		/// domain class. It is built on first use and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag name of each class derived from VariableShape to its domain class.
		/// It is kept apart from derivedClasses because element tags and moniker tags are looked up
		/// separately.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructors

		/// <summary>
		/// Constructor for VariableShapeSerializer.
		/// </summary>
		public VariableShapeSerializer()
		{
		}

		#endregion
		#region Methods

		/// <summary>
		/// Resets the serializer state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Clearing the lookup tables makes the next read rebuild them from the current
			// directory. Otherwise a table built against an earlier directory would keep being
			// used.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion
		#region Reading

		#region Properties

		/// <summary>
		/// Gets the tag name for this element.
		/// </summary>
		/// <value>String</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is written by Write and matched in TryCreateInstance. Changing it
				// breaks reading of files that were saved with the old tag.
				return "variableShape";
			}
		}

		/// <summary>
		/// Gets the moniker tag name for the element being serialized.
		/// </summary>
		/// <value>String</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is written by WriteMoniker and matched in TryCreateMonikerInstance, so
				// both sides must agree.
				return "variableShapeMoniker";
			}
		}
		
		/// <summary>
		/// Gets the moniker attribute name for the element being serialized.
		/// </summary>
		/// <value>String</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// This is the same attribute name that CreateInstance reads and Write emits as the
				// element's Guid.
				return "Id";
			}
		}
		
		#endregion

		#region Read(SerializationContext, ModelElement, XmlReader)

		/// <summary>
		/// Reads the element tag.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element being read</param>
		/// <param name="reader">Xml Reader</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Read domain properties.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Properties are read first. If they failed, no children are read, but the element is
			// still skipped below so the reader stays aligned.
			if (!serializationContext.Result.Failed)
			{
				// If not empty, read out domain properties, then read nested elements.
				if (!reader.IsEmptyElement)
				{
					// Move to first child element.
					SerializationUtilities.SkipToFirstChild(reader);

					#region Extensions

					// Extensions are read before the domain child elements, so they are consumed
					// ahead of the loop below.
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					#endregion

					#region Elements

					// Each pass either has the base class consume one child element or reports and
					// skips it. Either way the reader advances and the loop cannot stall on an
					// unknown element.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						// Let the base class read the element if it can.
						base.ReadElements(serializationContext, element, reader);

						// Check that neither the base class nor the extension read the element.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Unknown nested child element.
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skip it.
							SerializationUtilities.Skip(reader);
						}
					}

					#endregion
				}
			}
		
			// Move to next element.
			SerializationUtilities.Skip(reader);
		}

		#endregion
		#region TryCreateInstance(SerializationContext, XmlReader, partition)

		/// <summary>
		/// Called to try and create the element based on the XmlReader input.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>ModelElement, null if not recognized.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			ModelElement modelElement = null;

			// Check for failure and invalid parameters.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tag = reader.LocalName;
				// The tag comparison is culture-sensitive, using CurrentCulture. The lookup table
				// below uses StringComparer.CurrentCulture to match it.
				if (string.Compare(tag, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of the type
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on the first tag that is not this class's own tag.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo domainClass;
					// A tag that is not in the table leaves modelElement null, which means the tag
					// is not recognized rather than an error.
					if (derivedClasses.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							// The derived class's own serializer creates the instance, so it gets
							// its own concrete type and its own Id handling.
							VariableShapeSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as VariableShapeSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							modelElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
		
			return modelElement;
		}

		#endregion
		#region CreateInstance(SerializationContext, XmlReader partition)

		/// <summary>
		/// Create the model element based on the XmlReader input.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>ModelElement</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// A missing or empty Id is not fatal. A new Guid is generated and a MissingId message
			// is reported, so the element still loads but with a fresh identity.
			string idAttribute = reader.GetAttribute("Id");
			Guid id;
			ModelElement element;
			try
			{
				if (string.IsNullOrEmpty(idAttribute))
				{
					id = Guid.NewGuid();
					DatastructuresSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
					id = new Guid(idAttribute);
				// The element is created with the Id already assigned, so references to it by
				// moniker resolve to the same Guid.
				element = new VariableShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));				
			}
			catch (System.ArgumentNullException ex)
			{
				// Each Guid parse failure reports InvalidPropertyValue and returns null instead of
				// throwing. The caller then treats the element as not created.
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttribute);
				element = null;
			}
			catch (System.FormatException ex)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttribute);
				element = null;
			}
			catch (System.OverflowException ex)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAttribute);
				element = null;
			}
				return element;
		}

		#endregion
		#region ConstructDerivedClassesLookupTable(SerializationContext, DomainDataDirectory)

		/// <summary>
		/// Constructs a dictionary to map from tag name onto domain class, for all classes derived from VariableShape
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use to resolve domain names.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// CurrentCulture comparison matches the string.Compare calls used for the own-tag
			// check.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(VariableShape.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");			
				
			ReadOnlyCollection<DomainClassInfo> domainSubclasses = domainClass.AllDescendants;
			
			if (domainSubclasses != null)
			{
				foreach (DomainClassInfo childDomainClass in domainSubclasses)
				{
					Type type = childDomainClass.ImplementationClass;
					// Abstract descendants cannot be instantiated, so they get no element tag
					// entry. The moniker table below does not filter them out.
					if (type.IsAbstract)
						continue;

					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childDomainClass.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.XmlTagName;
						// Serializers with an empty tag, such as abstract ones, are left out of
						// the table.
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// Two derived classes sharing one tag would make Add throw. The assert
							// flags this earlier in debug builds.
							Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
							derivedClasses.Add(xmlTagName, childDomainClass);
						}
					}
				}
			}
		}

		#endregion
		#region TryCreateMonikerInstance(SerializationContext, XmlReader, ModelElement, Guid, Partition)

		/// <summary>
		/// Called to try and create a moniker based on the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader containing the serialized moniker.</param>
		/// <param name="sourceRolePlayer">Source role player of relationship or owner of the element</param>
		/// <param name="relDomainClassId">Domain class we were serialized in if we are a relationship.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Moniker instance, null if not recognized.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
		
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			
			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
				
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
				
			Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");
		
			Moniker moniker = null;

			// Check for failure and invalid parameters.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tag = reader.LocalName;
				// An exact match on this class's own moniker tag is handled here. Derived classes
				// are resolved through the moniker table.
				if (string.Compare(tag, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create an instance of the type.
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo domainClass;
					// An unknown moniker tag returns null so that another serializer can try the
					// element.
					if (derivedClassMonikers.TryGetValue(tag, out domainClass))
					{
						if (domainClass != null)
						{
							VariableShapeSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as VariableShapeSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
		
			return moniker;
		}
		
		#endregion
		#region CreateMonikerInstance(SerializationContext, XmlReader, ModelElement, Guid, Partition)

		/// <summary>
		/// Creates a moniker instance from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use to read the moniker.</param>
		/// <param name="sourceRolePlayer">Source element.</param>
		/// <param name="relDomainClassId">Domain class this moniker was serialized in.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Moniker instance, may be null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Read key for VariableShape.
			string idMonikerAsString = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

			// Check we read the key.
			if (string.IsNullOrEmpty(idMonikerAsString))
			{
				// With no key, a moniker cannot be resolved. A MissingMoniker message is reported
				// and null is returned.
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				// Cannot return.
				return null		;
			}
			else
			{
				// The key is parsed and then written back in "D" form, so any accepted Guid
				// spelling becomes the form Write produces. For example, "{0A1B...}" in braces
				// becomes "0a1b...-...". Otherwise the moniker would not match the stored Id.
				try
				{
					// Convert key to create a moniker instance.
					Guid guid = new Guid(idMonikerAsString);
					idMonikerAsString = guid.ToString("D", CultureInfo.CurrentCulture);
					// The moniker is keyed to VariableShape.DomainClassId, not to the derived
					// class, so that all VariableShape kinds resolve by Guid alone.
					Moniker moniker = new Moniker(new MonikerKey(idMonikerAsString, relDomainClassId, VariableShape.DomainClassId, partition.Store), partition.Store);

					// Remember the location we read the moniker from.
					moniker.Location = serializationContext.Location;

					// Remember the line and column information if present.
					IXmlLineInfo lineInfo = reader as IXmlLineInfo;
					// Line info exists only when the reader implements IXmlLineInfo. Otherwise the
					// moniker keeps no position for error reports.
					if (lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					
					return moniker;
				}
				catch (System.FormatException ex)
				{
					DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idMonikerAsString);
					// Cannot return.
					return null;
				}
				catch (System.OverflowException ex)
				{
					DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idMonikerAsString);
					// Cannot return.
					return null;
				}
			}
		}

		#endregion
		#region ConstructDerivedClassMonikersLookupTable(SerializationContext, DomainDataDirectory)

		/// <summary>
		/// Constructs a dictionary to map from moniker tag name onto domain class, for all classes derived from VariableShape
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use to resolve domain names.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// This table holds every descendant, including abstract ones, as long as its
			// serializer has a non-empty moniker tag.
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(VariableShape.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");			
				
			ReadOnlyCollection<DomainClassInfo> domainSubclasses = domainClass.AllDescendants;
			if (domainSubclasses != null)
			{
				foreach (DomainClassInfo childDomainClass in domainSubclasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childDomainClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, childDomainClass);
						}
					}
				}
			}
		}

		#endregion
		#endregion
		#region Writing

		#region WriteMoniker(SerializationContext, ModelElement, XmlWriter, ModelElement, DomainRelationshipXmlSerializer)

		/// <summary>
		/// Write a moniker to the Xml nested within the source moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">Xml output stream.</param>
		/// <param name="sourceRolePlayer">Source role player of relationship or element owner.</param>
		/// <param name="relSerializer">Serializer to write out property information.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");

			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new System.ArgumentNullException("relSerializer");

			// The moniker value is the element Guid in "D" form, which matches what
			// CreateMonikerInstance normalizes to on read.
			string monikerAttributeValue = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerAttributeValue));
			writer.WriteStartElement(MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerAttributeValue);
			writer.WriteEndElement();	
		}

		#endregion
		#region Write(SerializationContext, ModelElement, XmlWriter, RootElementSettings)

		/// <summary>
		/// Writes the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">Xml output stream.</param>
		/// <param name="rootElementSettings">RootElementSettings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			// Only the root element carries the schema namespace and the domain model namespace
			// declarations. Nested elements inherit them.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// The version is written with four components, for example 1.0.0.0.
			if (null != rootElementSettings && null != rootElementSettings.Version)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4 ));

			// The Id is written before the properties so that CreateInstance can read it from the
			// start tag.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));	

			// Write DomainProperties as property elements or backing fields.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			#region Extensions

			// Extensions are written only when rootElementSettings is given, meaning only for
			// root-level writes.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			#endregion

			#region Elements

			// Child elements are skipped once serialization has failed. The end tag is still
			// written so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				// Write extended elements properties.
				base.WriteElements(serializationContext, element, writer);
			}

			#endregion

			// Finsh up element.
			writer.WriteEndElement();
		}

		#endregion
		#region CalculateQualifiedName(DomainXmlSerializationDirectory, ModelElement)

		/// <summary>
		/// Serialize the Guid.
		/// </summary>
		/// <param name="directory">DomainXmlSerialzationDirectory.</param>
		/// <param name="element">Element to serialize.</param>
		/// <returns>Serialized Guid.</returns>		
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");	

			VariableShape localElement = element as VariableShape;
			Debug.Assert(localElement != null, "Expecting an instance of VariableShape!");
			
			// Use element guid.
			return localElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		#endregion
		#region GetMonikerQualifier(DomainXmlSerializationDirectory, ModelElement)

		/// <summary>
		/// Returns the serialized Guid.
		/// </summary>
		/// <param name="directory">DomainXmlSerialzationDirectory.</param>
		/// <param name="element">Element to serialize.</param>
		/// <returns>Serialized Guid.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			// The qualifier is always empty, because the Guid alone identifies the element.
			return string.Empty;
		}

		#endregion
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	public class InputSerializer : FieldedDefinitionBaseSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Public constructor.
		/// </summary>
		public InputSerializer()
		{
		}

		#region Serialization Helpers
	
		public override void Reset()
		{
			base.Reset();
			// Clearing the caches makes the next lookup rebuild the tables, for example after the
			// serializer is reused with a different domain data directory.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion	// Serialization Helpers
		#region DomainXmlSerializer

		/// <summary>
		/// Xml tag corresponding to this DomainClass.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "input"; }
		}
		
		/// <summary>
		/// MonikerTagName
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "inputMoniker"; }
		}
		
		/// <summary>
		/// MonikerAttributeName
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		
		#region Deserialization
		#region Reading for instances of Input
		/// <summary>
		/// Read the current XmlReader element into the passed ModelElement.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to load into.</param>
		/// <param name="reader">XmlReader to load from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
				
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
				
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
				
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Children are read only if the attributes were read without failure. The final Skip
			// still runs either way, so the reader always leaves this element and the parent's
			// loop stays aligned.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// ReadElements stops at the first child it does not recognise. Reporting
						// and skipping that child lets the loop continue with the next sibling
						// instead of aborting the whole element.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			
			// Advance reader out of current element.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Called during a DomainRelationship deserialization when a RolePlayer such as an EmbeddedElement or an 
		/// ExternalRolePlayer element is encountered in order to create an instance of the correct DomainClass.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use for custom data transfer.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition containing the parent Relationship.</param>
		/// <returns>ModelElement</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
				
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
				
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
				
			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Choose the right instantiation method given this element.
				string elementName = reader.LocalName;
				// Matching is case-sensitive and uses the current culture. A tag that is neither
				// "input" nor a registered derived tag makes this return null without reporting
				// anything, so the caller decides what an unrecognised element means.
				if (0 == string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture))
				{
					// We can create an instance for this XmlTagName.
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check if this DomainClass has derived classes, and create an instance for the derived
					// DomainClass that has the matching XmlTagName.
					if (null == this.derivedClasses)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(null != this.derivedClasses);

					DomainClassInfo derivedClass = null;
					if (this.derivedClasses.TryGetValue(elementName, out derivedClass) && (derivedClass != null))
					{
						// The cast to InputSerializer assumes that every descendant's serializer
						// derives from this class. If the cast fails, the result is null and the
						// next line throws a NullReferenceException in release builds.
						InputSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InputSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						instance = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			
			return instance;
		}

		/// <summary>
		/// Creates an instance of a ModelElement for the passed in element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="partition">Partition in which to create the newly created element.</param>
		/// <returns>new ModelElement instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idAsString = reader.GetAttribute(MonikerAttributeName);
			Guid id;
			try
			{
				if (string.IsNullOrEmpty(idAsString))
				{
					// A missing or empty Id still yields an element so that loading can continue.
					// A fresh Guid is generated and reported as a warning, which means the element
					// gets a different id on every load until the file is saved again.
					id = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor accepts several textual formats, so ids written by hand
					// in any of them load. A malformed value throws FormatException and lands in
					// the catch blocks below, which report it and return null instead of creating
					// an element.
					id = new Guid(idAsString);
				}
				var element = new Input(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				);
				return element;
			}
			catch (ArgumentNullException)
			{
				
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idAsString);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idAsString);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idAsString);
			}
			// Null tells the caller that no element was created; the reason has already been
			// recorded in the serialization result.
			return null;
		}

		/// <summary>
		/// This method is called during the Read(), to build a lookup table to find the DomainClass,
		/// that matches the currently examied XmlTagName (passed in to the TryCreateInstance method)
		/// faster.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClasses);
			// The dictionary uses a current-culture comparer so that lookups agree with the
			// string.Compare check in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Input.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					Type derivedClassType = derivedClass.ImplementationClass;
					// Abstract descendants get no entry because no instance can be created for
					// them; their tag then falls through to the null result.
					if (!derivedClassType.IsAbstract)
					{
						// Create an instance of the serializer for this DomainClass.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							// Examine the XmlTagName for the current derived DomainClass.
							string xmlTagName = serializer.XmlTagName;
							// A descendant whose serializer has no tag name cannot be matched by
							// name, so it is left out.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants sharing a tag would make Add throw
								// ArgumentException, so tag names must be unique across the
								// hierarchy.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
					else
					{
						// Do not create instances of abstract classes.
					}
				}
			}
		}

		/// <summary>
		/// This method is called during a reference moniker element deserialization and creates a new DomainRole object for this context.
		/// If no dead moniker resolver has been specified then it requests the moniker resolver indicated by the default partition to resolve the moniker.
		/// If no moniker resolver is able to do this a placeholder object is created to mark the object as dead and awaiting resolution.
		/// At the end of load a last pass can be made to resolve dead monikers.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Role player instance containing the Reference in question</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship that this reference is an end of.</param>
		/// <param name="partition">Partition in which to create the newly created element.</param>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
				
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
				
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
				
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
				
			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Choose the right moniker creation method given this element.
				string elementName = reader.LocalName;
				if (0 == string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture))
				{
					// We can create a moniker for this MonikerTagName.
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Check if this DomainClass has derived classes, and create a moniker for the derived
					// DomainClass that has the matching MonikerTagName.
					if (null == this.derivedClassMonikers)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(null != this.derivedClassMonikers);

					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClass) && (derivedClass != null))
					{
						InputSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InputSerializer;
						Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						result = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Create a Moniker for a single serialized id from the passed in element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Role player instance containing the Reference in question</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship that this reference is an end of.</param>
		/// <param name="partition">Partition in which to create the newly created element.</param>
		/// <returns>new Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string idAsString = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A reference without an Id cannot be resolved, so it is reported and skipped rather
			// than turned into a moniker that would fail later.
			if (string.IsNullOrEmpty(idAsString))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid id = new Guid(idAsString);
				// We should normalize serialization so that one element always generates one value.
				// Guids need a format specifier, so we choose D
				idAsString = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the normalised id, the relationship id and the Input class id.
				// This is why the same id string used for a different relationship or class does
				// not resolve to this element.
				Moniker moniker = new Moniker(new MonikerKey(idAsString, relDomainClassId, Input.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader tracks positions, so that an
				// unresolved moniker can be reported at its place in the file. Readers without
				// IXmlLineInfo leave them unset.
				IXmlLineInfo readerAsLineInfo = reader as IXmlLineInfo;
				if (readerAsLineInfo != null)
				{
					moniker.Line = readerAsLineInfo.LineNumber;
					moniker.Column = readerAsLineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idAsString);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idAsString);
			}
			return null;
		}

		/// <summary>
		/// This method is called during the Read(), to build a lookup table to find the DomainClass,
		/// that matches the currently examied MonikerTagName (passed in to the TryCreateMonikerInstance method)
		/// faster.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClassMonikers);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(Input.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClass.AllDescendants;
			if (derivedClasses != null)
			{
				// Unlike the element table, abstract descendants are included here, because a
				// reference may name an element through an abstract type's moniker tag.
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					// Create an instance of the serializer for this DomainClass.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						// Examine the MonikerTagName for the current derived DomainClass.
						string xmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagName));
							this.derivedClassMonikers.Add(xmlTagName, derivedClass);
						}
					}
				}
			}
		}

		#endregion
		#endregion
		#region Serialization
		#region Writing of monikers for Input

		/// <summary>
		/// Serializes a moniker for single application identifiable object.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to save.</param>
		/// <param name="writer">XmlWriter to save into.</param>
		/// <param name="sourceRolePlayer">Role player instance containing the Reference in question</param>
		/// <param name="relSerializer">Relationship serializer instance</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new ArgumentNullException("relSerializer");
			string monikerTagName = MonikerTagName;
			// The written value is the element's Id in "D" form, the same form
			// CreateMonikerInstance normalises to, so saved references round-trip.
			string monikerAttributeValue = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerAttributeValue));
			writer.WriteStartElement(monikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerAttributeValue);
			writer.WriteEndElement();
		}
		#endregion
		#region Writing for instances of Input
		/// <summary>
		/// Serializes the passed in element to the writer.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to save.</param>
		/// <param name="writer">XmlWriter to save into.</param>
		/// <param name="rootElementSettings">Optional object with settings for root element generation</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");

			// A namespace is emitted only when this element is written as the root of a file with
			// a target namespace. Nested inputs are passed null settings and inherit the namespace
			// from their parent.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written as an attribute, separate from WritePropertiesAsAttributes,
			// so that reading it back through MonikerAttributeName recreates the same identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
				
			WritePropertiesAsAttributes(serializationContext, element, writer);
				// Extensions are written only for root elements. Together with the failure check,
				// this keeps a failed property write from also emitting extension data.
				if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			// Child elements are skipped after a failure, but WriteEndElement still runs so that
			// the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}
		#endregion
		/// <summary>
		/// Calculates the qualified name for a moniker element.
		/// This is usually the Name property of the element being serialized.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory</param>
		/// <param name="element">Element to serialize</param>
		/// <returns>QualifiedName as a string</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			
			Input instance = element as Input;
			Debug.Assert(instance != null, "Expecting an instance of Input!");
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Calculates the moniker qualifier for this element.
		/// If this element does uniquely identifies an element in a file then return an empty string.
		/// If the element doe not uniquely identifies an element in a file then return 
		/// the qualified name of the object that does uniquely identifies the element in a file.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory</param>
		/// <param name="element">Element to serialize</param>
		/// <returns>Qualifier as string</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			
			// An empty qualifier means the Guid alone identifies an Input within a file, so no
			// parent name is needed to resolve its monikers.
			return string.Empty;
		}
		#endregion
		#endregion
	}
}

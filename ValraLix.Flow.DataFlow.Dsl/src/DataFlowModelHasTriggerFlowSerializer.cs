using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.VsxTools;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Custom serializer for the domain relationship <see cref="DataFlowModelHasTriggerFlow.DataFlowModelHasTriggerFlow">DataFlowModelHasTriggerFlow</see>.
	/// </summary>
	public class DataFlowModelHasTriggerFlowSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		/// <summary>
		/// Constructs a DataFlowModelHasTriggerFlowSerializer.
		/// </summary>
		public DataFlowModelHasTriggerFlowSerializer() : base()
		{
		}
	
		/// <summary>
		/// Resets this instance of the DataFlowModelHasTriggerFlowSerializer to its initial state. State associated with a particular invocation of Read, TryCreateInstance, or Write is reset. No error is thrown if Reset is invoked on an object that is already in the initial state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the XML tag for the serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "dataFlowModelHasTriggerFlow"; }
		}
		
		/// <summary>
		/// Returns the XML tag for the serializer's moniker. A zero-length string indicates that a tag is not required.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Returns the XML attribute name for the serializer's moniker. A zero-length string indicates that an attribute is not required.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}
		
		/// <summary>
		/// Reads the XmlElement into the supplied model relationship element. The following schema fragment shows the structure of the XmlElement being used.
		/// <code>
		///   EXAMPLE OF SCHEMA FOR MODEL RELATIONSHIP TO BE USED WITH THE SERIALIZER.
		///   &lt;xs:element name="dataFlowModelHasTriggerFlow"&gt;
		///     &lt;xs:complexType&gt;
		///       &lt;xs:sequence&gt;
		///         &lt;xs:element name="target" minOccurs="1" maxOccurs="1"&gt;
		///           &lt;xs:complexType&gt;
		///             &lt;xs:sequence minOccurs="1" maxOccurs="1"&gt;
		///               &lt;xs:choice&gt;
		///                 &lt;xs:element ref="triggerFlow" minOccurs="1" maxOccurs="1" /&gt;
		///               &lt;/xs:choice&gt;
		///             &lt;/xs:sequence&gt;
		///           &lt;/xs:complexType&gt;
		///         &lt;/xs:element&gt;
		///       &lt;/xs:sequence&gt;
		///     &lt;/xs:complexType&gt;
		///   &lt;/xs:element&gt;
		/// </code>
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
	
			// Read simple attributes into supplied element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (serializationContext.Result.Failed == false)
			{
				if (reader.IsEmptyElement == false)
				{
					// Move onto the first child, so extensions and then the target role player are
					// read in the order they appear inside the link element.
					SerializationUtilities.SkipToFirstChild(reader);
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The trigger flow must be read before any other child element; elements left
					// over after it are read by ReadElements and, if still unconsumed, reported
					// and skipped one at a time.
					ReadTargetRolePlayer(serializationContext, element, reader);
					while (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// If ReadElements leaves the reader on an element it did not consume, the
						// element is reported and skipped, so the loop always advances and cannot
						// spin on the same node.
						if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty link element has no trigger flow child, so the relationship would
					// have no target role player; it is reported as dangling instead of being left
					// half built.
					DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataFlowModelHasTriggerFlow");
				}
			}
			// Read past the current element.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Reads the child element of the given element, given type of child is optional.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The parent element.</param>
		/// <param name="reader">Xml reader.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			ModelElement newElement = null;
			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(TriggerFlow.DomainClassId);
			Debug.Assert(serializer != null, "Cannot find serializer for TriggerFlow!");
			// Elements that the TriggerFlow serializer cannot turn into an instance are reported
			// and skipped until one succeeds or the parent's children run out; only the first
			// match is used.
			while (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				newElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (newElement != null)
				{
					// The link was created with placeholder role assignments, so the real trigger
					// flow is put into the target role here before its own content is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId, newElement);
					// The serializer is looked up by the created element's actual domain class, so
					// a class derived from TriggerFlow is read by its own serializer and not by
					// the base one.
					DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
					rolePlayerSerializer.Read(serializationContext, newElement, reader);
					// Only one trigger flow is taken; stopping here leaves any following element
					// for the caller's loop, which reports it as unexpected.
					break;
				}
				else
				{
					DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// Reached when no child produced a trigger flow, either because there were no child
			// elements or because all of them were skipped or reading failed.
			if (newElement == null)
			{
				DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "DataFlowModelHasTriggerFlow");
			}
		}
		
	   /// <summary>
		///  Given an instance of the current model element and an XML Element reader, read the XML attributes into the model element properties.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
	  
		/// <summary>
		///  Given an instance of the current model element and an XML Element reader, read the XML child elements into the model element.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
	
		/// <summary>
		/// Attempt to create an instance of element from the supplied reader, returning null if the element cannot be created.
		/// </summary>
		/// <remarks>TryCreateInstance examines the XmlElement and returns a model element that is a type given by (or derived from) the qualified name at the current position in the reader. If the current position is not an element, an XmlUnexpectedException is thrown. If reading events are registered with the SerializationResult, and the current element is not of the appropriate type, null is returned. However, if no reading events are registered with the result, and the current position is an element of an inappropriate type, an XmlUnexpectedException is thrown. Similarly, if the qualified name is not found, and some registered event catches the resulting missing type error, TryCreateInstance returns null. If the qualified name is not found, but no error handler is registered, an XmlUnexpectedException is thrown.
		/// This method does not attempt to read any elements or attributes other than the xsi:type attribute, if one is present on the start netry. If it returns null, the parent should attempt to call UnknownValue with the XmlElement. If that returns false, then the parent should invoke the custom Skip behavior of the class that extends <see cref="DataFlowModelHasTriggerFlow.SerializationUtilities">SerializationUtilities</see> and ignore the element.</remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
	   {
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if(partition == null) throw new ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Attempts to create a derived <see cref="T:Microsoft.VisualStudio.Modeling.ElementLink"></see> instance in the specified <see cref="T:Microsoft.VisualStudio.Modeling.Partition"></see> from the given <see cref="T:System.Xml.XmlReader"></see>. Returns null if the instance cannot be created.
		/// </summary>
		/// <returns>
		/// An instance of a derived <see cref="T:Microsoft.VisualStudio.Modeling.ElementLink"></see> instance if successful; null if the supplied XML element does not match a defined subclass of <see cref="DataFlowModelHasTriggerFlow.DataFlowModelHasTriggerFlow">DataFlowModelHasTriggerFlow</see> or a derived domain class can not be handled by this serializer.
		/// </returns>
		/// <req>Test must verify that inappropriate derived class instances are not created and that only derived class instances supported by the serializer are handled.</req>
		/// <param name="serializationContext">The <see cref="T:Microsoft.VisualStudio.Modeling.SerializationContext"></see> object created when deserialization is initiated.</param>
		/// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"></see> in which the instance is to be created.</param>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> to be examined to determine what instance to create.</param>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if(partition == null) throw new ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		/// <summary>
		/// Internal method used to create an element instance of the appropriate type corresponding to the supplied reader.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;
			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The tag of this relationship itself is matched only when base instances are
				// allowed; TryCreateDerivedInstance passes true so it finds only derived
				// relationship classes by their own tags.
				if (derivedTypesOnly == false && string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The tag table is built on first use and kept until Reset clears it, since it
					// depends on the partition's domain data directory.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
	
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo domainClass = null;
					if (this.derivedClasses.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						// The serializer of the derived class creates the instance, so the derived
						// relationship type is built rather than this base type.
						DataFlowModelHasTriggerFlowSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as DataFlowModelHasTriggerFlowSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
	
			return element;
		}
		/// <summary>
		/// Creates an instance of <see cref="T:ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow">DataFlowModelHasTriggerFlow</see> from the given <see cref="T:System.Xml.XmlReader"></see>.
		/// </summary>
		/// <returns>
		/// An instance of <see cref="T:ValraLix.Flow.DataFlow.DataFlowModelHasTriggerFlow">DataFlowModelHasTriggerFlow</see>.
		/// </returns>
		/// <param name="serializationContext">The <see cref="T:Microsoft.VisualStudio.Modeling.SerializationContext"></see> object created when deserialization is initiated.</param>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> to be examined to determine what instance to create.</param>
		/// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"></see> in which the instance is to be created.</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both role players start as placeholders; the source is filled in by the caller, and
			// the target is set in ReadTargetRolePlayer once the nested trigger flow is created.
			return new DataFlowModelHasTriggerFlow(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(DataFlowModelHasTriggerFlow.DataFlowModelDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(DataFlowModelHasTriggerFlow.TriggerFlowDomainRoleId));
		}
		
		/// <summary>
		/// Maps the XML tag of each concrete descendant of this relationship to its domain class,
		/// for lookups by tag name in InternalTryCreateInstance.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Tags are compared with the current culture here, matching the string.Compare in
			// InternalTryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
	
			var rootDomainClass = domainDataDirectory.GetDomainClass(DataFlowModelHasTriggerFlow.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			var rootedClasses = rootDomainClass.AllDescendants;
			if (rootedClasses != null)
			{
				foreach (DomainClassInfo info in rootedClasses)
				{
					Type implementationType = info.ImplementationClass;
					// Abstract classes cannot be created, so they get no entry.
					if (!implementationType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Serializers with no tag cannot be found by name and are left out;
							// two classes with the same tag would make Add throw, as the assert
							// above it warns.
							if (string.IsNullOrEmpty(xmlTagName) == false)
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, info);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Attempt to create a <see cref="T:Microsoft.VisualStudio.Modeling.Moniker"></see> instance in the specified <see cref="T:Microsoft.VisualStudio.Modeling.Partition"></see> from the given <see cref="T:System.Xml.XmlReader"></see>. Returns null if the instance cannot be created.
		/// </summary>
		/// <returns>
		/// An instance of <see cref="T:Microsoft.VisualStudio.Modeling.Moniker"></see> if successful; null if the supplied XML element does not match the moniker for the current serializer or a derived domain class can not be handled by this serializer.
		/// </returns>
		/// <req>Test must verify that inappropriate derived class instances are not created and that only derived class instances supported by the serializer are handled.</req>
		/// <param name="serializationContext">The <see cref="T:Microsoft.VisualStudio.Modeling.SerializationContext"></see> object created when custom non-default behavior of the serializer is initiated.</param>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> to be examined to determine what instance to create.</param>
		/// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"></see> in which the instance is to be created.</param>
		/// <param name="sourceRolePlayer">Source role player for relationship.</param>
		/// <param name="relDomainClassId">The GUID for the domain model defining the relationship between the two role players.</param>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if(serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if(reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if(partition == null) throw new ArgumentNullException("partition");
			Moniker instance = null;
			if (serializationContext.Result.Failed == false && reader.EOF == false && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty for this relationship, so this branch is taken only for
				// an element whose local name is also empty; CreateMonikerInstance then throws
				// NotSupportedException.
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built on first use and cleared by Reset, like the table of class tags.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
	
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						DataFlowModelHasTriggerFlowSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as DataFlowModelHasTriggerFlowSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
	
			return instance;
		}
		/// <summary>
		/// Creates a <see cref="T:Microsoft.VisualStudio.Modeling.Moniker"></see> instance from the given <see cref="T:Microsoft.VisualStudio.Modeling.SerializationContext"></see>, <see cref="T:System.Xml.XmlReader"></see>, and <see cref="T:Microsoft.VisualStudio.Modeling.Partition"></see>.
		/// </summary>
		/// <returns>
		/// An instance of <see cref="T:Microsoft.VisualStudio.Modeling.Moniker"></see>.
		/// </returns>
		/// <param name="serializationContext">The <see cref="T:Microsoft.VisualStudio.Modeling.SerializationContext"></see> object created when deserialization is initiated.</param>
		/// <param name="reader">The <see cref="T:System.Xml.XmlReader"></see> to be examined to determine what instance to create.</param>
		/// <param name="partition">The <see cref="T:Microsoft.VisualStudio.Modeling.Partition"></see> in which the instance is to be created.</param>
		/// <param name="sourceRolePlayer">Source role player for relationship.</param>
		/// <param name="relDomainClassId">The GUID for the domain model defining the relationship between the two role players.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship is never referenced by moniker, so no moniker can be built for it.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Maps the moniker tag of each descendant of this relationship to its domain class;
		/// serializers with an empty moniker tag, this one included, are not entered.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
	
			var rootDomainClass = domainDataDirectory.GetDomainClass(DataFlowModelHasTriggerFlow.DomainClassId);
			Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			var rootedClasses = rootDomainClass.AllDescendants;
			if (rootedClasses != null)
			{
				foreach (DomainClassInfo info in rootedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(info.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (string.IsNullOrEmpty(monikerTagName) == false)
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, info);
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes a moniker for the model element. The following schema fragment shows the structure of the XML being used.
		/// <code>
		///   EXAMPLE OF SCHEMA FOR MODEL RELATIONSHIP THAT DOES NOT USE MONIKERS. NOT APPLICABLE TO THIS RELATIONSHIP.
		/// </code>
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// This relationship cannot be written as a moniker, so a request to do so is reported
			// through the serialization messages and nothing is written.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DataFlowModelHasTriggerFlow");
		}

		/// <summary>
		/// Writes the given element to the given <see cref="T:System.Xml.XmlWriter"></see> using the policy given in the <paramref name="serializationContext"></paramref>. The following schema fragment shows the structure of the XML being used.
		/// <code>
		///   EXAMPLE OF SCHEMA FOR INDEPENDENT MODEL RELATIONSHIP, NOT APPLICABLE TO THIS RELATIONSHIP.
		/// </code>
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// The link is never written on its own; it is written only as part of its source
			// element.
			throw new NotSupportedException();
		}
		
	   /// <summary>
		/// Write the current model element properties as an XML element attributes.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
	
		/// <summary>
		/// Write the current elements properties as child elements.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		#region CalculateQualifiedName method
		/// <summary>
		/// Returns the qualified name for the model element. Calculates the qualified name using the domain data provided by the <paramref name="directory"></paramref> and the given model element. Overloaded method that uses default schema namespaces.
		/// </summary>
		/// <returns>
		/// Qualified name as calculated and returned by the appropriate <see cref="Serializer(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory,Microsoft.VisualStudio.Modeling.ModelElement)"/> object.
		/// </returns>
		/// <param name="directory">The <see cref="DomainXmlSerializerDirectory"/> object contains data about all domain classes in the current domain model, provided by the serialization framework.</param><param name="element">The <see cref="ModelElement"/> instance to be serialized.</param>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if(directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			DataFlowModelHasTriggerFlow relElement = element as DataFlowModelHasTriggerFlow;
			Debug.Assert(relElement != null, "Expecting an instance of DataFlowModelHasTriggerFlow!");
			// The qualified name comes from the DataFlowModel role player; an empty string is
			// returned when that role player is not set.
			var targetElement = relElement.DataFlowModel;
			if (targetElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(targetElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, targetElement);
			}
			return string.Empty;
		}
		#endregion
		
		#region GetMonikerQualifier method
		/// <summary>
		/// Returns the qualification string for the moniker in the model file. Calculates the qualified name using the domain data provided by the <paramref name="directory"></paramref> and the given model element. Overloaded method that uses default schema namespaces.
		/// </summary>
		/// <returns>
		/// Qualified name as calculated and returned by the appropriate <see cref="Serializer(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory,Microsoft.VisualStudio.Modeling.ModelElement)"/> object.
		/// </returns>
		/// <param name="directory">The <see cref="DomainXmlSerializerDirectory"/> object contains data about all domain classes in the current domain model, provided by the serialization framework.</param><param name="element">The <see cref="ModelElement"/> instance to be serialized.</param>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if(directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if(element == null) throw new ArgumentNullException("element");
			DataFlowModelHasTriggerFlow relElement = element as DataFlowModelHasTriggerFlow;
			Debug.Assert(relElement != null, "Expecting an instance of DataFlowModelHasTriggerFlow!");
			// The qualifier is taken from the DataFlowModel role player and is empty when that
			// role player is not set.
			var sourceElement = relElement.DataFlowModel;
			if (sourceElement != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, sourceElement);
			}
			return string.Empty;
		}
		#endregion
		
		
		/// <summary>
		/// If true, an automatically assigned ID will be serialized as part of an element.
		/// </summary>
		public override bool SerializesId
		{
			// No ID attribute is written for this link, so it cannot be found by ID.
			get { return false; }
		}

		/// <summary>
		/// If true, a URI will be serialized instead of a qualified name.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}
	}
}

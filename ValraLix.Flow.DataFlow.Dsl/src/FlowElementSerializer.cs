namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.Schema;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	using EditingContext = Microsoft.VisualStudio.Modeling.SerializationContext;

	/// <summary>
	/// <para>Serializer for FlowElement.</para>
	/// <para>Represents the serializer for domain class FlowElement (based on XmlClassData.cst).</para>
	/// </summary>
	public class FlowElementSerializer : DomainClassXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;



		#region Constructors

		/// <summary>
		/// Constructs a FlowElementSerializer.
		/// </summary>
		public FlowElementSerializer()
			:base()
		{
		}

		/// <summary>
		/// Called by the framework when the serializer needs to be reset.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both lookup tables makes the next TryCreateInstance or
			// TryCreateMonikerInstance call rebuild them from the current serializer directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Constructors

		#region XmlTagName

		/// <summary>
		/// <para>Returns empty string (to play nicely with polymorphic deserialization).</para>
		/// <para>Represents the XmlTagName property of the FlowElementSerializer class.</para>
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// An empty tag keeps this abstract class out of the derived-class lookup tables,
				// so reading always dispatches to a concrete subclass serializer.
				return string.Empty;
			}
		}
		#endregion // XmlTagName

		#region MonikerTagName

		/// <summary>
		/// <para>Returns empty string (to play nicely with polymorphic deserialization).</para>
		/// <para>Represents the MonikerTagName property of the FlowElementSerializer class.</para>
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion // MonikerTagName

		#region MonikerAttributeName

		/// <summary>
		/// <para>Returns empty string (to play nicely with polymorphic deserialization).</para>
		/// <para>Represents the MonikerAttributeName property of the FlowElementSerializer class.</para>
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion // MonikerAttributeName

		#region Methods

		#region Deserialization

		/// <summary>
		/// Called by the framework to deserialize an abstract element of the class represented by the current
		/// serializer instance from the XML format. 
		/// <para>This node is never called because no instance of abstract class can be created.</para>
		/// </summary>
		public override void Read(EditingContext serializationContext, ModelElement element, XmlReader reader)
		{
			// This is an abstract class; reading always goes through the concrete subclass
			// serializer chosen in TryCreateInstance.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads out properties of the element from its corresponding XML elements.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(EditingContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// <para>Reads out XmlElements of the element from the corresponding XML elements.</para>
		/// <para>Represents the ReadElements method of the FlowElementSerializer class.</para>
		/// </summary>
		protected override void ReadElements(EditingContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			FlowElement targetElement = element as FlowElement;
			Debug.Assert(targetElement != null, "Expecting an instance of FlowElement!");


			// Read child elements.

			if (!serializationContext.Result.Failed)
			{
				// Reading stops silently when the reader is not on an element, which covers an
				// element with no child content.
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
					ReadChildElements(serializationContext, targetElement, reader);
			}
		}
		/// <summary>
		/// <para>Reads out XmlElements of the element from the corresponding XML elements.</para>
		/// <para>Represents the ReadChildElements method of the FlowElementSerializer class.</para>
		/// </summary>
		private static void ReadChildElements(
			EditingContext serializationContext, FlowElement element, XmlReader reader)
		{

			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					// Only a "targetFlowElements" child is recognised, compared using the current
					// culture; any other first child is left unread here for the caller.
					if (string.Compare(reader.LocalName, "targetFlowElements", System.StringComparison.CurrentCulture) == 0)
					{
						// An empty element such as <targetFlowElements/> has no children to step
						// into, so it is only skipped.
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							// After the links are read, the final Skip consumes the closing
							// targetFlowElements tag.
							SerializationUtilities.SkipToFirstChild(reader);
							ReadFlowElementReferencesTargetFlowElementsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

		}

		/// <summary>
		/// <para>Deserializes an instance of element of type FlowElementReferencesTargetFlowElements.</para>
		/// <para>Represents the ReadXXX method of the FlowElementSerializer class.</para>
		/// </summary>
		private static void ReadFlowElementReferencesTargetFlowElementsInstances(
			EditingContext serializationContext, FlowElement element, XmlReader reader)
		{
			// Each pass must advance the reader, either by a full Read of the link or by Skip, or
			// the loop would spin on the same element. The loop ends at the first non-element
			// node, such as the closing targetFlowElements tag.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The serializer is looked up again on every pass; TryCreateInstance returns null
				// when the tag names no known link subclass.
				DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(FlowElementReferencesTargetFlowElements.DomainClassId);
				Debug.Assert(domainClassSerializer != null, "Cannot find serializer for FlowElementReferencesTargetFlowElements!");

				FlowElementReferencesTargetFlowElements link = domainClassSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as FlowElementReferencesTargetFlowElements;
				if (link != null)
				{
					// Set the link's source role to a moniker for element.
					DomainRoleInfo.SetRolePlayer(link, FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId, element);

					// Read the target role, specified as a full instance
	                DomainClassXmlSerializer domainSerializerForTarget = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
	                Debug.Assert(domainSerializerForTarget != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!"); 

					// The link serializer reads the whole link element, including its target, and
					// leaves the reader on the next sibling.
					domainSerializerForTarget.Read(serializationContext, link, reader);
				}
				else
				{
					// Try read moniker-based syntax
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(FlowElement.DomainClassId);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for FlowElement!");

					// This is the fallback for a bare target moniker without the link wrapper; it
					// still creates the link but reports a message that the full form was
					// expected.
					Moniker targetMoniker = elementSerializer.TryCreateMonikerInstance(serializationContext, reader, element, FlowElementReferencesTargetFlowElements.DomainClassId, element.Partition);
					if (targetMoniker != null)
					{
						// The message is added to the context result; reading continues with the
						// next element either way.
						DataFlowSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(FlowElementReferencesTargetFlowElements));

						// Create the link with source and target roles set to monikers.
						link = 
							new FlowElementReferencesTargetFlowElements(element.Partition, 
								new RoleAssignment(FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId, element), 
								new RoleAssignment(FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId, targetMoniker));

						// Bypass this XmlElement and go to next XmlElement.
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// This is a child element that is not of one of the know types.
						// Skip over this node.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		#endregion // Deserialization

		#region Instance Creation

		/// <summary>
		/// Based on the passed-in XmlReader, determines the type of the XML element and attempts to locate the
		/// correct DomainClassXmlSerializer for that type.
		/// If successful, calls its CreateInstance method.
		/// </summary>
		public override ModelElement TryCreateInstance(EditingContext serializationContext, XmlReader reader, Partition partition)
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

			ModelElement newElement = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string tagName = reader.LocalName;
					// The table is built once per serializer instance and kept until Reset clears
					// it, so later calls reuse the first directory it was built from.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo domainClass = null;
					// An unknown tag leaves newElement null; the caller treats null as "not a full
					// element" and tries the moniker form next.
					if (this.derivedClasses.TryGetValue(tagName, out domainClass) && domainClass != null)
					{
						// The cast assumes every subclass serializer derives from
						// FlowElementSerializer; a serializer of another kind yields null and
						// CreateInstance then throws a NullReferenceException.
						FlowElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as FlowElementSerializer;
		                Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newElement;
		}

		/// <summary>
		/// <para>Represents the CreateInstance method of the FlowElementSerializer class.</para>
		/// </summary>
		protected override ModelElement CreateInstance(EditingContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instances are only created by subclass serializers reached through
			// TryCreateInstance.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Builds the tag-to-class table used to pick a concrete subclass from an element tag. Only
		/// non-abstract descendants whose serializer has a non-empty XmlTagName are added, so
		/// abstract classes like this one, whose tag is empty, never match. Two subclasses with the
		/// same tag would make Add throw a duplicate-key exception in release builds.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(EditingContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(FlowElement.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allSubclasses = rootClass.AllDescendants;
			if (allSubclasses != null)
			{
				foreach (DomainClassInfo subclass in allSubclasses)
				{
					Type implClass = subclass.ImplementationClass;
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subclass.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, subclass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// <para>Attempts to create an instance of the subclass represented via its Serializer by the Monikerized content provided by the reader.</para>
		/// <para>Represents the TryCreateMonikerInstance method of the FlowElementSerializer class.</para>
		/// </summary>
		public override Moniker TryCreateMonikerInstance(EditingContext serializationContext, XmlReader reader,
			ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string tagName = reader.LocalName;
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo domainClass = null;
					// A tag that is not in the moniker table returns null, which makes the caller
					// skip the element.
					if (this.derivedClassMonikers.TryGetValue(tagName, out domainClass) && domainClass != null)
					{
						FlowElementSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as FlowElementSerializer;
		                Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!"); 
						newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return newMoniker;
		}

		/// <summary>
		/// <para>Represents the CreateMonikerInstance method of the FlowElementSerializer class.</para>
		/// </summary>
		protected override Moniker CreateMonikerInstance(EditingContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, 
			Guid relDomainClassId, Partition partition)
		{
			// Monikers are only created by subclass serializers reached through
			// TryCreateMonikerInstance.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Unlike the element table, abstract subclasses are not filtered out here; any descendant
		/// whose serializer reports a non-empty MonikerTagName is added. A repeated moniker tag
		/// makes Add throw.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(EditingContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo rootClass = domainDataDirectory.GetDomainClass(FlowElement.DomainClassId);
			Debug.Assert(rootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allSubclasses = rootClass.AllDescendants;
			if (allSubclasses != null)
			{
				foreach (DomainClassInfo subclass in allSubclasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subclass.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTagName));
							this.derivedClassMonikers.Add(xmlTagName, subclass);
						}
					}
				}
			}
		}
		#endregion // Instance Creation

		#region Serialization

		/// <summary>
		/// Serializes the full name of the current instance of FlowElement as moniker via the passed-in parameters.
		/// This method recursively serializes the nested elements (child elements if any).
		/// <para>Represents the WriteMoniker method of the FlowElementSerializer class.</para>
		/// </summary>
		public override void WriteMoniker(EditingContext serializationContext, ModelElement element, 
			XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// This class cannot be referenced by moniker, so writing a moniker only reports a
			// message and writes nothing to the writer.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FlowElement");
		}

		/// <summary>
		/// <para>Serializes an element of the class represented by the current instance of the serializer.</para>
		/// <para>This method MUST never be called because no instance of an abstract class can be created.</para>
		/// </summary>
		public override void Write(EditingContext serializationContext, ModelElement element, 
			XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// <para>Serializes the properties of the element as XML attributes of parent XML element.</para>
		/// </summary>
		protected override void WritePropertiesAsAttributes(EditingContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// <para>Serializes child content (XmlElements) of the element.</para>
		/// <para>Represents the WriteElements method of the FlowElementSerializer class.</para>
		/// </summary>
		protected override void WriteElements(EditingContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			// Downcast.
			FlowElement targetElement = element as FlowElement;
			Debug.Assert(targetElement != null, "Expecting an instance of FlowElement!");

			// Write child elements (if any).
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, targetElement, writer);
			}

		/// <summary>
		/// <para>Serializes child content (XmlElements) of the element.</para>
		/// <para>Represents the WriteChildElements method of the FlowElementSerializer class.</para>
		/// </summary>
		private static void WriteChildElements(EditingContext serializationContext, FlowElement element, XmlWriter writer)
		{



				ReadOnlyCollection<FlowElementReferencesTargetFlowElements> children = FlowElementReferencesTargetFlowElements.GetLinksToTargetFlowElements(element);
				// The wrapper element is written only when at least one link exists, so the reader
				// sees either no targetFlowElements element or one holding links.
				if (!serializationContext.Result.Failed && children.Count > 0)
				{
					writer.WriteStartElement("targetFlowElements");
					foreach (FlowElementReferencesTargetFlowElements child in children)
					{
						// Once an earlier child has failed, the remaining links are not written,
						// but the end element below is still written so the XML stays well formed.
						if (serializationContext.Result.Failed)
						{
							break;
						}

						DomainClassXmlSerializer domainClassSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						Debug.Assert(domainClassSerializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");

						// Each link is written with the serializer for its own concrete class, so
						// subclasses of the relationship keep their own tags.
						domainClassSerializer.Write(serializationContext, child, writer);
					}
					writer.WriteEndElement();
				}

		}

		/// <summary>
		/// <para>Calculates and returns the path of the specified document element, based on the root as "/", each branch as "/branch1"
		/// (where branch1 is the branch's name) and each leaf as "/branch/leaf" (where 'branch' is the leaf's parent's name and 'leaf' is the leaf's name).</para>
		/// <para>Represents the CalculateQualifiedName method of the FlowElementSerializer class.</para>
		/// </summary>
        public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
        {
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			FlowElement currentElement = element as FlowElement;
			Debug.Assert(currentElement != null, "Expecting an instance of FlowElement!");

			// The qualified name is taken entirely from the FlowBase parent; this element adds
			// nothing of its own. With no parent the result is an empty string.
			ModelElement parent = currentElement.FlowBase;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
                Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, parent);
			}
			else
			{
				return string.Empty;
			}
        }

		/// <summary>
		/// <para>Queries the root object that is the moniker container for the given element and returns it.</para>
		/// <para>Represents the GetMonikerQualifier method of the FlowElementSerializer class.</para>
		/// </summary>
        public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
        {
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			FlowElement currentElement = element as FlowElement;
			Debug.Assert(currentElement != null, "Expecting an instance of FlowElement!");

			// The moniker qualifier is also delegated to the FlowBase parent, so all elements
			// under one parent share that parent's qualifier.
			ModelElement parent = currentElement.FlowBase;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
                Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, parent);
			}
			else
			{
                return string.Empty;
			}
		}
		#endregion // Serialization

		#endregion // Methods
	}
}

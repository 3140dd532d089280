using System;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	#region FlowBaseHasFlowElementsSerializer

	/// <summary>
	/// DomainRelationshipXmlSerializer FlowBaseHasFlowElementsSerializer for FlowBaseHasFlowElements.
	/// </summary>
	public class FlowBaseHasFlowElementsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Member Variables

		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = null;
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers = null;

		#endregion

		#region Construction

		/// <summary>
		/// Creates an instance of FlowBaseHasFlowElementsSerializer.
		/// </summary>
		public FlowBaseHasFlowElementsSerializer()
		{
		}

		#endregion

		#region Public Methods

		public override void Reset()
		{
			// The base state is cleared along with both lookup tables. Serializers cached across
			// differently configured stores then rebuild their tag maps on next use.
			base.Reset();

			// Reset the DerivedClasses lookup table.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region Serialization

		#region Public Methods

		/// <summary>
		/// Gets the XML element tag name for this class.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "flowBaseHasFlowElements"; }
		}

		/// <summary>
		/// Gets the name of the element that represents the moniker for an instance of this class.
		/// </summary>
		/// <value>The name of the element that represents the moniker. This property returns String.Empty if there is no moniker element.</value>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Gets the name of the attribute representing the moniker in the element that represents the instance of this class.
		/// </summary>
		/// <value>The name of the attribute representing the moniker. This property returns String.Empty if the element representing the instance does not have
		/// an attribute representing the moniker.</value>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return String.Empty; }
		}

		/// <summary>
		/// Reads the XML representation of an instance of this class.
		/// The reader is positioned at the beginning of the element, and moved past the element at the end of this call.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The preinitialized element that was created by the caller.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			#region Argument Validation

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			#endregion

			// Read the properties of the class from its xml attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Read the child nodes of this class.
			if (!serializationContext.Result.Failed)
			{
				// SkipToFirstChild is only valid when the element has content. Calling it on an
				// empty element would move the reader past unrelated siblings.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Read the Extension
					#region Extension
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					#endregion

					// Read the TargetRole RolePlayer.
					ReadTargetRolePlayer(serializationContext, element, reader);

					// ReadElements may consume known children. Anything it leaves behind that is
					// still an element is reported and skipped, so the loop always advances and
					// cannot spin on the same node.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// The base implementation reads known child elements. This class adds none
						// of its own.
						ReadElements(serializationContext, element, reader);

						// If we're still looking at an element then it's unexpected - note the problem and skip the child element.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else // If the relationship is empty, it's dangling (missing its RolePlayer at this end)
				{
					// An empty element has no child, so there is no FlowElement to attach at the
					// target end. The link is reported as dangling instead of being read further.
					// The final Skip still runs afterwards so the reader moves past it.
					DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FlowBaseHasFlowElements");
				}
			}

			// Move past the element.
			SerializationUtilities.Skip(reader);
		}
		#region ReadTargetRolePlayer
		/// <summary>
		/// Read in a new rolePlayer(FlowElement) for the targetRole(flowElement).
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The preinitialized element that was created by the caller.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			#region Argument Validation

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			#endregion

			// Create an instance of a FlowElement
			Microsoft.VisualStudio.Modeling.ModelElement targetElement = null;

			// Get a serializer for the target role.
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer targetTypeSerializer = serializationContext.Directory.GetSerializer(FlowElement.DomainClassId);
			System.Diagnostics.Debug.Assert(targetTypeSerializer != null, "Cannot find serializer for FlowElement!");

			// Step through all elements until we find one that we can de-serialize.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// TryCreateInstance returns null for a tag the FlowElement serializer does not
				// recognise. That null is what drives the report-and-skip branch.
				targetElement = targetTypeSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetElement != null)
				{
					// This element played the role of the target of our FlowBaseHasFlowElements.  De-serialize it and 
					// fix up its role player.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, FlowBaseHasFlowElements.FlowElementDomainRoleId, targetElement);

					// De-serialize.
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
					System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, targetElement, reader);
					// Only one FlowElement may play the target role. After reading it, control
					// returns to Read, whose loop reports any further child elements as
					// unexpected.
					break;
				}
				else
				{
					// If we're here - we couldn't de-serialize the element.  Note that its unexpected and skip past the element.
					DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			// Reaching this point with no instance means every child was skipped or the reader ran
			// out, so the link has no target. This is reported rather than thrown, so loading can
			// go on with the rest of the file.
			if (targetElement == null)
			{
				DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FlowBaseHasFlowElements");
			}
		}
		#endregion

		#endregion

		#region Protected Virtual Methods

		/// <summary>
		/// Reads the properties of an instance of this class that are persisted as XML attributes.
		/// The reader is positioned on the element whose attributes are to be read.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The preinitialized element that was created by the caller.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Reads the child nodes of an instance of this class.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The preinitialized element that was created by the caller.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		#endregion

		#region De-serialization Methods

		/// <summary>
		/// Creates an instance of the class in response to a Xml node.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		/// <param name="partition">The partition to create the element on.</param>
		/// <returns>The ModelElement that was created, or null if the XML node did not represent an instance of this element or any type derived from it.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Argument Validation

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			#endregion

			// Accepts the base tag as well as any derived tag.
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Creates an instance of class derived classes in response to a Xml node.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		/// <param name="partition">The partition to create the element on.</param>
		/// <returns>The ModelElement that was created, or null if the XML node did not represent an instance of the class or of any type derived
		/// from it.  It also returns null if the created XML node resolves to the base class, meaning that we're not certain about the final
		/// type of the node yet.</returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Argument Validation

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			#endregion

			// The result is cast to ElementLink. CreateInstance here always builds a link, so the
			// cast only gives null when no instance was made.
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}

		/// <summary>
		/// Creates an instance of the class in response to a Xml node.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		/// <param name="partition">The partition to create the element on.</param>
		/// <param name="derivedTypesOnly">Indicates if the instance should be created only if it has a derived class other than the base class.</param>
		/// <returns>The ModelElement that was created.</returns>
		/// <remarks>If the derivedTypesOnly parameter is false, any node is accepted (and represents an instance of the parent). If the
		/// derivedTypesOnly parameter is true, the node is accepted as long as it has a derived class other than the base class.</remarks>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string name = reader.LocalName;
				// With derivedTypesOnly false, a tag equal to this class's own tag creates the
				// base link directly. TryCreateDerivedInstance passes true, so it only ever
				// returns a link whose tag maps to a derived class. The base tag yields null
				// there.
				if (!derivedTypesOnly && String.Compare(name, XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					// This element plays the role of the base domain class (= the parent role) - load it as such.
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Generate a lookup table for the derived classes, if it doesn't already exist.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
					// A tag that is not in the table leaves the instance null. Callers treat null
					// as "not mine" and decide for themselves whether to report or skip.
					if (this.derivedClasses.TryGetValue(name, out classInfo) && classInfo != null)
					{
						// This element plays the role of one of our derived domain classes - load it as such.
						FlowBaseHasFlowElementsSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as FlowBaseHasFlowElementsSerializer;
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return instance;
		}

		/// <summary>
		/// Creates an instance of the element in response to an Xml node.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		/// <param name="partition">The partition to create the element on.</param>
		/// <returns>The ModelElement that was created.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Both ends start as placeholder role assignments. The target end is filled later by
			// ReadTargetRolePlayer through SetRolePlayer. The source end comes from the caller,
			// which is reading the containing FlowBase.
			return new FlowBaseHasFlowElements(partition, Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(FlowBaseHasFlowElements.FlowBaseDomainRoleId), Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(FlowBaseHasFlowElements.FlowElementDomainRoleId));
		}

		/// <summary>
		/// Constructs a lookup table for derived classes.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory.</param>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);

			// Create the dictionary.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// We want descendants derived from FlowBaseHasFlowElements
			Microsoft.VisualStudio.Modeling.DomainClassInfo root = domainDataDirectory.GetDomainClass(FlowBaseHasFlowElements.DomainClassId);
			System.Diagnostics.Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = root.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					System.Type type = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag. The moniker table below keeps them, since it only maps tags to
					// classes.
					if (!type.IsAbstract)
					{
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string xmlTagName = serializer.XmlTagName;
							// Classes whose serializer has no tag name cannot be matched from XML,
							// so they are left out of the table.
							if (!String.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants sharing one XML tag would be ambiguous. In
								// release builds the assert is gone, and Dictionary.Add throws
								// ArgumentException on the duplicate key.
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, descendant);
							}
						}
					}
				}
			}
		}

		#endregion

		#endregion

		#region Monikers

		/// <summary>
		/// Creates an instance of the moniker for an instance of the element.
		/// Some monikers (such as the ExtensionMoniker) may be relationship monikers.  That is, the moniker element is an element link.  In
		/// such cases, this method will return an ElementLink.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		/// <param name="sourceRolePlayer">The element that plays the source role of the relationship to whose target we are searching for.</param>
		/// <param name="relDomainClassId">The ID of the relationship that we are searching for.</param>
		/// <param name="partition">The Partition to place created instances on.</param>
		/// <returns>The Moniker that was created, or null if the XML node did not represent an instance of this element or any type derived from it.</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			#region Argument Validation

			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");

			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");

			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			#endregion

			Microsoft.VisualStudio.Modeling.Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string name = reader.LocalName;
				// MonikerTagName is always empty for this class, and an XML element's local name
				// is never empty. This branch therefore cannot match, and lookup always falls
				// through to the derived-class moniker table.
				if (String.Compare(name, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// This element plays the role of the base domain class (= the parent role) - load it as such.
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Generate a lookup table for the derived classes, if it doesn't already exist.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;
					if (this.derivedClassMonikers.TryGetValue(name, out classInfo) && classInfo != null)
					{
						// This element plays the role of one of our derived domain classes - load it as such.
						FlowBaseHasFlowElementsSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as FlowBaseHasFlowElementsSerializer;
						System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Creates an instance of the moniker for the element in response to an Xml node.
		/// Some monikers (such as the ExtensionMoniker) are relationship monikers.  That is, the moniker element is an element link.  In
		/// such cases, this method will create the element link, with its role players resolved using the sourceRolePlayer and monikerRolePlayer as role players.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="reader">The XmlReader to use for reading.</param>
		/// <param name="sourceRolePlayer">The element that plays the source role of the relationship to whose target we are searching for.</param>
		/// <param name="relDomainClassId">The ID of the relationship that we are searching for.</param>
		/// <param name="partition">The Partition to place created instances on.</param>
		/// <returns>The Moniker that was created.</returns>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// FlowBaseHasFlowElements doesn't have a moniker that is not itself a FlowBaseHasFlowElements.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Constructs a lookup table for derived classes.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory.</param>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

			// Create the dictionary.
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);

			// We want descendants derived from FlowBaseHasFlowElements
			Microsoft.VisualStudio.Modeling.DomainClassInfo root = domainDataDirectory.GetDomainClass(FlowBaseHasFlowElements.DomainClassId);
			System.Diagnostics.Debug.Assert(root != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = root.AllDescendants;
			if (allDescendants != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						// Descendants without a moniker tag, this class included since it returns
						// an empty one, are not added. The table may therefore be empty.
						if (!String.IsNullOrEmpty(tagName))
						{
							// Duplicate moniker tags are rejected the same way as element tags: an
							// assert in debug builds, and an exception from Add in release builds.
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, descendant);
						}
					}
				}
			}
		}

		#endregion

		#region Serialization

		#region Public Methods

		/// <summary>
		/// Writes the moniker representation of an instance of this element.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The ModelElement instance.</param>
		/// <param name="writer">The XML file being written.</param>
		/// <param name="sourceRolePlayer">The element that plays the source role of the relationship to whose target we are searching for.</param>
		/// <param name="relSerializer">The ElementLinkXmlSerializer that is serializing the relevant elementlink.</param>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// FlowBaseHasFlowElements doesn't have a moniker that's not itself a FlowBaseHasFlowElements.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FlowBaseHasFlowElements");
		}

		/// <summary>
		/// Writes an instance of this class that is the root of an XML file.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The ModelElement instance.</param>
		/// <param name="writer">The XmlWriter to use for the file.</param>
		/// <param name="rootElementSettings">The settings for the root element.</param>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// This link is always nested under its FlowBase and can never be the root element of a
			// file.
			throw new System.NotSupportedException();
		}

		#endregion

		#region Serialization Methods

		/// <summary>
		/// Writes the properties of an instance of this class that are persisted as XML atributes.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The ModelElement instance.</param>
		/// <param name="writer">The XmlWriter to use for the file.</param>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Writes the child elements of an instance of this class.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use while serializing.</param>
		/// <param name="element">The ModelElement instance.</param>
		/// <param name="writer">The XmlWriter to use for the file.</param>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		#endregion

		#region Element Naming

		/// <summary>
		/// Returns the fully-qualified name of the model element.
		/// </summary>
		/// <param name="directory">The directory associating element classes with serializers.</param>
		/// <param name="element">The element.</param>
		/// <returns>The qualified name of the element, or empty string if the element instance is relative to another instance.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Argument Validation

			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			#endregion

			// Validate that the given element is of expected type.
			FlowBaseHasFlowElements link = element as FlowBaseHasFlowElements;
			System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of FlowBaseHasFlowElements!");

			// Call the serializer for role player.
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = link.FlowBase;
			// The link has no name of its own and takes the qualified name of its FlowBase.
			// Without a source role player there is nothing to qualify, so an empty string comes
			// back.
			if (rolePlayer != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, rolePlayer);
			}
			else
			{
				return String.Empty;
			}

		}

		/// <summary>
		/// Gets the qualifier that is used when attempting to mnoikerize an instance of this element.
		/// </summary>
		/// <param name="directory">The directory associating element classes with serializers.</param>
		/// <param name="element">The element.</param>
		/// <returns>The qualifier that is used when attempting to mnoikerize an instance of this element.
		/// It returns empty string if there is no qualifier needed.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			#region Argument Validation

			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");

			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			#endregion

			// Validate that the given element is of expected type.
			FlowBaseHasFlowElements link = element as FlowBaseHasFlowElements;
			System.Diagnostics.Debug.Assert(link != null, "Expecting an instance of FlowBaseHasFlowElements!");

			// Call the serializer for role player.
			Microsoft.VisualStudio.Modeling.ModelElement rolePlayer = link.FlowBase;
			// The qualifier is borrowed from the FlowBase in the same way as the qualified name.
			// It is empty when the source end is not set.
			if (rolePlayer != null)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, rolePlayer);
			}
			else
			{
				return String.Empty;
			}

		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets a value indicating whether this element's id is serialized.
		/// </summary>
		public override bool SerializesId
		{
			// No id attribute is written for this link, so it cannot be referenced by id from
			// elsewhere in the file.
			get { return false; }
		}

		/// <summary>
		/// Indicates if this element's type requires using the fully qualified type name.
		/// </summary>
		/// <value>Always returns false.</value>
		public override bool UsesFullForm 
		{
			// The short tag name is written, so reading depends on the tag lookup tables rather
			// than on type names.
			get { return false; }
		}

		#endregion

		#endregion

	}
	#endregion

}

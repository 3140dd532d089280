/*
 * Reads and writes links of the FlowElementReferencesTargetFlowElements relationship as XML, with
 * each link stored as its own element. Write emits the link tag, its Id, the sourceEntry,
 * targetEntry and targetAnnotation attributes, any extensions, the target flow element's moniker
 * element and then further child elements. Read consumes them in the same order, and it records
 * the target as an unresolved moniker rather than as an element. TryCreateInstance,
 * TryCreateDerivedInstance and TryCreateMonikerInstance choose by tag name: either this class, or
 * a derived relationship found through two tag-to-class tables that are built lazily and cleared
 * by Reset. A link's moniker is its Id as a "D"-format GUID, so references to links are keyed by
 * Id.
 */
namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer class for relationship FlowElementReferencesTargetFlowElements.
	/// </summary>
	public class FlowElementReferencesTargetFlowElementsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer
	{
		#region Fields
		/// <summary>
		/// Maps the XmlTagName of each non-abstract descendant class that has a serializer to its
		/// class info. It stays null until InternalTryCreateInstance first meets a tag other than
		/// this class's own, and it is rebuilt after Reset.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the MonikerTagName of each descendant class that has a serializer to its class
		/// info. Unlike the tag table, abstract classes are not filtered out.
		/// TryCreateMonikerInstance builds it lazily, and Reset sets it back to null.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructors
		/// <summary>
		/// Serializer class for FlowElementReferencesTargetFlowElements.
		/// </summary>
		public FlowElementReferencesTargetFlowElementsSerializer()
		{
		}
		#endregion


		#region Resettable

		/// <summary>
		/// Intializes the serializer.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are dropped together with the base state, so the next lookup
			// rebuilds them from whatever directory and domain data are in use at that time.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion

		#region DomainXmlSerializer properties
		
		/// <summary>
		/// Xml Tagname used to store instances of FlowElementReferencesTargetFlowElements.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is the element name that InternalTryCreateInstance compares against and
				// that Write opens. Changing it makes files saved under the old name unreadable,
				// because such elements then fall through to the derived-class table.
				return "flowElementReferencesTargetFlowElements";
			}
		}

		/// <summary>
		/// Xml Tagname used to store instances of FlowElementReferencesTargetFlowElements.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This is the element name written by WriteMoniker and matched first by
				// TryCreateMonikerInstance. A reference to a link looks like
				// <flowElementReferencesTargetFlowElementsMoniker Id="..."/>.
				return "flowElementReferencesTargetFlowElementsMoniker";
			}
		}

		/// <summary>
		/// Xml attribute name used to store moniker of FlowElementReferencesTargetFlowElements.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The moniker attribute shares the name "Id" with the attribute Write puts on the
				// link element itself. The GUID under Id on a moniker element therefore equals the
				// Id on the referenced link element.
				return "Id";
			}
		}

		/// <summary>
		/// Read 
		/// </summary>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Each argument is checked twice. The assert halts debug builds, and the throw still
			// rejects null in release builds, where Debug.Assert calls are removed.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Read Properties from attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child content is read only if attribute parsing left the context without failure. On
			// failure the method still reaches the final Skip, so the reader never stays inside
			// this element.
			if (!serializationContext.Result.Failed)
			{
				// A self-closing element cannot contain the target moniker, so a link written as
				// <flowElementReferencesTargetFlowElements .../> is reported as dangling instead
				// of being read further.
				if (!reader.IsEmptyElement)
				{
					// The reader moves onto the first child. The order that follows matters:
					// extensions come first, then the target role player, then custom elements,
					// which is the order Write produces.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// Read Embedded Extensions
					ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Read Role Players
					this.ReadTargetRolePlayer(serializationContext, element, reader);

					// Any elements left after the target moniker are offered to ReadElements.
					// Whatever it leaves unconsumed is reported as unexpected and then skipped, so
					// every pass advances past at least one element and the loop ends at the
					// closing tag or on failure.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// Read Custom Elements
						this.ReadElements(serializationContext, element, reader);
						
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FlowElementReferencesTargetFlowElements");
				}
			}
			// This final Skip is reached on every path: failed attributes, an empty element or a
			// full read. It moves the reader past this relationship element so that the caller
			// continues at the next sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// ReadTargetRolePlayer. 
		/// </summary>
		protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The same null checks apply here because derived serializers may override this method
			// and call it directly.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			// Role Moniker
			Microsoft.VisualStudio.Modeling.Moniker monikerForTarget = null;
			// Get Serializer
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(ValraLix.Flow.DataFlow.FlowElement.DomainClassId);
			// The FlowElement serializer parses the moniker. Through its own derived-tag lookup it
			// can also accept moniker tags of FlowElement subclasses.
			System.Diagnostics.Debug.Assert(classSerializer != null, "Cannot find serializer for FlowElement!");
			// The first child that yields a moniker becomes the target. For example, with children
			// <x/> and then a valid flow element moniker, <x/> is reported and skipped, and the
			// second child is taken. The loop also stops at end of input, at a non-element node or
			// on failure.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// The cast assumes that element is this relationship. The link's SourceFlowElement
				// and this relationship's DomainClassId are passed so that the moniker key built
				// for the target records which relationship and which source it came from.
				monikerForTarget = classSerializer.TryCreateMonikerInstance(serializationContext, reader, ((ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements)element).SourceFlowElement, ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.DomainClassId, element.Partition);
				if (monikerForTarget != null)
				{
					// Only a moniker is attached to the target role, not a model element. The
					// actual target element has to be resolved from that moniker later by the
					// moniker resolution step.
					Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayerMoniker(element as Microsoft.VisualStudio.Modeling.ElementLink, ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId, monikerForTarget);
					// The moniker element is skipped and the loop is left at once, so a link gets
					// at most one target. Any further elements are left for the custom-element
					// loop in Read.
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				}
				else
				{
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
				}
			}

			// If no child produced a moniker, the link is reported as dangling. The reason can be
			// that there were no children, that all of them were unrecognized, or that the context
			// failed. The link element is kept with its target unset.
			if (monikerForTarget == null)
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FlowElementReferencesTargetFlowElements");
			}

		}
		
		/// <summary>
		/// ReadPropertiesFromAttributes. 
		/// </summary>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Reads a base class property
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Read properties from attributes
			ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements instance = element as ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements;
			// The cast result is only asserted. In a release build a wrong element type would give
			// a null instance, and the setters below would throw NullReferenceException.
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of FlowElementReferencesTargetFlowElements");

			// Each attribute is read only while the context has not failed. A missing attribute
			// (null string) leaves the property untouched. A present but unparseable value, for
			// example sourceEntry="abc", makes TryGetValue return false, logs IgnoredPropertyValue
			// and also leaves the property unchanged.
			if (!serializationContext.Result.Failed)
			{
				string attribString = ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "sourceEntry");
				if (attribString != null)
				{
					System.Guid value;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.Guid>(serializationContext, attribString, out value))
					{
						instance.SourceEntry = value;
					}
					else
					{
						ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "sourceEntry", typeof(System.Guid), attribString);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				// targetEntry follows the same rules as sourceEntry: absent means untouched, and a
				// value that does not parse as a GUID gives a warning and no change.
				string attribString = ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetEntry");
				if (attribString != null)
				{
					System.Guid value;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<System.Guid>(serializationContext, attribString, out value))
					{
						instance.TargetEntry = value;
					}
					else
					{
						ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetEntry", typeof(System.Guid), attribString);
					}
				}
			}

			if (!serializationContext.Result.Failed)
			{
				// targetAnnotation is parsed as a string. Write omits this attribute when the
				// annotation is null or empty, so on reading such a link the property simply keeps
				// whatever value it already had.
				string attribString = ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "targetAnnotation");
				if (attribString != null)
				{
					string value;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue<string>(serializationContext, attribString, out value))
					{
						instance.TargetAnnotation = value;
					}
					else
					{
						ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "targetAnnotation", typeof(string), attribString);
					}
				}
			}
		}

		/// <summary>
		/// ReadElements. 
		/// </summary>
		/// <seealso cref="Read(SerializationContext, ModelElement, XmlReader)"/>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Reads a base class property
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion


		#region Overriden DomainXmlSerializer methods... TryCreateInstance, Read, WriteInstance
		/// <summary>
		/// Creates a new FlowElementReferencesTargetFlowElements instance from the xml element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext is used keep track of errors encountered while serializing.</param>
		/// <param name="reader">XmlReader to buildup the instance from.</param>
		/// <param name="partition">Partition to use.</param>
		/// <returns>ModelElement instance of FlowElementReferencesTargetFlowElements.</returns>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Passing false lets a tag that equals XmlTagName create this class directly. Any
			// other tag still goes to the derived-class table inside InternalTryCreateInstance.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// Do not handle derived classes
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Creates a new FlowElementReferencesTargetFlowElements instance from the xml element or any of its derived classes' instance from xml data. This is a polymorphic version of TryCreateInstance.
		/// </summary>
		/// <param name="serializationContext">SerializationContext is used keep track of errors encountered while serializing.</param>
		/// <param name="reader">XmlReader to buildup the instance from.</param>
		/// <param name="partition">Partition to use.</param>
		/// <returns>ElementLink instance containing instance of FlowElementReferencesTargetFlowElements or any of its derived classes.</returns>
		public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Passing true sends every tag, including this class's own, through the derived-class
			// table. The result is cast to ElementLink, so anything that is not a link comes back
			// as null.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			// Handle derived classes as well
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}

		/// <summary>
		/// This method returns null whenever the current node is not a creatable tag. Callers treat
		/// null as "not handled here", so they can try other serializers or report the element.
		/// </summary>
		private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly)
		{
			Microsoft.VisualStudio.Modeling.ModelElement instance = null;
			// Creation is attempted only on an element node, before end of input and while no
			// failure has been recorded. Otherwise the result is null and the reader is not moved.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The tag is compared ordinally under the current culture with case sensitivity,
				// so a tag that differs only in case does not match and falls through to the
				// derived table.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Handle derived classes
					if (derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					
					// The table is built once, on the first tag that needs it, and reused for
					// every later call until Reset clears it.
					System.Diagnostics.Debug.Assert(derivedClasses != null);

					// Find the class info in the lookup table
					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					// An unknown tag, or a table entry whose class info is null, leaves instance
					// null, so the caller decides how to report the element.
					if (derivedClasses.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
					{
						// The derived class's serializer must itself be this serializer type or a
						// subclass of it. Its CreateInstance then builds an element of the derived
						// relationship class from the same reader position.
						FlowElementReferencesTargetFlowElementsSerializer derivedRelationshipSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as FlowElementReferencesTargetFlowElementsSerializer;

						System.Diagnostics.Debug.Assert(derivedRelationshipSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");

						// Ask serializer to create the instance
						instance = derivedRelationshipSerializer.CreateInstance(serializationContext, reader, partition);
					}

				}
			}

			// A null result here means that either the guard conditions failed or the tag matched
			// neither this class nor any derived one.
			return instance;
		}

		/// <summary>
		/// Creates a new FlowElementReferencesTargetFlowElements instance from the xml element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext is used keep track of errors encountered while serializing.</param>
		/// <param name="reader">XmlReader to buildup the instance from.</param>
		/// <param name="partition">Partition to use.</param>
		/// <returns>ModelElement instance of FlowElementReferencesTargetFlowElements.</returns>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Read Id
			string idString = reader.GetAttribute("Id");
			// A missing or empty Id attribute still produces an element: a fresh GUID is generated
			// and reported through MissingId. Any monikers in the file that pointed at the old Id
			// will then no longer match it.
			System.Guid idGuid;
			try
			{
				if (string.IsNullOrEmpty(idString))
				{
					idGuid = System.Guid.NewGuid();
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idGuid);
				}
				else
				{
					// Guid construction throws FormatException or OverflowException for malformed
					// text. These are caught below, so a bad Id yields a reported error and a null
					// result instead of an exception.
					idGuid = new System.Guid(idString);
				}
				// Both roles start as placeholder assignments because the role players are not
				// known yet. The target is later set from a moniker in ReadTargetRolePlayer. The
				// Id is assigned explicitly so that the element keeps the GUID from the file,
				// which monikers refer to.
				return new ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements(partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] {Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.SourceFlowElementDomainRoleId), Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.TargetFlowElementDomainRoleId)}, new Microsoft.VisualStudio.Modeling.PropertyAssignment[] {new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, idGuid)});
			}
			catch (System.ArgumentNullException )
			{
				// All three parse failures log the same InvalidPropertyValue message for the Id
				// attribute and then fall through to return null.
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.FormatException )
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			catch (System.OverflowException )
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
			}
			// This is reached only after a caught parse error. A null result tells the caller that
			// no link was created for this element.
			return null;
		}

		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// The assert requires that the table is built only while the field is null. Each
			// derived tag is registered once per build.
			System.Diagnostics.Debug.Assert(derivedClasses == null);
			// Build the lookup table
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Find the DomainClassInfo for FlowElementReferencesTargetFlowElements
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// AllDescendants lists the subclasses of the relationship class. The loop keeps only
			// those that can be instantiated, have a serializer and declare a non-empty tag name.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> listDerivedClasses = domainClassInfo.AllDescendants;
			if (listDerivedClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in listDerivedClasses)
				{
					// Ignore abstract classes
					System.Type implementationType = derivedClassInfo.ImplementationClass;
					// Abstract classes are skipped because CreateInstance cannot build them, so
					// their tags never map to a creatable class.
					if (!implementationType.IsAbstract)
					{
						// Find serializer for the class
						Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (derivedClassSerializer != null)
						{
							string xmlTagName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Beyond this debug assert, Dictionary.Add throws
								// ArgumentException in every build if two derived classes declare
								// the same XmlTagName.
								System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}

					}
				}
			}
		}

		#endregion

		#region Moniker handling methods
		/// <summary>
		/// TryCreateMonikerInstance. 
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// These checks mirror the ones in Read. sourceRolePlayer must be non-null because it
			// is passed on into CreateMonikerInstance.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");
			Microsoft.VisualStudio.Modeling.Moniker instance = null;
			// The guard matches the one in InternalTryCreateInstance: there is no attempt off an
			// element node, at end of input or after a failure, and in those cases the result is
			// null.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Only MonikerTagName is matched here, not XmlTagName, so a full link element is
				// never mistaken for a reference to one.
				if (string.Compare(localName, this.MonikerTagName, System.StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Handle derived classes
					if (derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					
					// The moniker table is built lazily on the first unmatched tag and is
					// independent of the element-tag table, so either table can exist without the
					// other.
					System.Diagnostics.Debug.Assert(derivedClassMonikers != null);

					// Find the class info in the lookup table
					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
					{
						// As with element creation, the derived class must be served by this
						// serializer type, and its CreateMonikerInstance produces the moniker.
						FlowElementReferencesTargetFlowElementsSerializer derivedRelationshipSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as FlowElementReferencesTargetFlowElementsSerializer;
						System.Diagnostics.Debug.Assert(derivedRelationshipSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");

						// Ask serializer to create the instance
						instance = derivedRelationshipSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}

		/// <summary>
		/// CreateMonikerInstance. 
		/// </summary>
		/// <remarks>
		/// The caller must resolve to get the ModelElement instance.
		/// </remarks>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Read attribute containing the moniker
			string monikerString = ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);

			// An absent or empty Id on a moniker element is reported as MissingMoniker and yields
			// null, which callers treat as an unmatched element.
			if (string.IsNullOrEmpty(monikerString))
			{
				ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// The attribute is parsed as a GUID and then re-rendered in "D" form. For
					// example, "{0F8FAD5B-D9CB-469F-A165-70867728950E}" becomes
					// "0f8fad5b-d9cb-469f-a165-70867728950e", the same form that
					// CalculateQualifiedName writes, so keys built from differently formatted
					// input compare equal.
					System.Guid monikerGuid = new System.Guid(monikerString);
					monikerString = monikerGuid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
					// The key combines the normalized string, the relationship class supplied by
					// the caller and this class's DomainClassId, all within the partition's store.
					Microsoft.VisualStudio.Modeling.MonikerKey monikerKey = new Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, relDomainClassId, ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.DomainClassId, partition.Store);
					Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(monikerKey, partition.Store);
					// The file location and, when the reader supplies line information, the line
					// and column are stored on the moniker, so the moniker carries where in the
					// file the reference was read.
					moniker.Location = serializationContext.Location;
					System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
					if (lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					return moniker;
				}
				catch (System.FormatException )
				{
					// The value is reported as an invalid GUID, and control falls through to
					// return null.
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerString);
				}
				catch (System.OverflowException )
				{
					ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(System.Guid), monikerString);
				}
			}
			return null;
		}

		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			// Like the element table, this table is filled only from a null state and then kept
			// until Reset.
			System.Diagnostics.Debug.Assert(derivedClassMonikers == null);

			// Build the lookup table
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			// Find the DomainClassInfo for FlowElementReferencesTargetFlowElements
			Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// This local holds the descendant collection and hides the field of the same name.
			// Inside this method, derivedClasses does not refer to the element-tag table.
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				// Every descendant that has a serializer and a non-empty MonikerTagName is
				// registered. There is no abstract-class check here, unlike in the element-tag
				// table.
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo in derivedClasses)
				{
					// Find serializer for the class
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedClassSerializer != null)
					{
						string monikerTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// Dictionary.Add throws in every build if two descendants declare the
							// same MonikerTagName, beyond this debug assert.
							System.Diagnostics.Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// WriteMoniker. 
		/// </summary>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");
			System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");
			System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new System.ArgumentNullException("relSerializer");
			// The moniker string comes from CalculateQualifiedName and is therefore the link's Id
			// in "D" format. CreateMonikerInstance normalizes any incoming Id to this same form.
			string monikerString = this.CalculateQualifiedName(serializationContext.Directory, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerString));
			// The output is a single empty element,
			// <flowElementReferencesTargetFlowElementsMoniker Id="..."/>, which
			// TryCreateMonikerInstance recognizes by its tag.
			writer.WriteStartElement(this.MonikerTagName);
			ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}

		#endregion

		#region Overriden DomainXmlSerializer methods... WriteInstance

		/// <summary>
		/// Write
		/// </summary>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Only rootElementSettings may be null. When it is null, no namespace, dslVersion or
			// extensions are written.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new System.ArgumentNullException("writer");

			// Serialize XmlElement
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// With a schema target namespace, the element is opened in that namespace and the
				// domain model namespace declarations are written on it.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Without root settings, or with an empty namespace, the element is written with
				// no namespace.
				writer.WriteStartElement(this.XmlTagName);
			}

			// DslVersion
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write Id
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			// Write properties as attributes
			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write EmbeddedExtensions
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only when root settings were given and nothing has
				// failed. Read always tries to read extensions after the first child, so their
				// absence is tolerated.
				ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			 // Write Roleplayer 
			ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements instance = element as ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements;
			// The cast result is only asserted. A wrong element type would surface as a
			// NullReferenceException on the next line.
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of FlowElementReferencesTargetFlowElements!");
			// The target role player must be set. A link without a target would throw when its
			// domain class is looked up.
			Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer = instance.TargetFlowElement;
			// The serializer is chosen by the target's actual class, so a derived flow element
			// writes its own moniker tag, which the FlowElement serializer can map back when
			// reading.
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer symbolSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
			System.Diagnostics.Debug.Assert(symbolSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
			// The target moniker is written as the first child after the extensions. This position
			// is where ReadTargetRolePlayer expects to find it.
			symbolSerializer.WriteMoniker(serializationContext, targetRolePlayer, writer, instance.SourceFlowElement, this);

			if (!serializationContext.Result.Failed)
			{
				// Custom child elements follow the moniker only if nothing failed, matching the
				// loop that Read runs after the target.
				this.WriteElements(serializationContext, element, writer);
			}

			// End Element
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write all the attribute properties for FlowElementReferencesTargetFlowElements.
		/// </summary>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// Write base class properties
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Base attributes come first, then sourceEntry, targetEntry and targetAnnotation, in
			// the order that ReadPropertiesFromAttributes reads them.
			ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements instance = element as ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of FlowElementReferencesTargetFlowElements");
			System.Guid value;
			string valueString;
			// Each GUID is converted to text through GetString and written only if neither the
			// earlier steps nor the conversion itself marked the context as failed.
			if (!serializationContext.Result.Failed)
			{
				value = instance.SourceEntry;
				valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "sourceEntry", valueString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// targetEntry reuses the same value and valueString locals as sourceEntry. They
				// are overwritten before use, so nothing carries over between the two attributes.
				value = instance.TargetEntry;
				valueString = Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetEntry", valueString);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value2 = instance.TargetAnnotation;
				if (!serializationContext.Result.Failed)
				{
					// The annotation attribute is left out when it is null or empty, so a null
					// annotation and an empty one are saved identically.
					if (!string.IsNullOrEmpty(value2))
						ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "targetAnnotation", value2);
				}
			}
		}

		/// <summary>
		/// WriteElements.
		/// </summary>
		/// <seealso cref="Write(SerializationContext, ModelElement, XmlWriter, RootElementSettings)"/>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// No elements beyond the base ones are written. ReadElements on the reading side
			// likewise delegates only to the base.
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion


		#region Overriden ElementSerializer methods... GetQualifiedName, MonikerizeReference, SerializeReference

		/// <summary>
		/// Returns a fully qualified name for a FlowElementReferencesTargetFlowElements.
		/// </summary>
		/// <returns>Fully qualified path for the element.</returns>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements instance = element as ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of FlowElementReferencesTargetFlowElements!");
			// The qualified name is just the Id in "D" format. WriteMoniker writes it, and
			// CreateMonikerInstance normalizes incoming monikers to it.
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Gets the moniker qualifier path which used by moniker resolver if the element is in another file and needs qualification.
		/// </summary>
		/// <returns>Moniker qualifier path.</returns>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			// No qualifier available
			System.Diagnostics.Debug.Assert(directory != null);
			// An empty qualifier means a link is never addressed by a path. In SerializeReference,
			// a target served by this serializer keeps its full moniker string.
			if (directory == null)
				throw new System.ArgumentNullException("directory");
			System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");
			// No qualifier available
			return string.Empty;
		}

		/// <summary>
		/// MonikerizeReference
		/// </summary>
		/// <returns>Moniker to the referenced ModelElement. If fragment is not fully qualified, the sourceElement is used to calculate qualified path for the fragment (if possible).</returns>
		public override Microsoft.VisualStudio.Modeling.Moniker MonikerizeReference(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, System.Guid domainClassId, string monikerString, Microsoft.VisualStudio.Modeling.Store store)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");
			// The source must be a FlowElement because its serializer supplies the qualifier used
			// below.
			System.Diagnostics.Debug.Assert(sourceElement is ValraLix.Flow.DataFlow.FlowElement, "Expecting an instance of FlowElement!");
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerString));
			// An empty moniker string is rejected with ArgumentNullException, the same exception
			// as for null.
			if (string.IsNullOrEmpty(monikerString))
				throw new System.ArgumentNullException("monikerString");
			System.Diagnostics.Debug.Assert(store != null);
			if (store == null)
				throw new System.ArgumentNullException("store");

			Microsoft.VisualStudio.Modeling.MonikerKey monikerKey = null;

			// Don't resolve if already fully qualified
			if (Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
 				// A string that is already fully qualified is used as it is. The key records this
 				// relationship class and the caller's domainClassId.
 				monikerKey = new Microsoft.VisualStudio.Modeling.MonikerKey(monikerString, ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.DomainClassId, domainClassId, store);
			}
			else
			{
				// Build up qualified path
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer symbolSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				// Otherwise the source element's serializer supplies a qualifier, and the key
				// becomes "qualifier/moniker". For example, qualifier "Q" and moniker "m" give
				// "Q/m". An empty qualifier gives "/m".
				System.Diagnostics.Debug.Assert(symbolSerializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string qualifier = symbolSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				monikerKey = new Microsoft.VisualStudio.Modeling.MonikerKey(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifier, monikerString), ValraLix.Flow.DataFlow.FlowElementReferencesTargetFlowElements.DomainClassId, domainClassId, store);
			}
			// Return moniker to use or create
			return new Microsoft.VisualStudio.Modeling.Moniker(monikerKey, store);
		}

		/// <summary>
		/// SerializeReference
		/// </summary>
		/// <returns>Moniker string to use for the referenced property or relationship. If the moniker string is partially qualified, it should be relative to referencing element not the root element.</returns>
		/// <remarks>
		/// For example, for a reference to element in the same file, the moniker string should not contain qualified path to the root.
		/// </remarks>
		public override string SerializeReference(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement sourceElement, Microsoft.VisualStudio.Modeling.ModelElement targetElement)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(sourceElement != null);
			if (sourceElement == null)
				throw new System.ArgumentNullException("sourceElement");
			// Both ends must be FlowElements, since their serializers compute the target's name
			// and both qualifiers.
			System.Diagnostics.Debug.Assert(sourceElement is ValraLix.Flow.DataFlow.FlowElement, "Expecting an instance of FlowElement!");
			System.Diagnostics.Debug.Assert(targetElement != null);
			if (targetElement == null)
				throw new System.ArgumentNullException("targetElement");
			System.Diagnostics.Debug.Assert(targetElement is ValraLix.Flow.DataFlow.FlowElement, "Expecting an instance of FlowElement!");
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer symbolSerializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			System.Diagnostics.Debug.Assert(symbolSerializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
			// The result starts as the target's full qualified name and is shortened only when
			// source and target share a non-empty qualifier.
			string monikerString = symbolSerializer.CalculateQualifiedName(serializationContext.Directory, targetElement);
			string qualifier = symbolSerializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// With an empty target qualifier the full name is returned unchanged.
			if (!string.IsNullOrEmpty(qualifier))
			{
				// Check if source and target are derived from same root
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer symbolSerializer2 = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(symbolSerializer2 != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string qualifier2 = symbolSerializer2.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				// Check if guid portion matches the target string
				if (string.Compare(qualifier, qualifier2, System.StringComparison.CurrentCulture) == 0)
				{
					// When the qualifiers match, the name is assumed to start with qualifier +
					// "/". The prefix is stripped, for example "root/a/b" with qualifier "root"
					// gives "a/b", and the shortened form is kept only if it is not itself fully
					// qualified.
					System.Diagnostics.Debug.Assert(monikerString.StartsWith(qualifier + "/", System.StringComparison.CurrentCulture));
					// Partial moniker path to use
					string partialMoniker = monikerString.Substring(qualifier.Length + 1);
					// Check if fully qualified path
					if (!Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(partialMoniker))
						monikerString = partialMoniker;
				}
			}

			// The returned string is either the full qualified name or the part relative to the
			// shared qualifier. MonikerizeReference rebuilds the full path from the source's
			// qualifier when reading.
			return monikerString;
		}

		/// <summary>
		/// SerializesId.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Write puts an Id attribute on every link, and CreateInstance restores that Id,
				// so links keep stable identities that monikers can refer to.
				return true;
			}
		}

		/// <summary>
		/// UsesFullForm.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				// Read and Write in this class handle the full element form: its own tag, its
				// attributes and the nested target moniker, not a bare reference.
				return true;
			}
		}

		#endregion

	}
}

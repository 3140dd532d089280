using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Provides Xml deserialization for instances of the PlatformHasOutputs class.
	/// </summary>
	public class PlatformHasOutputsSerializer : DomainRelationshipXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, Reset
	
		/// <summary>
		/// PlatformHasOutputsSerializer Constructor
		/// </summary>
		public PlatformHasOutputsSerializer()
		{
		}
		
		/// <summary>
		/// Prepares the factory for subsequent deserialization
		/// </summary>
		public override void Reset()
		{
			// Call base class Reset
			base.Reset();
			
			// Reset member properties
			derivedClasses = null;
			derivedClassMonikers = null;
		}
	
		#endregion
	
		#region Public Properties
		
		/// <summary>
		/// Gets the name of the xml element for this class
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "platformHasOutputs";
			}
		}
		
		/// <summary>
		/// Gets the name of the moniker element for this class - empty string since this class cannot be monikerized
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
		/// Gets the name of the Moniker attribute in an instance of this class - empty string since this class cannot be monikerized
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		
		#endregion
	
		#region Deserialization
	
		#region Read
		
		/// <summary>
		/// Reads the PlatformHasOutputs instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory PlatformHasOutputs instance that corresponds to the Xml data.</param>
		/// <param name="reader">Reader opened to the parent PlatformHasOutputs element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
	
			// Read from attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once the context has failed, nothing inside the element is read. The Skip below
			// still advances the reader.
			if (!serializationContext.Result.Failed)
			{
				// Read/skip opening tag
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);

					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The Output role player must come before any other child element.
					// ReadElements runs only on what is left after the role player has been
					// consumed.
					ReadTargetRolePlayer(serializationContext, element, reader);
					
					// Read while elements available
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// Anything still positioned on an element after ReadElements was not
						// consumed by it. It is reported and skipped so the loop always makes
						// progress and cannot spin on the same node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Unrecognized element
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty element cannot carry the Output role player, so the link is
					// reported as dangling instead of being read.
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasOutputs");
				}
			}
		
			// Read/skip closing tag
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Reads ModelRole TargetRolePlayer - Output under ModelRole Output in PlatformHasOutputs.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element that plays the Output under the ModelRole PlatformHasOutputs.</param>
		/// <param name="reader">Reader opened to the Output element.</param>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
		   
			ModelElement rolePlayerInstance = null;
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(Output.DomainClassId);
			Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for Output!");
			// Read while RolePlayer elements are available
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
			
				// Read role-player element
				rolePlayerInstance = rolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
			
				// If the role-player element has been recognized
				if (rolePlayerInstance != null)
				{
					// Read links the output to this relationship before reading its body, so the
					// link already has both role players while the output's own content is
					// deserialized. The break then stops after the first recognized output, so any
					// further elements are left for the caller's loop in Read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, PlatformHasOutputs.OutputDomainRoleId, rolePlayerInstance);
					DomainClassXmlSerializer rolePlayerActualSerializer = serializationContext.Directory.GetSerializer(rolePlayerInstance.GetDomainClass().Id);
					Debug.Assert(rolePlayerActualSerializer != null, "Cannot find serializer for " + rolePlayerInstance.GetDomainClass().Name + "!");
					rolePlayerActualSerializer.Read(serializationContext, rolePlayerInstance, reader);
					break;
				}
				else
				{
					// Unrecognized element
					HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// Only the first recognized element counts. If none was recognized, including the case
			// where every child was skipped as unexpected, the relationship is reported as
			// dangling and its Output role keeps its placeholder.
			if (rolePlayerInstance == null)
			{
				// Did not find expected role-player subelement
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasOutputs");
			}
		}
		
		/// <summary>
		/// Calls the base class ReadPropertiesFromAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory PlatformHasOutputs instance that corresponds to the Xml data.</param>
		/// <param name="reader">Reader opened to the class start tag.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Call the base function
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
	
		/// <summary>
		/// Calls base class ReadElements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory PlatformHasOutputs instance that corresponds to the Xml data.</param>
		/// <param name="reader">Reader opened to the white-space before subelement.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Call the base function
			base.ReadElements(serializationContext, element, reader);
		}
		
		#endregion
	
		#region TryCreateInstance
		
		/// <summary>
		/// Create a new instance of the PlatformHasOutputs represented by the xml data.
		/// If the current xml element doesn't represent an PlatformHasOutputs, returns null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader opened to a class tag element.</param>
		/// <param name="partition">Partition used to create the instance.</param>
		/// <returns>DomainXmlSerializer instance to read the instance type, or null if the current xml element doesn't represent a PlatformHasOutputs instance.</returns>
		/// <remarks> Calls CreateInstance.</remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Create a new instance of the PlatformHasOutputs represented by the xml data.
		/// If the current xml element doesn't represent an PlatformHasOutputs, returns null.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader opened to a class tag element.</param>
		/// <param name="partition">Partition used to create the instance.</param>
		/// <returns>DomainXmlSerializer instance to read the instance type, or null if the current xml element doesn't represent a PlatformHasOutputs instance.</returns>
		/// <remarks> Calls CreateInstance.</remarks>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// The tag name is compared with current-culture rules, not ordinal ones, matching
				// the culture-sensitive comparer used by the lookup tables.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on first use and cached until Reset clears it. It
					// is only rebuilt after a Reset.
					if(derivedClasses == null)
					{
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClasses != null);		
					DomainClassInfo derivedClass = null;
					// Unknown tag names yield null and not an error, so callers can try other
					// serializers on the same element.
					if(derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The cast assumes every derived relationship's serializer derives from
						// this one. Otherwise derivedSerializer is null and the call below throws.
						PlatformHasOutputsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PlatformHasOutputsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}
		
		#endregion
	
		#region CreateInstance
	
		/// <summary>
		/// Create a new PlatformHasOutputs instance.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader opened to class element.</param>
		/// <param name="partition">Partition used to create the instance.</param>
		/// <returns>ModelElement instance to read the instance type.</returns>
		/// <remarks> Calls the base function.</remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. ReadTargetRolePlayer later fills the Output role,
			// and the Platform role is expected to be set by whoever reads the enclosing element.
			return new PlatformHasOutputs(partition,
				new RoleAssignment[]{
					RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasOutputs.PlatformDomainRoleId),
					RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasOutputs.OutputDomainRoleId)					});
		}
	
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// The comparer must agree with the string.Compare calls in InternalTryCreateInstance,
			// or lookups would disagree with direct tag matches.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(PlatformHasOutputs.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = classInfo.AllDescendants;
			if(descendants != null)
			{
				foreach(DomainClassInfo descendant in descendants)
				{
					System.Type implClass = descendant.ImplementationClass;
					// Abstract classes can never be instantiated from XML, so they get no entry.
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if(derivedSerializer != null)
						{
							string tagName = derivedSerializer.XmlTagName;
							// Descendants whose serializer has no tag name are left out. Duplicate
							// tag names would make Add throw, and the assert flags that earlier in
							// debug builds.
							if(!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, descendant);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// This function is called whenever a monikerized instance of PlatformHasOutputs needs to be created.
		/// Moniker deserialization is not available for this class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader opened to the PlatformHasOutputs element.</param>
		/// <param name="sourceRolePlayer">Instance of DomainRole that is not the Platform in PlatformHasOutputs.</param>
		/// <param name="relDomainClassId">GUID for PlatformHasOutputs.</param>
		/// <param name="partition">Selected partition.</param>
		/// <returns>Moniker instance to read the instance type, or null if the current xml element doesn't represent a PlatformHasOutputs instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			Moniker instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty here, so this branch is taken only when the local name
				// is itself empty. In that case CreateMonikerInstance throws
				// NotSupportedException.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Like derivedClasses, this table is built once and kept until Reset clears
					// it.
					if(derivedClassMonikers == null)
					{
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClassMonikers != null);		
					DomainClassInfo derivedClass = null;
					// Only descendants that declare a non-empty moniker tag name can be matched
					// here. Any other name returns null.
					if(derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						PlatformHasOutputsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as PlatformHasOutputsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						instance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}
		
		/// <summary>
		/// This function is called whenever we see a monikerized instance of PlatformHasOutputs in the xml data.
		/// Moniker deserialization is not available for this class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader opened to PlatformHasOutputs element.</param>
		/// <param name="sourceRolePlayer">Instance of DomainRole that is not the Platform in PlatformHasOutputs.</param>
		/// <param name="relDomainClassId">GUID for PlatformHasOutputs.</param>
		/// <param name="partition">Selected partition.</param>
		/// <returns>Moniker instance to read the instance type.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This class has no moniker form, which is why MonikerTagName and MonikerAttributeName
			// are empty.
			throw new NotSupportedException();
			
		}
		/// <summary>
		/// Unlike the tag table, abstract descendants are not filtered out here; entries are
		/// limited only by having a non-empty MonikerTagName.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(PlatformHasOutputs.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = classInfo.AllDescendants;
			if(descendants != null)
			{
				foreach(DomainClassInfo descendant in descendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if(derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if(!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
		#endregion
	
		#endregion
	
		#region Serialization
	
		#region WriteMoniker
	
		/// <summary>
		/// Gets moniker serialization behavior
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">PlatformHasOutputs Element.</param>
		/// <param name="writer">Writer opened to the PlatformHasOutputs element.</param>
		/// <param name="sourceRolePlayer">Instance of DomainRole that is the target of monikerization and not Platform.</param>
		/// <param name="relSerializer">Serializer for relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// PlatformHasOutputs is not an explicit xml serializer, only derived relationships are.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PlatformHasOutputs");
		}
		#endregion
	
		#region Write
	
		/// <summary>
		/// Writes an xml representation of PlatformHasOutputs instance data.
		/// PlatformHasOutputs is not a valid root element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory PlatformHasOutputs instance.</param>
		/// <param name="writer">Writer opened to element that the PlatformHasOutputs object should write data to.</param>
		/// <param name="rootElementSettings">Not applicable to PlatformHasOutputs.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// The link is never written as a standalone or root element. Instances only appear
			// nested inside their parent's XML.
			throw new NotSupportedException();
		}
		
		/// <summary>
		/// Writes out attributes to the xml element.  Calls base class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">PlatformHasOutputs instance.</param>
		/// <param name="writer">Writer opened to the PlatformHasOutputs element.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// Call the base function
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
	
		/// <summary>
		/// Writes out subelements to the PlatformHasOutputs element (child branches and embedded relationships)
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory PlatformHasOutputs instance.</param>
		/// <param name="writer">Writer opened to the PlatformHasOutputs element.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			// Call base class WriteElements
			base.WriteElements(serializationContext, element, writer);
		}
		
		#endregion
		
		#region CalculateQualifiedName
		/// <summary>
		/// Calculates the QualifiedName for the PlatformHasOutputs referenced from a Moniker Reference.
		/// Returns the Moniker for the ModelRolePlayer that the Platform role play pointing to.
		/// </summary>
		/// <param name="element">Context model element instance.</param>
		/// <param name="directory">Serializer directory.</param>
		/// <returns>Moniker Reference&lt;_rolePlayer DomainClassName="DomainClassName"&gt; for the MonikerQualifier role.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			PlatformHasOutputs relInstance = element as PlatformHasOutputs;
			Debug.Assert(relInstance != null, "Expecting an instance of PlatformHasOutputs!");
			// The qualified name is taken from the Platform role player, not from the link itself.
			// A link with no Platform yields an empty string.
			ModelElement rolePlayer = relInstance.Platform;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return rolePlayerSerializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}
		#endregion
		
		#region GetMonikerQualifier
		/// <summary>
		/// Returns a monikerization of the role player for the Platform of an HardwareDescriptionModel.PlatformHasOutputs serialization.
		/// </summary>
		/// <param name="element">Context model element instance.</param>
		/// <param name="directory">Serializer directory.</param>
		/// <returns>Moniker for the PlatformDomainRole role.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			PlatformHasOutputs relInstance = element as PlatformHasOutputs;
			Debug.Assert(relInstance != null, "Expecting an instance of PlatformHasOutputs!");
			// The qualifier comes from the Platform role player's serializer. An empty string is
			// returned when the Platform role is unset.
			ModelElement rolePlayer = relInstance.Platform;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer rolePlayerSerializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return rolePlayerSerializer.GetMonikerQualifier( directory, rolePlayer);
			}
			return string.Empty;
		}
		#endregion
		
		#endregion
	
		#region Public properties
		
		/// <summary>
		/// PlatformHasOutputs class do not serialize the id.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// No id attribute is written or expected, so references to this link cannot be
				// resolved by id.
				return false;
			}
		}
		
		/// <summary>
		/// Serialization is always partial form.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion
	}
}

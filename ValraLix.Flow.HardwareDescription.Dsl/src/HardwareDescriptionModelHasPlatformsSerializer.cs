using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Windows.Forms.Design;

namespace ValraLix.Flow.HardwareDescription
{
	// DomainRelationship HardwareDescriptionModelHasPlatforms
	/// <summary>
	/// Serializer HardwareDescriptionModelHasPlatformsSerializer for DomainRelationship HardwareDescriptionModelHasPlatforms.
	/// </summary>
	public class HardwareDescriptionModelHasPlatformsSerializer :
		DomainRelationshipXmlSerializer
	{
		#region Constructor, ResetTransients
		/// <summary>
		/// HardwareDescriptionModelHasPlatformsSerializer Constructor
		/// </summary>
		public HardwareDescriptionModelHasPlatformsSerializer()
		{
		}
		/// <summary>
		/// Clears transient field values
		/// </summary>
		public override void Reset()
		{
			// Clearing both lookup tables makes them rebuild from the directory on their next use.
			base.Reset();
			
			// Reset member variables.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Constructor, ResetTransients

		#region XmlTag, MonikerTag, MonikerAttribute
		/// <summary>
		/// Xml start tag for the HardwareDescriptionModelHasPlatforms tag.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "hardwareDescriptionModelHasPlatforms"; } // DomainRelationshipInfo.Name
		}
		
		/// <summary>
		/// Moniker Xml start tag for the HardwareDescriptionModelHasPlatforms tag.
		/// Relationships do not have monikers.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}
		
		/// <summary>
		/// Moniker Xml attribute for the HardwareDescriptionModelHasPlatforms tag.
		/// Relationships do not have monikers.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return String.Empty; }
		}
		#endregion // XmlTag, MonikerTag, MonikerAttribute

		#region Serialization
									#region Read
		/// <summary>
		/// Reads the next XmlElement as a HardwareDescriptionModelHasPlatforms.
		/// </summary>
		/// <remarks>
		///  Current reader position is on the next XmlElement. (reader.NodeType == XmlNodeType.Element == true).
		/// </remarks>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The optional model element (relationship) instance. Can be null.</param>
		/// <param name="reader">An XmlReader to read from.</param>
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
		
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
		
			// Once the context has failed, nothing more is read, but the element is still skipped
			// at the end.
			if (serializationContext.Result.Failed == false)
			{
				if (reader.IsEmptyElement == false)
				{
					SerializationUtilities.SkipToFirstChild(reader);
		
									    HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
				    // The target role player must be read first, right after any extensions: it
				    // consumes the first child element it can create a Platform from, and only the
				    // elements after it go to ReadElements.
				    this.ReadTargetRolePlayer(serializationContext, element, reader);
					
		
					// ReadElements has no elements of its own to read, so any element still here
					// is reported as unexpected and skipped, one per pass, until a non-element
					// node, the end of input or a failure.
					while (
						serializationContext.Result.Failed == false && 
						reader.EOF == false && 
						reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if(
							serializationContext.Result.Failed == false && 
							reader.EOF == false && 
							reader.NodeType == XmlNodeType.Element)
						{
						    HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						    SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "HardwareDescriptionModelHasPlatforms");
				}
			}
			SerializationUtilities.Skip(reader);
		}
						
												/// <summary>
		/// Reads the next XmlElement as a Platform for TargetRolePlayer.
		/// </summary>
		/// <remarks>
		///  Current reader position is on the next XmlElement. (reader.NodeType == XmlNodeType.Element == true).
		/// </remarks>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">The optional relationship instance. Can be null.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		protected virtual void ReadTargetRolePlayer(
			SerializationContext serializationContext,
			ModelElement element, 
			XmlReader reader)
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
		
			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer platformSerializer = serializationContext.Directory.GetSerializer(Platform.DomainClassId);
			Debug.Assert(platformSerializer != null, "Cannot find serializer for Platform!");
		
			// Unknown elements before the platform are reported and skipped one at a time. The
			// loop ends on the first element the Platform serializer can create, or when reading
			// fails, or at the end of the children.
			while (
				serializationContext.Result.Failed == false && 
				reader.EOF == false && 
				reader.NodeType == XmlNodeType.Element)
			{
				targetRolePlayer = platformSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// The link was created with placeholder role assignments, so the Platform role
					// is filled in here, before the platform's own content is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, HardwareDescriptionModelHasPlatforms.PlatformDomainRoleId, targetRolePlayer);
					// The serializer is looked up from the created element's actual class, which
					// may be a class derived from Platform, so content specific to that class is
					// read by the matching serializer.
					DomainClassXmlSerializer targetRolePlayerSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(targetRolePlayerSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					targetRolePlayerSerializer.Read(serializationContext, targetRolePlayer, reader);
					// Only one target per link: after the first platform is read the loop stops,
					// and any further elements are left for the loop in Read to handle.
					break;
				}
				else
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// Null both when no child element could be created as a Platform and when reading
			// failed first; in either case the link is reported as dangling instead of throwing.
			if (targetRolePlayer == null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "HardwareDescriptionModelHasPlatforms");
			}
		}
				
						/// <summary>
		/// Reads the properties as XmlAttributes of the inputted reader.
		/// </summary>
		/// <remarks>
		///  Current reader position is on at an XmlElement with at least one XmlAttribute. (reader.HasAttributes == true).
		/// </remarks>		
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
		
						/// <summary>
		/// Reads DomainProperties and LinkedElements as sub-elements of the
		/// inputted reader (Current reader position is on the next XmlElement).
		/// HardwareDescriptionModelHasPlatforms has no elements.
		/// </summary>
		/// <remarks>
		///  Current reader position is on the next XmlElement. (reader.NodeType == XmlNodeType.Element == true).
		/// </remarks>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion // Read
		#region TryCreate, TryCreateDerived
								/// <summary>
		/// Tries to create a relationship or derived relationship instance based on the current XmlElement of the inputted reader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		/// <param name="partition">
		/// The Partition in which the created (deserialized) Domain Model Element should be placed.
		/// Also used to extract the appropriate DomainDataDirectory and PropertyValues.
		/// </param>
		/// <returns>The created relationship instance, else null.</returns>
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
			
			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
		}
		/// <summary>
		/// Tries to create an element instance for a derived type based on the current
		/// XmlElement of the inputted reader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		/// <param name="partition">
		/// The Partition in which the created (deserialized) Domain Model Element should be placed.
		/// Also used to extract the appropriate DomainDataDirectory and PropertyValues.
		/// </param>
		/// <returns>The created derived relationship instance, else null.</returns>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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
			
			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		/// <summary>
		/// Tries to create a HardwareDescriptionModelHasPlatforms or
		/// an instance for a derived type based on the current
		/// XmlElement of the inputted reader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		/// <param name="partition">
		/// The Partition in which the created (deserialized) Domain Model Element should be placed.
		/// Also used to extract the appropriate DomainDataDirectory and PropertyValues.
		/// </param>
		/// <param name="derivedTypesOnly">If true, skip the current derived type compare; else compare.</param>
		/// <returns>The created relationship instance, else null.</returns>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement instance = null;
			if (serializationContext.Result.Failed == false && 
				reader.EOF == false && 
				reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// Tag names are compared in the current culture and are case-sensitive. When
				// derivedTypesOnly is true, the relationship's own tag is never matched here, so
				// only derived types can be created.
				if (derivedTypesOnly == false &&
					string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built on first use and kept until Reset clears it, so a
					// later change to the domain directory is only seen after Reset.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo foundDerivedRelDomainClass = null;
					// A tag not found in the table, including this class's own tag when it is
					// skipped, gives null, and the caller decides what to report.
					if (this.derivedClasses.TryGetValue(localName, out foundDerivedRelDomainClass) &&
						 foundDerivedRelDomainClass != null)
					{
						// The derived serializer is expected to inherit from this one so that its
						// CreateInstance can be called directly. If it does not, the cast gives
						// null and only the debug assert flags it.
						HardwareDescriptionModelHasPlatformsSerializer serializer = 
							serializationContext.Directory.GetSerializer(foundDerivedRelDomainClass.Id) 
							as HardwareDescriptionModelHasPlatformsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + foundDerivedRelDomainClass.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}
							
						/// <summary>
		/// Creates a new instance of HardwareDescriptionModelHasPlatforms.
		/// </summary>
		// We do not construct Monikers here because Monikers are not created via RelationShips.
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		/// <param name="partition">
		/// The Partition in which the created (deserialized) Domain Model Element should be placed.
		/// Also used to extract the appropriate DomainDataDirectory and PropertyValues.
		/// </param>
		/// <returns>New instance of HardwareDescriptionModelHasPlatforms.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders because the role players are not known yet: the
			// Platform role is set by ReadTargetRolePlayer, and the other role is left for the
			// caller reading the parent model.
			return new HardwareDescriptionModelHasPlatforms(partition, 
				new RoleAssignment[]{RoleAssignment.CreatePlaceholderRoleAssignment(HardwareDescriptionModelHasPlatforms.HardwareDescriptionModelDomainRoleId)
, 
					RoleAssignment.CreatePlaceholderRoleAssignment(HardwareDescriptionModelHasPlatforms.PlatformDomainRoleId)
}
				); // DomainRelationshipInfo.CreateInstance
		}
		
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Keys are compared in the current culture, the same rule InternalTryCreateInstance
			// uses on the tag name.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwareDescriptionModelHasPlatforms.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					Type classType = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if (classType.IsAbstract == false)
					{
						DomainClassXmlSerializer serializerForDescendant = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializerForDescendant != null)
						{
							string serializerXmlName = serializerForDescendant.XmlTagName;
							// Descendants whose serializer has no XML tag name cannot be matched
							// by a tag, so they are not added.
							if (!String.IsNullOrEmpty(serializerXmlName))
							{
								// Two descendants with the same tag name would make Add throw. The
								// assert only reports this in debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(serializerXmlName));
								this.derivedClasses.Add(serializerXmlName, descendant);
							}
						}
					}
					else
					{
						// Derived DomainClass is Abstract, do nothing.
					}
				}
			}
		}
		#endregion // TryCreate, TryCreateDerived
		
									#region TryCreateMoniker
		/// <summary>
		/// Tries to create a moniker based on the current XmlElement of the inputted reader.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Required for a relationship.
		/// Specifies the role played by the model element that starts the LinkConnection represented by this relationship.</param>
		/// <param name="relDomainClassId">Required for a Domain Relationship Moniker.
		/// The relationship of this relationship.</param>
		/// <param name="partition">
		/// The Partition in which the created (deserialized) Domain Model Element should be placed.
		/// Also used to extract the appropriate DomainDataDirectory and PropertyValues.
		/// </param>
		/// <returns>The created moniker, else null.</returns>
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
				throw new ArgumentNullException("sourceRolePlayer"); // relationship
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			Moniker instance = null;
			if (serializationContext.Result.Failed == false && 
				reader.EOF == false && 
				reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty for this relationship, and an element's local name is
				// never empty, so this branch is never taken. Only descendants that declare a
				// moniker tag can produce a moniker.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo foundDerivedRelDomainClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out foundDerivedRelDomainClass) &&
						 foundDerivedRelDomainClass != null)
					{
						HardwareDescriptionModelHasPlatformsSerializer serializer = 
							serializationContext.Directory.GetSerializer(foundDerivedRelDomainClass.Id) 
							as HardwareDescriptionModelHasPlatformsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + foundDerivedRelDomainClass.Name + "!");
						instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return instance;
		}
		/// <summary>
		/// Creates a new instance of HardwareDescriptionModelHasPlatforms.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">An XmlReader to read from.</param>
		/// <param name="sourceRolePlayer">Required for a relationship.
		/// Specifies the role played by the model element that starts the LinkConnection represented by this relationship.</param>
		/// <param name="relDomainClassId">Required for a Domain Relationship Moniker.
		/// The relationship of this relationship.</param>
		/// <param name="partition">
		/// The Partition in which the created (deserialized) Domain Model Element should be placed.
		/// Also used to extract the appropriate DomainDataDirectory and PropertyValues.
		/// </param>
		/// <returns>New moniker instance of HardwareDescriptionModelHasPlatforms.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Cannot Moniker serialize relationship directly.
			throw new NotSupportedException();
		}
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwareDescriptionModelHasPlatforms.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo descendant in allDescendants)
				{
					DomainClassXmlSerializer serializerForDescendant = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializerForDescendant != null)
					{
						string serializerXmlName = serializerForDescendant.MonikerTagName;
						// Entries with empty moniker tags, such as this class's own, are skipped.
						// Unlike the lookup table for instances, abstract descendants are not
						// filtered out here.
						if (!String.IsNullOrEmpty(serializerXmlName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(serializerXmlName));
							this.derivedClassMonikers.Add(serializerXmlName, descendant);
						}
					}
				}
			}
		}
		#endregion // TryCreateMoniker
		#region Write
								/// <summary>
		/// Writes a Moniker for the relationship to the inputted writer if possible.
		/// </summary>
		// We do not moniker serialize relationships as described in the spec (Domain model).
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms.</param>
		/// <param name="writer">An XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">The model element that starts the LinkConnection represented by this relationship.</param>
		/// <param name="relSerializer">The DomainClassXmlSerializer for the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// We can't monikerize a relationship (at least not via Write).
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "HardwareDescriptionModelHasPlatforms");
		}
		/// <summary>
		/// Writes a fully-qualified HardwareDescriptionModelHasPlatforms and child elements to the inputted XmlWriter.
		/// HardwareDescriptionModelHasPlatforms cannot be a root element in an XML document.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms to write to writer.</param>
		/// <param name="writer">An XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Optional RootElementSettings, only used for the root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// We'll never get here because there cannot be a root element of this type.
			throw new NotSupportedException();
		}
		/// <summary>
		/// Writes properties as Xml attributes of the inputted writer.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms.</param>
		/// <param name="writer">An XmlWriter to write to.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		/// <summary>
		/// Writes model element properties and child linked elements as child Xml elements of the inputted writer.
		/// HardwareDescriptionModelHasPlatforms has no elements.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms.</param>
		/// <param name="writer">An XmlWriter to write to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion // Write
		#region GetMonikerQualifier, CalculateQualifiedName
		/// <summary>
		/// Provides the Qualified Name for the HardwareDescriptionModelHasPlatforms.
		/// </summary>
		/// <param name="directory">An DomainXmlSerializerDirectory to query for DomainXmlSerializers.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms.</param>
		/// <returns>String Qualified Name.</returns>
		public override string CalculateQualifiedName(
			DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			HardwareDescriptionModelHasPlatforms instance = element as HardwareDescriptionModelHasPlatforms;
			Debug.Assert(instance != null, "Expecting an instance of HardwareDescriptionModelHasPlatforms!");
			// The qualified name is taken from the source model. A link with no source model gets
			// an empty name.
			ModelElement sourceRolePlayer = instance.HardwareDescriptionModel;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer sourceRolePlayerSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(sourceRolePlayerSerializer != null, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");
				return sourceRolePlayerSerializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			return String.Empty;
		}
		/// <summary>
		/// Provides the Qualifier for the HardwareDescriptionModelHasPlatforms Moniker.
		/// </summary>
		/// <param name="directory">An DomainXmlSerializerDirectory to query for DomainXmlSerializers.</param>
		/// <param name="element">An instance of HardwareDescriptionModelHasPlatforms.</param>
		/// <returns>String Moniker Qualifier.</returns>
		public override string GetMonikerQualifier(
			DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			HardwareDescriptionModelHasPlatforms instance = element as HardwareDescriptionModelHasPlatforms;
			Debug.Assert(instance != null, "Expecting an instance of HardwareDescriptionModelHasPlatforms!");
			// The moniker qualifier is taken from the source model in the same way, and is empty
			// when the source is missing.
			ModelElement sourceRolePlayer = instance.HardwareDescriptionModel;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer sourceRolePlayerSerializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(sourceRolePlayerSerializer != null, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");
				return sourceRolePlayerSerializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return String.Empty;
		}
		#endregion // GetMonikerQualifier, CalculateQualifiedName
		#region SerializesId, UsesFullForm
		/// <summary>
		/// Returns false since we don't store any Ids in the Model file.
		/// using the Xml serialization.
		/// </summary>
		public override bool SerializesId
		{
			// No element Id is written, so on reading, links are matched by nesting and not by Id.
			get { return false; }
		}
		/// <summary>
		/// Returns false since we don't store relType and rolePlayerType attributes.
		/// </summary>
		public override bool UsesFullForm
		{
			// Without the full form, the type of the link and of its role player is known only
			// from the tag names, which is why the lookup tables map tag names to classes.
			get { return false; }
		}
		#endregion // SerializesId, UsesFullForm
		#endregion // Serialization
	} // End HardwareDescriptionModelHasPlatformsSerializer
}

using System;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Collections.Generic;
using System.Collections.ObjectModel;

// disable warnings: CS0618 - type or member is obsolete, CS0250 - unverifiable code
#pragma warning disable 0618, 0250

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Serializer for PlatformHasInputs.
	/// </summary>
	public class PlatformHasInputsSerializer : DomainRelationshipXmlSerializer
	{
		/// <summary>
		/// These are lookup tables from XML tag name to derived domain class. Each is built on
		/// first use and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor, Destructor
		
		/// <summary>
		/// PlatformHasInputsSerializer Constructor
		/// </summary>
		public PlatformHasInputsSerializer() : base()
		{	
		}

		#endregion

		#region Reset
		/// <summary>
		/// Called by serialization helper when the directory is reset.
		/// </summary>
		public override void Reset()
		{
			// Clearing the tables makes the next lookup rebuild them against the current
			// directory.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Properties
		/// <summary>
		/// serialization for PlatformHasInputs. 
		/// XmlTagName property: gets the TagName for the Serializer
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is matched exactly by InternalTryCreateInstance to create an instance
				// of this class.
				return "platformHasInputs";
			}
		}
		

		/// <summary>
		/// 
		/// MonikerTagName property: gets the TagName for the Moniker.
		/// If this is not supported, return an empty string.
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
		/// MonikerAttributeName property: gets the TagName for the Moniker attribute or string.Empty.
		/// If this is not supported return an empty string.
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

		#region Methods

		#region ReadRelationships
		/// <summary>
		/// Read this DomainClassXmlSerializer
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);if (serializationContext == null) throw new ArgumentNullException("serializationContext");Debug.Assert(element != null);if (element == null) throw new ArgumentNullException("element");Debug.Assert(reader != null);if (reader == null) throw new ArgumentNullException("reader");

			// Read Properties
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading attributes failed, no children are read, but the element is still skipped
			// below.
			if (!serializationContext.Result.Failed) 
			{
				// Elements
				//"The base class implementation has already advanced to the first child element if this is not an empty element
				//The derived class implementations need to check for EOF and empty element to insure they don't advance beyond the end of this element."
				if (!reader.IsEmptyElement)
				{
					// The reader must be on the first child before extensions and the target are
					// read. An empty element has no children and is reported as dangling instead.
					SerializationUtilities.SkipToFirstChild(reader);
		
					// Read extension properties and elements
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
		
					// Read TargetRolePlayer Element
					this.ReadTargetRolePlayer(serializationContext, element, reader);
		
					// read any additional elements in the file that we don't understand, we just ignore those
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						// try to read other elements that were read if this were a DomainClass
						this.ReadElements(serializationContext, element, reader);
		
						// if we are still on an element, we didn't recognize it, we have to just skip here
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// ReadElements left the reader on an element it did not recognize.
							// Skipping it is needed, or the loop would stop on the same element
							// forever.
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// dangling relationship probably not even possible to fail at this point since we are reading within a loop to catch each one
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasInputs");
				}
			}

			// This runs on every path, including after a failure, so the reader ends up past this
			// relationship's element and the caller's loop sees the next sibling.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Read the target rolePlayer from by reading the element in the file
		/// then getting the serializer based on the type of the second child element.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);if (serializationContext == null) throw new ArgumentNullException("serializationContext");Debug.Assert(element != null);if (element == null) throw new ArgumentNullException("element");Debug.Assert(reader != null);if (reader == null) throw new ArgumentNullException("reader");

			ModelElement target = null;

			DomainClassXmlSerializer globalTargetSerializer = serializationContext.Directory.GetSerializer(ValraLix.Flow.HardwareDescription.Input.DomainClassId);
			Debug.Assert(globalTargetSerializer != null, "Cannot find serializer for Input!");
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// check for a derived type
				target = globalTargetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (target != null)
				{
					// The link was created with placeholder role assignments, so the Input role is
					// set to the real element here, before that element's own content is read.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, PlatformHasInputs.InputDomainRoleId, target);
					DomainClassXmlSerializer specificTargetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
					Debug.Assert(specificTargetSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
					// The target's serializer consumes the whole child element. The break means
					// only the first recognized child becomes the Input; any later elements are
					// left for the loop in Read.
					specificTargetSerializer.Read(serializationContext, target, reader);
					break;
				}

				// If reached here, this element wasn't read. Just skip it
				HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
				SerializationUtilities.Skip(reader);
			}

			// Target stays null if no child matched, or if the loop stopped on a failed result,
			// end of file, or a non-element node such as the end tag.
			if (target == null)
			{
				// dangling relationship
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasInputs");
			}
		}
		#endregion

		#region ReadProperties and Elements
		/// <summary>
		/// Serialize the properties for this DomainRelationshipXmlSerializer
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// start with the base
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Serialize the elements for this DomainRelationshipXmlSerializer
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// start with the base
			base.ReadElements(serializationContext, element, reader);
		}

		#endregion

		#region ReadInstances (TryCreateInstance, TryCreateDerivedInstance, InternalTryCreateInstance, CreateInstance)
		/// <summary>
		/// Returns null if the passed in element object does not
		/// correspond to this serializer.
		/// 
		/// Otherwise, a context-specific element instance is created.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);if (serializationContext == null) throw new ArgumentNullException("serializationContext");Debug.Assert(reader != null);if (reader == null) throw new ArgumentNullException("reader");Debug.Assert(partition != null);if (partition == null) throw new ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Attempt to create a derived instance. 
		/// Derived instances will work, even if passed a base instance
		/// </summary>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);if (serializationContext == null) throw new ArgumentNullException("serializationContext");Debug.Assert(reader != null);if (reader == null) throw new ArgumentNullException("reader");Debug.Assert(partition != null);if (partition == null) throw new ArgumentNullException("partition");
			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		
		/// <summary>
		/// Helper function to create an element based on the element in the reader
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement retVal = null;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// Tag names are matched exactly under the current culture. With derivedTypesOnly
				// set, this class's own tag is never matched, so TryCreateDerivedInstance yields
				// only subclasses.
				if (!derivedTypesOnly && String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create instance of this specific class
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// try to find a derived element using the local name in the format "End", which is the default for most DomainClasses that derive from this one
					// We don't check the targetNS, it has to be the same as the parent element.  if we did have other namespaces for elements, we would want to check and
					// support that here.

					// Create the table if it is not created yet
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo concreteClass = null;
					// An unknown tag finds no entry and leaves retVal null, which callers treat as
					// "not mine".
					if (this.derivedClasses.TryGetValue(localName, out concreteClass) && concreteClass != null)
					{
						// The as cast gives null if the registered serializer for the derived
						// class is not a PlatformHasInputsSerializer.
						PlatformHasInputsSerializer concreteSerializer = serializationContext.Directory.GetSerializer(concreteClass.Id) as PlatformHasInputsSerializer;
						Debug.Assert(concreteSerializer != null, "Cannot find serializer for " + concreteClass.Name + "!");
						retVal = concreteSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return retVal;	//NOTE: To have this code compiled do not let this method fall through, good default is returning null
		}

		/// <summary>
		/// Simple private helper method to create a ModelElement with all properties in their default states
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders. ReadTargetRolePlayer fills the Input role. This
			// method leaves the Platform role as a placeholder.
			return new PlatformHasInputs(partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasInputs.PlatformDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasInputs.InputDomainRoleId));
		}

		/// <summary>
		/// Initialize the derivedClasses lookup table
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			
			// This uses the same current-culture comparison as the tag checks in
			// InternalTryCreateInstance, so lookups agree with direct matches.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			//store all derived classes in the lookup tables
			DomainClassInfo myDomainClass = domainDataDirectory.GetDomainClass(ValraLix.Flow.HardwareDescription.PlatformHasInputs.DomainClassId);
			Debug.Assert(myDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derived = myDomainClass.AllDescendants;
			if (derived != null)
			{
				foreach (DomainClassInfo derivedType in derived)
				{
					Type derivedImpl = derivedType.ImplementationClass;
					// Abstract classes cannot be instantiated, so they never get an entry. The
					// moniker table below does not apply this filter.
					if (!derivedImpl.IsAbstract)
					{
						// there is no simple way to get the Guid of a domain class, this is hardcoded in the Guid attribute so we need to get the serializer
						// and ask it to calculate a base tag name for us, derived classes all use the default base tag name based on their domain class name.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedType.Id);
						if (serializer != null)
						{
							string key = serializer.XmlTagName;
							// Classes whose serializer reports an empty tag are left out. Two
							// classes sharing a tag would make Add throw an ArgumentException.
							if (!string.IsNullOrEmpty(key))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(key));
								this.derivedClasses.Add(key, derivedType);
							}
						}
					}
				}
			}
		}	
		#endregion

		#region ReadMonikers (TryCreateMonikerInstance)
		/// <summary>
		/// Returns null if the passed in element object does not
		/// correspond to this serializer.
		/// 
		/// Otherwise, a context-specific moniker instance is created.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);if (serializationContext == null) throw new ArgumentNullException("serializationContext");Debug.Assert(reader != null);if (reader == null) throw new ArgumentNullException("reader");Debug.Assert(sourceRolePlayer != null);if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");Debug.Assert(partition != null);if (partition == null) throw new ArgumentNullException("partition");
			Moniker retVal = null;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string localName = reader.LocalName;
				// MonikerTagName is empty here, so an element's local name never matches it, and
				// lookup always falls through to the derived-moniker table.
				if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create instance of this specific class
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// try to find a derived element using the local name in the format "End", which is the default for most DomainClasses that derive from this one
					// We don't check the targetNS, it has to be the same as the parent element.  if we did have other namespaces for elements, we would want to check and
					// support that here.

					// Create the table if it is not created yet
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo concreteClass = null;
					// With no derived class reporting a moniker tag, the table is empty and this
					// returns null.
					if (this.derivedClassMonikers.TryGetValue(localName, out concreteClass) && concreteClass != null)
					{
						PlatformHasInputsSerializer concreteSerializer = serializationContext.Directory.GetSerializer(concreteClass.Id) as PlatformHasInputsSerializer;
						Debug.Assert(concreteSerializer != null, "Cannot find serializer for " + concreteClass.Name + "!");
						retVal = concreteSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return retVal;	//NOTE: To have this code compiled do not let this method fall through, good default is returning null
		}

		/// <summary>
		/// Helper to create an instance of the indicated type
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Monikers for this link cannot be created. Any path that reaches here throws.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Initialize the derivedClassMonikers lookup table
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			//store all derived classes in the lookup tables
			DomainClassInfo myDomainClass = domainDataDirectory.GetDomainClass(ValraLix.Flow.HardwareDescription.PlatformHasInputs.DomainClassId);
			Debug.Assert(myDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derived = myDomainClass.AllDescendants;
			if (derived != null)
			{
				foreach (DomainClassInfo derivedType in derived)
				{
					// there is no simple way to get the Guid of a domain class, this is hardcoded in the Guid attribute so we need to get the serializer
					// and ask it to calculate a base tag name for us, derived classes all use the default base tag name based on their domain class name.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedType.Id);
					if (serializer != null)
					{
						string key = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(key))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(key));
							this.derivedClassMonikers.Add(key, derivedType);
						}
					}
				}
			}
		}
		#endregion

		#region WriteMonikers (CalculateQualifiedName, GetMonikerQualifier, WriteMoniker)
		/// <summary>
		/// We don't support element monikers
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="writer"></param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// This only records a serialization message; nothing is written for the element.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PlatformHasInputs");
		}
		#endregion

		#region WriteInstances (Write, WriteDifferences, WriteProperties, WriteElements, WriteInnards)
		/// <summary>
		/// Write this relationship instance
		/// By default, we use long form, unless the derived DomainClassXmlSerializer
		/// generator template overrides this behavior when the generator first runs.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing this relationship always throws, so it can only be read.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Serialize the properties for this DomainRelationshipXmlSerializer
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// start with the base
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Serialize the elements for this DomainRelationshipXmlSerializer
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// start with the base
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion
		
		#region Qualified Name and Qualifiers
		/// <summary>
		///  Return the qualified name that should be used to identify the instance
		///  of this ModelElement when writing the document.
		/// 
		///  This means adding a qualifier to ferret out the correct instance of
		///  the ModelElement. If this ModelElement has a name, then that's used.
		///  Otherwise, move back through the chain until a ModelElement with a
		///  name is found, and use that to qualify the name of this ModelElement.
		/// 
		///  If no ModelElement with a name is found, then append a counter to
		///  the name to make it unique in the XML file.
		/// </summary>
		/// <param name="directory"></param>
		/// <param name="element"></param>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);if (directory == null) throw new ArgumentNullException("directory");Debug.Assert(element != null);if (element == null) throw new ArgumentNullException("element");
			PlatformHasInputs link = element as PlatformHasInputs;
			Debug.Assert(link != null, "Expecting an instance of PlatformHasInputs!");
			// The qualified name is taken from the Platform end. With no platform, it falls back
			// to an empty string.
			ModelElement target = link.Platform as ModelElement;
			if (target != null)
			{
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(target.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
				return targetSerializer.CalculateQualifiedName(directory, target);
			}
			else
			{
				// by default return an empty string, but this may not be right in some cases,
				// a DomainRelationshipSerializerWriteExplicitRolePlayer serializer will provide an
				// explicit qualifier for the role player to remove the ambiguity
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Qualifier property: gets the relative path to the element being referenced, not including the element
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);if (directory == null) throw new ArgumentNullException("directory");Debug.Assert(element != null);if (element == null) throw new ArgumentNullException("element");
			PlatformHasInputs link = element as PlatformHasInputs;
			Debug.Assert(link != null, "Expecting an instance of PlatformHasInputs!");
			// The qualifier comes from the Platform end too, with the same empty-string fallback.
			ModelElement target = link.Platform;
			if (target != null)
			{
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(target.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
				return targetSerializer.GetMonikerQualifier(directory, target);
			}
			else
			{
				// by default return an empty string, but this may not be right in some cases,
				// a DomainRelationshipSerializerWriteExplicitRolePlayer serializer will provide an
				// explicit qualifier for the role player to remove the ambiguity
				return string.Empty;
			}
		}
		#endregion

		#region Common Read/Write Infrastructure

		/// <summary>
		/// Qualified Names replace ID references in the long form. This property
		/// is used to determine whether an ID needs to be persisted.
		/// </summary>
		public override bool SerializesId
		{
			// No ID is persisted for this link.
			get 
			{
				// if qualified names are not used, then return true
				return false;
			}
		}
		
		/// <summary>
		/// If this serializer supports both long and short forms, return false from this property.
		/// If this serializer only supports the long form, or relies on the long form for arbitrary
		/// reasons (such as the construction of protocols), return true from this property.
		/// </summary>
		public override bool UsesFullForm
		{
			// Returning false means the short form is also accepted.
			get 
			{
				// if we only support long form we return true, we return false if we support short form
				return false;
			}
		}
		#endregion

		#endregion
	}
}

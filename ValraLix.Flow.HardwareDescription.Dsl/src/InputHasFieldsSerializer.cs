using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Serializer for the InputHasFields relationship.
	/// </summary>
	public class InputHasFieldsSerializer : DomainRelationshipXmlSerializer
	{
		// Dictionary for fast lookup of element serializers that derived from the domain class of
		// this serializer. The key is the XmlTagName of a serializer, the value is the corresponding
		// domain class info.
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same shape as derivedClasses, but keyed by each serializer's MonikerTagName instead of
		/// its XmlTagName.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Constructor.
		/// </summary>
		public InputHasFieldsSerializer()
		{
		}

		/// <summary>
		/// Restores the Serializer back to its original state.
		/// </summary>
		public override void Reset()
		{
			// Clears both cached lookup tables so they are rebuilt on next use against whatever
			// directory is current then.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region XML Names

		/// <summary>
		/// Get the tag name used to serialize this relationship. This is a read-only property.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "inputHasFields"; }
		}

		#endregion
		
		#region Moniker Functions

		/// <summary>
		/// Get the tag name for a Moniker (if one is used)
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Get the attribute name that holds the moniker.
		/// </summary>
        public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		#endregion

		#region Read functions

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
			
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Child elements are read only when the attributes parsed without failing the context;
			// on failure the element is skipped whole.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Extensions must be read before the target role player, because both consume
					// child elements in document order.
					SerializationUtilities.SkipToFirstChild(reader);
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Only the first child element that InputField's serializer can instantiate
					// becomes the target; any unmatched elements before it are reported and
					// skipped inside ReadTargetRolePlayer.
					ReadTargetRolePlayer(serializationContext, element, reader);

					// Deserialize the remaining child elements.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing element carries no target role player, so the link is
					// reported as dangling instead of being built with its placeholder target.
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InputHasFields");
				}
			}
			// Always runs, whether or not the read failed, so the reader leaves this
			// relationship's element and the caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Deserialize the InputHasFields Target role
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">InputHasFields element</param>
		/// <param name="reader">Xml reader</param>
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
			
			ModelElement targetRolePlayer = null;
			DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(InputField.DomainClassId);
			Debug.Assert(targetSerializer != null, "Cannot find serializer for InputField!");

			// Stops at the first element that yields an instance (break below), when the context
			// fails, at end of file, or at a non-element node such as the closing tag.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				targetRolePlayer = targetSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (targetRolePlayer != null)
				{
					// Set target role player, if found.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, InputHasFields.InputFieldDomainRoleId, targetRolePlayer);

					// Let the target serializer read into it.
					DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
					elementSerializer.Read(serializationContext, targetRolePlayer, reader);
					break;
				}
				else
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}

			}
			// Report an error if we could not resolve a target role player.
			if (targetRolePlayer == null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "InputHasFields");
			}
		}

		/// <summary>
		/// Deserialize the element properties from the attributes.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="element">InputHasFields element</param>
		/// <param name="reader">Xml reader</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Deserialize the child elements.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="element">InputHasFields element</param>
		/// <param name="reader">Xml reader</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Try to instantiate an element.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Partition</param>
		/// <returns>Instance of ModelElement</returns>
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
		/// Called from DomainRelationshipSerializer to read from reader.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Partition</param>
		/// <returns>Instance of ElementLink</returns>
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

		/// <summary>
		/// Try to create an instance of the element given the serializer.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// With derivedTypesOnly false, an exact match on this class's tag name creates
				// InputHasFields itself; otherwise only tag names of non-abstract descendants are
				// considered.
				if (!derivedTypesOnly && string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else 
				{
					// Check derived types.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);

					DomainClassInfo domainClass = null;
					// An unknown tag name leaves element null, which callers treat as "not this
					// relationship" rather than as an error.
					if (this.derivedClasses.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						// Found a derived element. Let the serializer create it.
						InputHasFieldsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as InputHasFieldsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
					
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Instantiates the relationship with placeholder role players.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="partition">Partition</param>
		/// <returns>Instance of ElementLink</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Index 0 is the Input (source) role and index 1 the InputField (target) role; both
			// start as placeholders and the target is filled in later by ReadTargetRolePlayer.
			RoleAssignment[] roleAssignments = new RoleAssignment[2];

			// Build the source and target information
			roleAssignments[0] = RoleAssignment.CreatePlaceholderRoleAssignment(InputHasFields.InputDomainRoleId);
			roleAssignments[1] = RoleAssignment.CreatePlaceholderRoleAssignment(InputHasFields.InputFieldDomainRoleId);

			return new InputHasFields(partition, roleAssignments);
		}

		/// <summary>
		/// Construct derived class lookup table.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);

			// Keys compare with the current culture, matching the StringComparison.CurrentCulture
			// tag comparison in InternalTryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(InputHasFields.DomainClassId);
			Debug.Assert(domainClass != (DomainClassInfo)null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> subClasses = domainClass.AllDescendants;
			if (subClasses != null)
			{
				string localName;

				foreach (DomainClassInfo subClass in subClasses)
				{
					System.Type implClass = subClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from XML.
					if (!implClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(subClass.Id);
						if (derivedSerializer != null)
						{
							// The class has a serializer.
							localName = derivedSerializer.XmlTagName;
							// Serializers with a null or empty tag name cannot be matched against
							// an element name, so they are not added.
							if (!String.IsNullOrEmpty(localName))
							{
								// Let's not restrict ourselves. If a LocalName colision happen we will simply end up with an
								// incomplete tool-box and will have to fix this problem when it happens by
								// constructing a better table - e.g. DomainXmlNameAttribute.
								// In fact, we absolutely can not restrict ourselves as it is too late.
								Debug.Assert(!this.derivedClasses.ContainsKey(localName));
								// Dictionary.Add throws on a duplicate tag name, so two concrete
								// descendants that share a tag name fail here at run time, not
								// only through the assert above.
								this.derivedClasses.Add(localName, subClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Instantiate a Moniker element.
		/// </summary>
		/// <param name="serializationContext">reserved</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="sourceRolePlayer">reserved</param>
		/// <param name="relDomainClassId">reserved</param>
		/// <param name="partition">partition</param>
		/// <returns>Instance of Moniker</returns>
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

			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// MonikerTagName is empty for this class, and XmlReader.LocalName of an element is
				// never empty, so this branch does not match an element here and lookup falls
				// through to derived classes.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else 
				{
					// Check derived classes. If the XML element is derived from the current moniker class
					// then have it appropriately handled.
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					
					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out domainClass) && domainClass != null)
					{
						InputHasFieldsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as InputHasFieldsSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");

						// Only a derived serializer's CreateMonikerInstance is reached this way;
						// this class's own override throws NotSupportedException.
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Instantiate a Moniker element. This method is called onnly if the Moniker element to
		/// be created is not derived from the current class.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="reader">Xml reader</param>
		/// <param name="sourceRolePlayer">reserved</param>
		/// <param name="partition">Partition</param>
		/// <param name="relDomainClassId">reserved</param>
		/// <returns>Instance of Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This relationship has no moniker form (MonikerTagName and MonikerAttributeName are
			// empty), so creating a moniker for it is refused.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct derived class monikers lookup table.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(InputHasFields.DomainClassId);
			Debug.Assert(domainClass != (DomainClassInfo)null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> subClasses = domainClass.AllDescendants;
			if (subClasses != null)
			{
				foreach (DomainClassInfo subClass in subClasses)
				{
					// Unlike the element table, abstract classes are not filtered out here, since
					// a moniker names an existing element instead of creating one.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(subClass.Id);
					if (derivedSerializer != null)
					{
						string localName = derivedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(localName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(localName));
							this.derivedClassMonikers.Add(localName, subClass);
						}
					}
				}
			}
		}

		#endregion
		
		#region Write functions

		/// <summary>
		/// Dangling elements have no moniker representation. Dump a warning to the SerializationResult
		/// and return.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="element">InputHasFields element</param>
		/// <param name="writer">Xml writer</param>
		/// <param name="sourceRolePlayer">Moniker attribute</param>
		/// <param name="relSerializer">reserved</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written to the writer; only a message is recorded in the serialization
			// result.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "InputHasFields");
		}

		/// <summary>
		/// Serialize the element and all its child elements.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="element">InputHasFields element</param>
		/// <param name="writer">Xml writer</param>
		/// <param name="rootElementSettings">reserved</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing this link directly is refused; callers must not route InputHasFields through
			// this serializer for output.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Serialize the element.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="element">InputHasFields element</param>
		/// <param name="writer">Xml writer</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// No attributes.
		}

		/// <summary>
		/// Serialize the child elements.
		/// </summary>
		/// <param name="serializationContext">Context</param>
		/// <param name="element">InputHasFields element</param>
		/// <param name="writer">Xml writer</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			// No elements.
		}

		/// <summary>
		/// Get a qualified element name. The relationship uses the qualified name
		/// of its source role player.
		/// Expando type serializers use the qualified name to find a Serializer to deserialize their element.
		/// </summary>
		/// <param name="directory">Xml Serializer Directory</param>
		/// <param name="element">InputHasFields element</param>
		/// <returns>Serializer qualified name</returns>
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

			// The qualified name is taken from the Input source role player, so a link shares its
			// input's qualified name; with no input the result is an empty string.
			InputHasFields instance = element as InputHasFields;
			Debug.Assert(instance != null, "Expecting an instance of InputHasFields!");
			ModelElement sourcer = instance.Input;
			if (sourcer != null)
			{
				DomainClassXmlSerializer sourcerSerializer = directory.GetSerializer(sourcer.GetDomainClass().Id);
				Debug.Assert(sourcerSerializer != null, "Cannot find serializer for " + sourcer.GetDomainClass().Name + "!");
				return sourcerSerializer.CalculateQualifiedName(directory, sourcer);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Get the qualifier for lateral references to elements created by this serializer.
		/// </summary>
		/// <param name="directory">Xml Serializer Directory</param>
		/// <param name="element">InputHasFields element</param>
		/// <returns>Moniker Qualifier</returns>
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

			// The moniker qualifier is taken from the Input source as well, and is empty when no
			// input is set.
			InputHasFields instance = element as InputHasFields;
			Debug.Assert(instance != null, "Expecting an instance of InputHasFields!");
			ModelElement source = instance.Input;
			if (source != null)
			{
				DomainClassXmlSerializer sourceSerializer = directory.GetSerializer(source.GetDomainClass().Id);
				Debug.Assert(sourceSerializer != null, "Cannot find serializer for " + source.GetDomainClass().Name + "!");
				return sourceSerializer.GetMonikerQualifier(directory, source);
			}
			else
			{
				return String.Empty;
			}
		}
		
		#endregion
		
		#region Properties
		/// <summary>
		/// Whether this moniker serializes an id
		/// </summary>
		public override bool SerializesId
		{
			get { return false; }
		}

		/// <summary>
		/// Whether this moniker serializes its relationship in long form
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}

		#endregion
	}
}

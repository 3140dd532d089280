namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Serializer InputSerializer for XmlSerializable DomainClass Input.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
	public class InputSerializer : global::ValraLix.Flow.HardwareDescription.PortSerializer
	{
		#region Constructor
		/// <summary>
		/// Constructor for an instance of InputSerializer.
		/// </summary>
		public InputSerializer()
		{
		}
		#endregion
		#region Fields
		/// <summary>
		/// Dictionary of derived DomainClasses, indexed by their tag name.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		/// Dictionary of derived DomainClasses that can be monikerized, indexed by moniker tag name.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		#endregion
		#region Methods
		/// <summary>
		/// This is called by Serializer XSD extension mechanism (Beginning of generated proxy methods).  This virtual
		/// function allows extended code to reset derived serializer state.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		public override void Reset()
		{
			base.Reset();
			// Both lookup tables are dropped so that they are rebuilt from the current directory
			// on next use.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>The tag name of the Xml element corresponding to this DomainClass.</summary>
		public override string XmlTagName { [global::System.Diagnostics.DebuggerStepThrough] get { return "input"; } }

		/// <summary>The tag name of the Xml element corresponding to this DomainClass used for monikers.</summary>
		public override string MonikerTagName { [global::System.Diagnostics.DebuggerStepThrough] get { return "inputMoniker"; } }

		/// <summary>The attribute name of the Xml attribute corresponding to the Moniker for this class.</summary>
		public override string MonikerAttributeName { [global::System.Diagnostics.DebuggerStepThrough] get { return "Guid"; } }
		/// <summary>
		/// This method is called by Serializer XSD extension mechanism (Beginning of generated proxy methods).  This function should exactly replicate the base
		/// implementation except for the code block indicated below.  If the base implementation changes then this version needs to change too.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Generated code.")]
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child elements are read only when attributes parsed without failing, so a broken
			// element does not get half-built children.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Must come before ReadExtensions and ReadElements. Both expect the reader to
					// be on the first child element, not on the "input" start tag.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					while (!serializationContext.Result.Failed &&
						!reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// If ReadElements left the reader on an element, nothing recognised it. It
						// is reported and skipped so that the loop always moves forward, instead
						// of rereading the same element forever.
						if (!serializationContext.Result.Failed &&
							!reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							// Unexpected element. Skip it.
							global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
							// Re-enters the loop so that the next sibling gets the same full
							// ReadElements pass.
							continue;
						}
					} // while reading inside element
				}
			}

			// Always runs, even after a failure or for an empty element, so the caller's reader
			// ends up past this element's end tag.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// This method is called by Serializer XSD extension mechanism (Beginning of generated proxy methods).  This function should exactly replicate the base
		/// implementation except for the code block indicated below.  If the base implementation changes then this version needs to change too.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			global::ValraLix.Flow.HardwareDescription.Input instance = element as global::ValraLix.Flow.HardwareDescription.Input;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Input");
			// Read all Xml attributes to initialize attributes on the instance.
			if (!serializationContext.Result.Failed)
			{
				#region Handle Call

				string xmlAttributeValue = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "call");
				if (xmlAttributeValue != null)
				{
					string tmpPropertyValue;
					// A value that cannot be converted is reported and ignored, so Call keeps its
					// current value rather than stopping the load. A missing attribute (null)
					// leaves Call untouched with no message.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, xmlAttributeValue, out tmpPropertyValue))
					{
						instance.Call = tmpPropertyValue;
					}
					else
					{
						global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "call", typeof(string), xmlAttributeValue);
					}
				}
				#endregion

			} // if (!serializationContext.Result.Failed)

		}
		/// <summary>
		/// This method is called by Serializer XSD extension mechanism (Beginning of generated proxy methods).  This function should exactly replicate the base
		/// implementation except for the code block indicated below.  If the base implementation changes then this version needs to change too.
		/// </summary>
		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			global::ValraLix.Flow.HardwareDescription.Input instance = element as global::ValraLix.Flow.HardwareDescription.Input;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Input!");
			// The base may already have consumed every child or failed, so the reader is checked
			// again before looking for "fields".
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);
		}
		/// <summary>
		/// This method is called by ReadElements to parse any Xml elements as children of this element.
		/// </summary>
		private static void ReadChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ValraLix.Flow.HardwareDescription.Input element, global::System.Xml.XmlReader reader)
		{
			// These serializer methods should only be called when we're currently reading
			// some element type.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Only a "fields" child is handled here. Any other tag is left unread, so Read
				// reports it as unexpected and skips it.
				if (string.Compare(reader.LocalName, "fields", global::System.StringComparison.CurrentCulture) == 0)
				{
					// An empty "<fields/>" has no children and no end tag. SkipToFirstChild would
					// misplace the reader here, so it is skipped as a single node.
					if (reader.IsEmptyElement)
					{
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
					{
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadInputHasFieldsInstances(serializationContext, element, reader);
						// Consumes the closing "fields" tag so the caller's loop sees the next
						// sibling of "fields".
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// This method handles reading child elements from the the xml element 'fields' corresponding to role InputHasFields.InputField.
		/// </summary>
		private static void ReadInputHasFieldsInstances(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ValraLix.Flow.HardwareDescription.Input element, global::System.Xml.XmlReader reader)
		{
			// Each pass must leave the reader on the next sibling or past the list. Every branch
			// ends in a Read or a Skip that consumes the current element.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				// Lookup the serializer for InputField
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer =
					serializationContext.Directory.GetSerializer(global::ValraLix.Flow.HardwareDescription.InputField.DomainClassId);
				global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for InputField!");

				// Attempt to create a instance of InputField from the XML
				global::ValraLix.Flow.HardwareDescription.InputField childElement =
					serializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::ValraLix.Flow.HardwareDescription.InputField;

				// A null here is not an error. It only means the tag is not an InputField tag, so
				// the relationship form is tried next.
				if (childElement != null)
				{
					// Add properly constructed child element
					element.Fields.Add(childElement);

					// Lookup the serializer for this properly constructed child element.
					serializer = serializationContext.Directory.GetSerializer(childElement.GetDomainClass().Id);
					global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + childElement.GetDomainClass().Name + "!");

					// Read additional information from the subsequent XML
					serializer.Read(serializationContext, childElement, reader);
				}
				else if (childElement == null)
				{
					// Attempt to create a link subclass that is the short form for this role.
					global::System.Type linkImplClass = typeof(global::ValraLix.Flow.HardwareDescription.InputHasFields);
					global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(global::ValraLix.Flow.HardwareDescription.InputHasFields.DomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for InputHasFields!");
					global::ValraLix.Flow.HardwareDescription.InputHasFields rel = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as global::ValraLix.Flow.HardwareDescription.InputHasFields;
					if (rel != null)
					{
						// A relationship of exactly InputHasFields here means the link was written
						// in long form inside "fields", where only the short form (the bare child
						// element) is expected. It is still accepted, but a message is reported.
						// Derived link types pass silently.
						if (rel.GetType() == linkImplClass)
						{
							// Inform the user that the long form was found where the short form was expected.
							global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(global::ValraLix.Flow.HardwareDescription.InputHasFields));
						}

						// Hook the element up to the current model element
						global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(rel, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputDomainRoleId, element);

						// Hack alert: The serializer has code compiled into it that pattern matches the Xml
						//             to something like "<Rel>content<Element>...</Element></Rel>" and the
						//             root element of the relationship needs to be the child element.

						// Lookup the serializer for the relationship
						serializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");

						// Read additional xml data from the file
						serializer.Read(serializationContext, rel, reader);
					}
					else
					{
						// Neither an InputField nor an InputHasFields link could be created from
						// this element. Skipping it keeps the loop moving; without the skip the
						// reader would stay on the same element and the loop would never end.
						global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Deserialize a DomainClass instance from an Xml element, using the specified serializationContext and element factory.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use when deserializing this element's state.</param>
		/// <param name="reader">The XmlReader containing the Xml input to deserialize this element from.</param>
		/// <param name="partition">The partition in which this deserialized element will reside.</param>
		/// <returns>The deserialized element.</returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}


			global::Microsoft.VisualStudio.Modeling.ModelElement retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string elemName = reader.LocalName;
				// Tag names are compared with the current culture's ordinal-free comparison, the
				// same comparer the lookup tables use, so the direct match and the derived lookup
				// treat names alike.
				if (string.Compare(elemName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Check for derived classes
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					global::System.Diagnostics.Debug.Assert(derivedClasses != null);

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					if (derivedClasses.TryGetValue(elemName, out derivedClassInfo) && derivedClassInfo != null)
					{
						InputSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InputSerializer;
						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						// The derived serializer creates the instance, so the element gets the
						// derived class even though this is the base serializer.
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Creates an instance of the DomainClass handled by this serializer.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use when deserializing an instance of this DomainClass.</param>
		/// <param name="reader">The XmlReader containing the Xml input to deserialize this element from.</param>
		/// <param name="partition">The partition in which this deserialized element will reside.</param>
		/// <returns>The ModelElement instance.</returns>
		/// <remarks>This method no longer handles any of the work that may be required to create a derived class requested.
		/// That function is now handled by TryCreateInstance</remarks>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Always creates a plain Input. Derived classes are resolved in TryCreateInstance
			// before this point.
			return new global::ValraLix.Flow.HardwareDescription.Input(partition);
		}

		/// <summary>
		/// Constructs a lookup table that maps tag names to DomainClassInfo instances so that we don't need to search theheirarchy on
		/// every request for deserialization.
		/// </summary>
		/// <param name="serializationContext">The current SerializationContext.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory containing metadata for all DomainClasses and Domain relationship infos etc.</param>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(derivedClasses == null);
			derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass =
				domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.Input.DomainClassId);
			global::System.Diagnostics.Debug.Assert(rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = rootDomainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants)
				{
					global::System.Type implClass = descendant.ImplementationClass;
					// Abstract descendants cannot be instantiated from XML, so they get no tag
					// entry.
					if (!implClass.IsAbstract)
					{
						// Only lookup a serializer if the type is not abstract
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (serializer != null)
						{
							string xmlTag = serializer.XmlTagName;
							// Descendants without a tag name are left out, so they can never be
							// matched by an empty element name.
							if (!string.IsNullOrEmpty(xmlTag))
							{
								System.Diagnostics.Debug.Assert(!derivedClasses.ContainsKey(xmlTag));
								// Dictionary.Add throws on a repeated tag. Two descendants sharing
								// a tag name would therefore stop the table from being built in
								// release builds as well.
								derivedClasses.Add(xmlTag, descendant);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Deserializes a Moniker Xml element into an instance of Moniker containing an Id and Specifier.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use when deserializing this element's state.</param>
		/// <param name="reader">The XmlReader containing the Xml input to deserialize this element from.</param>
		/// <param name="sourceRolePlayer">The element that acts as the navigation source for the relationship corresponding to the provided moniker.</param>
		/// <param name="relDomainClassId">The Guid of the relationship that the persisted specifier will be resolved for.</param>
		/// <param name="partition">The partition in which this deserialized moniker will reside.</param>
		/// <returns>The deserialized Moniker instance.</returns>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new global::System.ArgumentNullException("reader");
			}

			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}

			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new global::System.ArgumentNullException("partition");
			}


			global::Microsoft.VisualStudio.Modeling.Moniker retVal = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				// The "inputMoniker" tag is handled directly. Other tags fall back to the moniker
				// tags of classes derived from Input. An unknown tag returns null rather than
				// failing.
				if (string.Compare(elementName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The table is built lazily on first use, and Reset clears it. A change in the
					// serializer directory therefore needs a Reset before the new tags are seen.
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClassInfo) && derivedClassInfo != null)
					{
						global::ValraLix.Flow.HardwareDescription.InputSerializer derivedSerializer =
							serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as global::ValraLix.Flow.HardwareDescription.InputSerializer;
						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// Creates an instance of a Moniker for the DomainClass handled by this serializer.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use when deserializing an instance of this Moniker.</param>
		/// <param name="reader">The XmlReader containing the Xml input to deserialize this moniker from.</param>
		/// <param name="sourceRolePlayer">The element that acts as the navigation source for the relationship corresponding to the provided moniker.</param>
		/// <param name="relDomainClassId">The Guid of the relationship that the persisted specifier will be resolved for.</param>
		/// <param name="partition">The partition in which this deserialized moniker will reside.</param>
		/// <returns>The Moniker instance.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string serializedMoniker =
				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty Guid attribute is reported and yields no moniker. Callers must
			// handle null.
			if (string.IsNullOrEmpty(serializedMoniker))
			{
				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer =
				serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
			global::System.Diagnostics.Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The 'referencingRolePlayer' is the element that acts as the navitation source, and this serializer corresponds
			// to this DomainClass. So providing these to the serializer for relationship will allow it to handle cross file
			// monikers correctly.
			global::Microsoft.VisualStudio.Modeling.Moniker newMoniker =
				relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, global::ValraLix.Flow.HardwareDescription.Input.DomainClassId, serializedMoniker, partition.Store);
			// Provide the location of this moniker to the moniker for error reporting purposes.
			newMoniker.Location = serializationContext.Location;

			// Provide the location of this moniker to the moniker for error reporting purposes.
			global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
			// Readers that do not implement IXmlLineInfo leave Line and Column unset. The moniker
			// then reports only the file location.
			if (lineInfo != null)
			{
				newMoniker.Line = lineInfo.LineNumber;
				newMoniker.Column = lineInfo.LinePosition;
			}

			return newMoniker;
		}
		/// <summary>
		/// Constructs a lookup table mapping tag names to DomainClassInfos.
		/// </summary>
		/// <param name="serializationContext">The current SerializationContext.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory containing metadata for all DomainClasses and Domain relationship infos etc.</param>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo rootDomainClass =
				domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.Input.DomainClassId);
			global::System.Diagnostics.Debug.Assert(
				rootDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = rootDomainClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in derivedClasses)
				{
					// Unlike the element table, abstract descendants are included here, since a
					// moniker only refers to an existing element and creates nothing.
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (serializer != null)
					{
						string resolverTag = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(resolverTag))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(resolverTag));
							// A repeated moniker tag throws from Add here too.
							this.derivedClassMonikers.Add(resolverTag, descendant);
						}
					}
				}
			}
		}
		/// <summary>
		/// Serialize a specifier of the reference to the element to the specified XmlWriter in implementation defined manner.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext to use when serializing this Moniker.</param>
		/// <param name="element">The ModelElement acting as the target of the relationship that the Moniker is being serialized for.</param>
		/// <param name="writer">The XmlWriter to write serialized data to.</param>
		/// <param name="sourceRolePlayer">The ModelElement acting as the source of the relationship that the Moniker is being serialized for.</param>
		/// <param name="relSerializer">The DomainRelationshipXmlSerializer associated with the relationship that the Moniker is being serialized for.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}

			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			}

			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
			{
				throw new global::System.ArgumentNullException("relSerializer");
			}


			// The relationship serializer decides the reference text. It is written into the
			// MonikerAttributeName attribute, "Guid", of an "inputMoniker" element, which is the
			// shape CreateMonikerInstance reads back.
			string serializedReference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(serializedReference));
			writer.WriteStartElement(this.MonikerTagName);
			global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, serializedReference);
			writer.WriteEndElement();
		}
		/// <summary>
		/// This method is called by Serializer XSD extension mechanism (Beginning of generated proxy methods).  This function should exactly replicate the base
		/// implementation except for the code block indicated below.  If the base implementation changes then this version needs to change too.
		/// </summary>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new global::System.ArgumentNullException("serializationContext");
			}

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
			{
				throw new global::System.ArgumentNullException("element");
			}

			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new global::System.ArgumentNullException("writer");
			}

			// A schema namespace is written only when this element is the document root and the
			// namespace is non-empty. Otherwise the element inherits whatever namespace is in
			// scope.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element. Non-root inputs pass null settings
			// and skip this step.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}

			// Runs even after a failure, so the start element written above is always closed.
			writer.WriteEndElement();

		}
		/// <summary>
		/// This method is called by Serializer XSD extension mechanism (Beginning of generated proxy methods).  This function should exactly replicate the base
		/// implementation except for the code block indicated below.  If the base implementation changes then this version needs to change too.
		/// </summary>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			global::ValraLix.Flow.HardwareDescription.Input instance = element as global::ValraLix.Flow.HardwareDescription.Input;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Input");
			// Write Xml attributes from instances attributes.
			if (!serializationContext.Result.Failed)
			{
				#region Handle Call

				{
					string tmpString = instance.Call;
					if (!serializationContext.Result.Failed)
					{
						// An empty or null Call writes no attribute. On reading, a missing "call"
						// leaves Call unset, so empty and null both come back as the default, not
						// as "".
						if (!string.IsNullOrEmpty(tmpString))
							global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(
									serializationContext,
									element,
									writer,
									"call",
									tmpString);
					}
				}
				#endregion

			} // if (!serializationContext.Result.Failed)
		}
		/// <summary>
		/// This method is called by Serializer XSD extension mechanism (Beginning of generated proxy methods).  This function should exactly replicate the base
		/// implementation except for the code block indicated below.  If the base implementation changes then this version needs to change too.
		/// </summary>
		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			global::ValraLix.Flow.HardwareDescription.Input instance = element as global::ValraLix.Flow.HardwareDescription.Input;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of Input!");
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);
		}
		/// <summary>
		/// This method is called by WriteElements to write any Xml elements corresponding to relationship roles that
		/// are serialized as child Xml elements.
		/// </summary>
		private static void WriteChildElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::ValraLix.Flow.HardwareDescription.Input element, global::System.Xml.XmlWriter writer)
		{
			#region Role InputHasFields.InputField
			// First write any InputHasFields relationships as an Xml element to group them.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.InputHasFields> links = global::ValraLix.Flow.HardwareDescription.InputHasFields.GetLinksToFields(element);
			// No "fields" wrapper is written when there are no links. The reader treats an absent
			// "fields" the same as an empty one.
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				// Write out the 'fields' element
				writer.WriteStartElement("fields");
				global::System.Type conflictImplClass = typeof(global::ValraLix.Flow.HardwareDescription.InputHasFields);															
				foreach (global::ValraLix.Flow.HardwareDescription.InputHasFields link in links)
				{
					// Stops writing further fields after the first failure, but still closes
					// "fields" below so the XML stays well formed.
					if (serializationContext.Result.Failed)
					{
						break;
					}
				
					// First handle the possibility that there is a derived that was not serialized because the target could not be resolved.
					if (link.GetType() != conflictImplClass)
					{
						// Only derived instances of InputHasFields that failed to resolve should flow into this code-path.
						// If all components of the serializer have been installed, then this isn't legal code.
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						// Now serialize the child element
						global::Microsoft.VisualStudio.Modeling.ModelElement childElement = link.InputField;
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childElement.GetDomainClass().Id);
						global::System.Diagnostics.Debug.Assert(childSerializer != null, "Cannot find serializer for " + childElement.GetDomainClass().Name + "!");
						childSerializer.Write(serializationContext, childElement, writer);
					}
				}
				// Close out the 'fields' element
				writer.WriteEndElement();
			}
			#endregion // role InputHasFields.InputField
		}
		/// <summary>
		/// Generate a QualifiedName for a specific element instance to be persisted for a version safe moniker
		/// </summary>
		/// <param name="directory">The XmlSerializerDirectory to use for generating qualified names.</param>
		/// <param name="element">The element instance whose QualifiedName is to be generated.</param>
		/// <returns>The QualifiedName for the provided element instance.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::ValraLix.Flow.HardwareDescription.Input domainElement = element as global::ValraLix.Flow.HardwareDescription.Input;
			global::System.Diagnostics.Debug.Assert(domainElement != null, "Expecting an instance of Input!");


			// The moniker is keyed on the element's Guid. This matches MonikerAttributeName
			// "Guid", so renaming elements does not break references written to a file.
			string id = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(domainElement.Guid);
			

			string qualifier = null;

			global::Microsoft.VisualStudio.Modeling.ModelElement parentPlayer = domainElement.Platform;
			if (parentPlayer != null)
			{
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentPlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parentPlayer.GetDomainClass().Name + "!");

				// The parent's own qualified name is computed recursively, so the qualifier holds
				// the whole path of containing elements, not just the immediate platform.
				qualifier = parentSerializer.CalculateQualifiedName(directory, parentPlayer);
			}

			// Three shapes of name. With no qualifier the result is "/{id}". With a fully
			// qualified parent name the id is appended, as "{qualifier}/{id}". Otherwise a leading
			// slash is added, as "/{qualifier}/{id}". For a parent name "P" and id "G" that gives
			// "/P/G".
			return string.IsNullOrEmpty(qualifier) ? string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}", id) :
				global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(qualifier) ? string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", qualifier, id) : string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, id);


		}
		/// <summary>
		/// Provide the Qualifier part of a QualifiedName for a specific element instance
		/// </summary>
		/// <param name="directory">The XmlSerializerDirectory to use for generating qualified names.</param>
		/// <param name="element">The element instance whose QualifiedName is to be generated.</param>
		/// <returns>The QualifiedName for the provided element instance.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::ValraLix.Flow.HardwareDescription.Input domainElement = element as global::ValraLix.Flow.HardwareDescription.Input;
			global::System.Diagnostics.Debug.Assert(domainElement != null, "Expecting an instance of Input!");


			global::Microsoft.VisualStudio.Modeling.ModelElement parentPlayer = domainElement.Platform;
			if (parentPlayer != null)
			{	
				// Walks up the Platform chain so an input's qualifier is its platform's qualifier.
				// With no platform the qualifier is empty, which is also what
				// CalculateQualifiedName treats as "no parent".
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parentPlayer.GetDomainClass().Id);
				System.Diagnostics.Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parentPlayer.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parentPlayer);
			}
			else
			{
				return string.Empty;
			}

		}
		#endregion
	}
}

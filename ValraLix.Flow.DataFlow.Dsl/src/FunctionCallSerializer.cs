namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.ObjectModel;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// Serializer class for FunctionCall.
	/// </summary>
	public  class FunctionCallSerializer : FieldedDefinitionBaseSerializer
	{
		/// <summary>
		/// Maps from XML element name to metaclass for all descendants of this metaclass.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps from XML element name to metaclass for all descendants of this metaclass.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

        public FunctionCallSerializer()
        {
        }

        public override void Reset()
        {
            base.Reset();
            // Clearing both lookup tables forces them to be rebuilt on the next read, against
            // whatever directory is current.
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }

        #region Public properties
        /// <summary>
        /// Gets XML tag name.
        /// </summary>
        public override string XmlTagName
        {
            [DebuggerStepThrough]
            get { return "functionCall"; }
        }

        /// <summary>
        /// Gets moniker tag name.
        /// </summary>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get { return "functionCallMoniker"; }
        }

        /// <summary>
        /// Gets moniker attribute name.
        /// </summary>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get { return "Id"; }
        }

        #endregion // Public properties


		#region Methods
        #region Reading
        /// <summary>
        /// Deserializes the 'XmlTag' XML element representing an instance of 'FunctionCall' class.
        /// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="reader">XML reader.</param>
        public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            // Each argument is checked both in debug builds and at run time, so a null fails fast
            // with the parameter name.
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

			// Children are not read once the attributes have failed; the closing skip below still
			// runs.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
                    // Extensions are read before the regular child elements, so they must come
                    // first in the file.
                    DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Children are read one by one until a failure, the end of input, or a node
					// that is not an element, such as this element's end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
				            // An unknown child is reported and skipped rather than failing the
				            // load, so files with extra elements still open.
				            DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			
			// Always skips to the end of this element, even after a failure or an empty element,
			// so the reader stands on the next sibling when the caller continues.
			SerializationUtilities.Skip(reader);
        }

		/// <summary>
		/// Deserializes the properties of 'FunctionCall' derived from the XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="reader">XML reader.</param>
        protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
        {
            base.ReadPropertiesFromAttributes(serializationContext, element, reader);
            FunctionCall fc = element as FunctionCall;
            Debug.Assert(fc != null, "Expecting an instance of FunctionCall");

			#region ExternalVisible
			// Each attribute is read only if nothing has failed yet. A missing attribute leaves
			// the property at its current value.
			if (!serializationContext.Result.Failed)
			{
				string rawValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "externalVisible");
				if (rawValue != null)
				{
					bool value;
					// A value that cannot be parsed as a bool is reported and ignored, so the
					// property keeps its default.
					if (SerializationUtilities.TryGetValue<bool>(serializationContext, rawValue, out value))
					{
						fc.ExternalVisible = value;
					}
					else
					{
				        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "externalVisible", typeof(bool), rawValue);
					}
				}
			}
			#endregion // ExternalVisible

			#region InternalRecordId
			if (!serializationContext.Result.Failed)
			{
				string rawValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "internalRecordId");
				if (rawValue != null)
				{
					byte value;
					// The value must fit in a byte, 0 to 255. For example, "300" or "-1" fails to
					// parse and is reported, leaving the property unchanged.
					if (SerializationUtilities.TryGetValue<byte>(serializationContext, rawValue, out value))
					{
						fc.InternalRecordId = value;
					}
					else
					{
				        DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "internalRecordId", typeof(byte), rawValue);
					}
				}
			}
			#endregion // InternalRecordId
        }

		/// <summary>
		/// Deserializes any child elements contained by this XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="reader">XML reader.</param>
        protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			FunctionCall fc = element as FunctionCall;
			Debug.Assert(fc != null, "Expecting an instance of FunctionCall!");
			// Only an element node is passed on, so text or an end tag left by the base reader is
			// not treated as a child.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, fc, reader);
		}

		/// <summary>
		/// Deserializes the child elements contained by this XML element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XML reader.</param>
		/// <param name="element">Model element.</param>
		private static void ReadChildElements(SerializationContext serializationContext, FunctionCall element, XmlReader reader)
		{
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The tag is matched with a case-sensitive culture comparison, so "FunctionReturn"
				// is not recognised as this child.
				if (String.Compare(reader.LocalName, "functionReturn", StringComparison.CurrentCulture) == 0)
				{
					// An empty functionReturn element carries no link and is only stepped over.
					if (reader.IsEmptyElement)
					{
						// Check for full-form element and skip to next XML element
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// Check for full-form element
						SerializationUtilities.SkipToFirstChild(reader);
						// The reader is on the first child of functionReturn here, which must be
						// the moniker or the full-form link.
						ReadFunctionCallReferencesFunctionReturnInstance(serializationContext, element, reader);
			// Skip to next XML element
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}


		/// <summary>
		/// Read functionCallReferencesFunctionReturn relationship instance.
		/// Note: relationship is marked for custom handling.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XML reader.</param>
		/// <param name="element">Model element.</param>
		private static void ReadFunctionCallReferencesFunctionReturnInstance(SerializationContext serializationContext, FunctionCall element, XmlReader reader)
		{
			// Can contain only one instance of the relationship (one target)
			if (DomainRoleInfo.GetElementLinks<FunctionCallReferencesFunctionReturn>(element, FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId).Count > 0)
			{
				// A call holds at most one link to a function return. If a link already exists,
				// the rest of this functionReturn content is skipped unread, so a second entry in
				// the file is silently dropped.
				SerializationUtilities.Skip(reader);
				return;
			}

			// Read all instances of the target relationship.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(FunctionReturn.DomainClassId);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for FunctionReturn!");
				// The short form (a moniker element) is tried first. A non-null moniker means the
				// target is linked by id and is resolved by the store only after the whole file is
				// loaded.
				Moniker targetMoniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, FunctionCallReferencesFunctionReturn.DomainClassId, element.Partition);
				if (targetMoniker != null)
				{
					RoleAssignment[] roleAssignments = new RoleAssignment[2];
					roleAssignments[0] = new RoleAssignment(FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId, element);
					roleAssignments[1] = new RoleAssignment(FunctionCallReferencesFunctionReturn.FunctionReturnDomainRoleId, targetMoniker);
					// The link is created with the target given as a moniker rather than an
					// element, so the target may appear later in the file or in another partition.
					new FunctionCallReferencesFunctionReturn(element.Partition, roleAssignments);
					// Skip to next XML element
					SerializationUtilities.Skip(reader);
					// Only the first child that yields a link is used; the loop never reads a
					// second one.
					return;
				}

				// Read full form of the aggregate relationship.
				Type failure = typeof(FunctionCallReferencesFunctionReturn);
				DomainRelationshipXmlSerializer relserializer = serializationContext.Directory.GetSerializer(FunctionCallReferencesFunctionReturn.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relserializer != null, "Cannot find serializer for FunctionCallReferencesFunctionReturn!");
			
								// When no moniker is recognised, the element is read as a
								// full-form relationship, which may be a class derived from the
								// link.
								FunctionCallReferencesFunctionReturn targetElement = relserializer.TryCreateInstance(serializationContext, reader, element.Partition) as FunctionCallReferencesFunctionReturn;
						if (targetElement != null)
						{
							// An instance of exactly the base link type was expected in short
							// form, so a message is recorded, but the instance is still attached
							// and read.
							if (targetElement.GetType() == failure)
							{
								DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(FunctionCallReferencesFunctionReturn));
							}
							// The call is set as the source role before the link's own serializer
							// reads its content, so that reader sees a connected link.
							DomainRoleInfo.SetRolePlayer(targetElement, FunctionCallReferencesFunctionReturn.FunctionCallDomainRoleId, element);
							DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
							Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
							// The serializer for the link's actual domain class is used, so a
							// derived link reads its own extra properties.
							serializer.Read(serializationContext, targetElement, reader);
							return;
						}
			
				// Skip to next XML element
				SerializationUtilities.Skip(reader);
			}
		}
		
		#endregion // Reading

		#region Creating (optional)

		/// <summary>
		/// Creates an instance of the corresponding XML element, if XML element name is 'XmlTag' or one of the derived classes of this class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>An instance of this XML element.</returns>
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

			ModelElement element = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // The exact tag creates a FunctionCall here; any other tag is looked up among the
                // concrete derived classes.
                if (String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
                {
					element = CreateInstance(serializationContext, reader, partition);
                }
                else
                {
                    // Build a lazily evaluated look-up table of XmlTag to DomainClassInfo for all concrete descendants of this class.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);

					// Find concrete DomainClassInfo and return a new instance of the Serializer for that Domain class.
					DomainClassInfo derivedClass = null;
					// An unknown tag leaves the result null, which lets the caller try other
					// serializers or report the element.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// Each derived class must be served by a FunctionCallSerializer subclass.
						// Another serializer type gives null here, and the call that follows then
						// throws.
						FunctionCallSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FunctionCallSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
                }
            }

			return element;
        }

        /// <summary>
        /// Creates a new model element instance for XML element 'XmlTag'
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">XML reader.</param>
		/// <param name="partition">Partition.</param>
        /// <returns>A new FunctionCall instance.</returns>
        protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
        {
			string rawIdValue = reader.GetAttribute("Id");
			try
			{
				Guid newId;

				// Generate new Guid if none is specified
				if (String.IsNullOrEmpty(rawIdValue))
				{
					newId = Guid.NewGuid();
                    DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, newId);
				}
				else
				{
					// A malformed Id throws and is reported below as an invalid value, and null is
					// returned, so the element is not created.
					newId = new Guid(rawIdValue);
				}

                // The Id is assigned at creation, because element ids cannot be changed once the
                // element exists.
                return new FunctionCall(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, newId));
            }
			catch (ArgumentNullException)
			{
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), rawIdValue);
            }
			catch (FormatException)
			{
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), rawIdValue);
            }
			catch (OverflowException)
			{
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), rawIdValue);
			}
			// NOTE: if serialization fails (exception or error) this value is ignored

			return null;
		}

		/// <summary>
		/// Constructs a lookup table that maps from XML element name to Domain class for all descendants of this class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Built only once per serializer instance; Reset sets the field back to null to allow
			// a rebuild.
			Debug.Assert(this.derivedClasses == null);
			
			// Construct a lookup table that maps from XML element name to a domain class info for this Xml Serializer and all descendants of this serializer.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
									DomainClassInfo containingDomainClass = domainDataDirectory.GetDomainClass(FunctionCall.DomainClassId);
					Debug.Assert(containingDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
					ReadOnlyCollection<DomainClassInfo> allDescendants = containingDomainClass.AllDescendants;
					if (allDescendants != null)
					{
						foreach (DomainClassInfo domainClassInfo in allDescendants)
						{
							Type type = domainClassInfo.ImplementationClass;
							// Abstract classes are left out because they can never be instantiated
							// from a tag.
							if (!type.IsAbstract)
							{
								// Find derived serializer and get Xml element name
								DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
								// A descendant without a registered serializer, or with an empty
								// tag name, simply cannot be read by tag.
								if (derivedSerializer != null)
								{
									string tagName = derivedSerializer.XmlTagName;
									if (!String.IsNullOrEmpty(tagName))
									{
										// Two descendants sharing one tag would make Add throw, so
										// tag names must be unique across the hierarchy.
										Debug.Assert(!derivedClasses.ContainsKey(tagName));
										// Only descendants are added; the FunctionCall tag itself
										// is handled before this table is consulted.
										derivedClasses.Add(tagName, domainClassInfo);
									}
								}
							}
						}
					}
		}
		#endregion // Creating (optional)

        #region Reading/Creating Monikers
		/// <summary>
		/// Reads the Moniker XML element and creates an instance of this Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XML reader.</param>
		/// <param name="sourceRolePlayer">Source Role player.</param>
		/// <param name="relDomainClassId">Source domain class GUID.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>An instance of the Moniker corresponding to this Xml Element.</returns>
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

			Moniker moniker = null;
            if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
            {
                string localName = reader.LocalName;
                // The exact moniker tag is handled here; other tags go through the derived-moniker
                // table, built the same lazy way.
                if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Build a lazily evaluated look-up table of MonikerTag to DomainClassInfo for all concrete descendants of this class.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);

					// Find concrete DomainClassInfo and return a new instance of the Serializer for that Domain class.
					DomainClassInfo derivedClassMoniker = null;
					// An unknown moniker tag returns null. The caller then treats the element as
					// full form.
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClassMoniker) && derivedClassMoniker != null)
					{
						FunctionCallSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassMoniker.Id) as FunctionCallSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassMoniker.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
                }
            }
			return moniker;
		}


		/// <summary>
		/// Reads the moniker attribute and create a new instance of the Moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Xml reader.</param>
		/// <param name="sourceRolePlayer">Source model element.</param>
		/// <param name="relDomainClassId">Reltionship domain class id.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>A new instance of the moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Get moniker value
			string rawValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty Id attribute is reported and gives no moniker, so no link is
			// created from it.
			if (String.IsNullOrEmpty(rawValue))
			{
                DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// Create a new moniker instance.
			try
			{
				// Any accepted Guid text is parsed first, so a badly formed value lands in the
				// catches below.
				Guid qualifiedNameMonikerGuid = new Guid(rawValue);
				// The value is rewritten in "D" form, 32 hex digits in groups of 8-4-4-4-12 with
				// hyphens. Input written with braces or without hyphens then keys the same as
				// CalculateQualifiedName output, so the lookup matches.
				rawValue = qualifiedNameMonikerGuid.ToString("D", CultureInfo.CurrentCulture);
				// The key binds the id to the relationship class and to FunctionCall as target
				// type, so resolution looks only among FunctionCall elements.
				Moniker moniker = new Moniker(new MonikerKey(rawValue, relDomainClassId, FunctionCall.DomainClassId, partition.Store), partition.Store);
				// Set document location and line number (which will be used for error messages after serialization).
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException) // invalid guid
			{
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), rawValue);
			}
			catch (OverflowException) // invalid (too large) guid
			{
                DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), rawValue);
			}
            // NOTE: if serialization fails (exception or error) this element is ignored
			return null;
		}

		/// <summary>
		/// Constructs a lookup table that maps from moniker XML element name to Domain class for all descendants of this class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract descendants are included here, since a moniker
			// refers to an existing element rather than creating one.
			Debug.Assert(this.derivedClassMonikers == null);
			
			// Construct a lookup table that maps from XML element name to a domain class info for this Xml Serializer and all descendants of this serializer.
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			
									DomainClassInfo containingDomainClass = domainDataDirectory.GetDomainClass(FunctionCall.DomainClassId);
					Debug.Assert(containingDomainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
					ReadOnlyCollection<DomainClassInfo> allDescendants = containingDomainClass.AllDescendants;
					if (allDescendants != null)
					{
						foreach (DomainClassInfo domainClassInfo in allDescendants)
						{
							// Find derived serializer and get Xml element name
							DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
							if (derivedSerializer != null)
							{
								string tagName = derivedSerializer.MonikerTagName;
								if (!String.IsNullOrEmpty(tagName))
								{
									// Duplicate moniker tags among descendants would make Add
									// throw.
									Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
									derivedClassMonikers.Add(tagName, domainClassInfo);
								}
							}
						}
					}
		}
        #endregion // Reading/Creating Monikers

        #region Writing/Writing Monikers
		/// <summary>
		/// Serializes the instance specified as moniker into the XML document.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element.</param>
		/// <param name="writer">XML writer.</param>
		/// <param name="sourceRolePlayer">Source role player element.</param>
		/// <param name="relSerializer">Relationship serializer object.</param>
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

			// The written id must round-trip through CreateMonikerInstance, which parses it back
			// as a Guid.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!String.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
        #endregion // Writing/Writing Monikers
		#region Writing
		/// <summary>
		/// Serializes this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to be serialized.</param>
		/// <param name="writer">XML writer.</param>
		/// <param name="rootElementSettings">Document settings.</param>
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

			// A target namespace is set only when this element is written as the document root.
			// Nested elements inherit it.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

            // The Id is always written, so reading the file back keeps the element identity
            // instead of generating a new Guid.
            writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
            
            //Property values serialized as attributes
            WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element, when settings are passed.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
                DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write all embedded (serialized) Roles and Class element
			if (!serializationContext.Result.Failed)
			{
                WriteElements(serializationContext, element, writer);
			}
			// The end tag is written even after a failure, so the XML stays well formed.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes the properties of FunctionCall as XML attributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to serialize.</param>
		/// <param name="writer">XML writer.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			FunctionCall fc = element as FunctionCall;
			Debug.Assert(fc != null, "Expecting an instance of FunctionCall");

			bool rawBoolValue;
			string rawStringValue;
			#region ExternalVisible
			if (!serializationContext.Result.Failed)
			{
				rawBoolValue = fc.ExternalVisible;
				rawStringValue = SerializationUtilities.GetString<bool>(serializationContext, rawBoolValue);
				// An attribute is written only if formatting did not fail, so a failed value is
				// left out rather than written empty.
				if (!serializationContext.Result.Failed)
				{
                    DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "externalVisible", rawStringValue);
				}
			}
			#endregion // ExternalVisible

			byte rawByteValue;
			#region InternalRecordId
			if (!serializationContext.Result.Failed)
			{
				rawByteValue = fc.InternalRecordId;
				// A byte is written as decimal text, 0 to 255, which the reader parses back as a
				// byte.
				rawStringValue = SerializationUtilities.GetString<byte>(serializationContext, rawByteValue);
				if (!serializationContext.Result.Failed)
				{
                    DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "internalRecordId", rawStringValue);
				}
			}
			#endregion // InternalRecordId
		}

		/// <summary>
		/// Serializes the child elements contained by this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Model element to serialize.</param>
		/// <param name="writer">XML writer.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
        {
			base.WriteElements(serializationContext, element, writer);
			FunctionCall fc = element as FunctionCall;
			Debug.Assert(fc != null, "Expecting an instance of FunctionCall!");
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, fc, writer);
        }

		/// <summary>
		/// Serializes the child elements contained by this element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="writer">XML writer.</param>
		/// <param name="element">Model element.</param>
		private static void WriteChildElements(SerializationContext serializationContext, FunctionCall element, XmlWriter writer)
		{
			// Write outgoing short form aggregate relationship links
						FunctionCallReferencesFunctionReturn relationship = FunctionCallReferencesFunctionReturn.GetLinkToFunctionReturn(element);
			// With no link, no functionReturn element is written, and reading leaves the call
			// unlinked.
			if (!serializationContext.Result.Failed && relationship != null)
			{
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(FunctionCallReferencesFunctionReturn.DomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for FunctionCallReferencesFunctionReturn!");

				writer.WriteStartElement("functionReturn");
				
				// Write the relationship in the short-form notation
				Type failure = typeof(FunctionCallReferencesFunctionReturn);
				// Only a link of exactly the base type goes in short form. Any derived link type
				// is written in full so its extra data survives.
				if (relationship.GetType() != failure)
				{
					// write in the full-form notation
										DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(relationship.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + relationship.GetDomainClass().Name + "!");
					serializer.Write(serializationContext, relationship, writer);
				}
				else
				{
					// write in the short-form notation
					ModelElement targetElement = relationship.FunctionReturn;
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
					// The moniker is produced by the target's own serializer, so a derived target
					// writes its own moniker tag.
					serializer.WriteMoniker(serializationContext, targetElement, writer, element, relSerializer);
				}
				// This closes functionReturn, matching the skip that follows the read of the link.
				writer.WriteEndElement();
			}
		}

		#endregion // Writing
		#region Helpers
		/// <summary>
		/// Build the qualified name for the specified element.
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">Model element.</param>
		/// <returns>Qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

									FunctionCall fc = element as FunctionCall;
					Debug.Assert(fc != null, "Expecting an instance of FunctionCall!");
					// The qualified name is just the Id in "D" form, the same format the moniker
					// reader normalises to.
					return fc.Id.ToString("D", CultureInfo.CurrentCulture);
				
		}

		/// <summary>
		/// Get the moniker qualifier.
		/// </summary>
		/// <param name="directory">Serialization directory.</param>
		/// <param name="element">Model element.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// Monikers carry no qualifier; identity rests on the Guid alone.
			return String.Empty;
		}
		#endregion // Helpers
		#endregion // Methods
    }
}

#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	#region OutputShapeSerializerBase

	/// <summary>
	/// Serializer for OutputShape.
	/// </summary>
	public abstract partial class OutputShapeSerializerBase : BaseCompartmentShapeSerializer
	{
		#region Fields

		/// <summary>
		/// Lookup table from XML tag names to derived domain classes.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table from XML moniker tag names to derived domain classes.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion

		#region Constructor, Reset

		/// <summary>
		/// Implements DomainClassXmlSerializer.DomainClassXmlSerializer()
		/// </summary>
		protected OutputShapeSerializerBase()
		: base()
		{
		}

		/// <summary>
		/// Implements DomainClassXmlSerializer.Reset()
		/// </summary>
		public override void Reset()
		{
			// Clears the base serializer's state first; the two lookup tables below are then
			// dropped so they get rebuilt from the domain data directory on next use.
			base.Reset();
			
			// Null is the "not built yet" marker that TryCreateInstance checks, so setting it here
			// forces a rebuild rather than reusing a table from an earlier load.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region XmlTagName, MonikerTagName, MonikerAttributeName

		/// <summary>
		/// The name of the XML tag used to serialize instances of this class.
		/// Implements DomainClassXmlSerializer.XmlTagName.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Must match the element name in saved files; changing it makes existing files
				// unreadable as output shapes and leaves them reported as unexpected elements.
				return "outputShape";
			}
		}

		/// <summary>
		/// The name of the XML tag used to serialize monikers for instances of this class.
		/// Implements DomainClassXmlSerializer.MonikerTagName.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Moniker elements use a separate tag from full elements, so a reference to a
				// shape and the shape itself are told apart by name alone.
				return "outputShapeMoniker";
			}
		}

		/// <summary>
		/// The name of the XML attribute in which this serializer writes the moniker to an instance of this class.
		/// Overrides DomainClassXmlSerializer.MonikerAttributeName.
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Used both when writing and when reading monikers, so the reference attribute and
				// the element's own Id attribute stay in step.
				return "Id";
			}
		}

		#endregion

		#region Read

		/// <summary>
		/// Reads an XML element and syncs up an instance of the metaclass stored in the partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of a domain class specific to this serializer type.</param>
		/// <param name="reader">The XmlReader positioned at an element to be read.</param>
		/// <remarks>
		/// Implements DomainClassXmlSerializer.Read().
		/// </remarks>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			#region Check parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			#endregion
			
			// Attributes are read before any child elements; if that fails, the children are not
			// read but the element is still skipped below.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if(!serializationContext.Result.Failed)
			{
				// An empty element such as <outputShape Id="..."/> has no children, and moving to
				// a first child there would run past the element.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					
					// Read extensions
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Stops at the first non-element node, which is the closing tag once all
					// children are consumed.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						// ReadElements leaves the reader on any child it did not recognise;
						// reporting and skipping it here keeps the loop from stalling on the same
						// node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Always runs, even after a failure, so the reader ends past this element and the
			// caller can continue with its siblings.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Extend the ReadElements() method to implement deserialization 
		/// for the properties and roles in the base classes of this metaclass.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of the domain class for this serializer type.</param>
		/// <param name="reader">The XmlReader positioned at an element to be read.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// Only base-class properties and roles are read; this class adds no child elements of
			// its own.
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Takes a reader positioned before a element tagged with the XML tag name of 
		/// this serializer, skips the element, and returns the new instance created.
		/// Implements DomainClassXmlSerializer.TryCreateInstance().
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader positioned before an XML element.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>New instance, or null of element does not have the XML tag name associated with this serializer.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			#region Check parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
			
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");
			#endregion
			
			ModelElement element = null;
			// Returns null without consuming input when the reader is not on an element or the
			// load has already failed.
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// Tag names are matched with the current culture, the same comparer the
				// derived-class table uses.
				if (0 == string.Compare(tagName, this.XmlTagName, global::System.StringComparison.CurrentCulture))
				{
					// This element is tagged with the XML tag name for the current serializer.
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The current element is not associated with the current serializer.
					// Perhaps it is tagged with an XML tag name for a serializer for a derived type.
					// If so, we can use the derived type's serializer to create the instance.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						
					// The table may be empty but must exist after the lazy build above, so the
					// lookup below cannot hit null.
					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					
					DomainClassInfo meta = null;
					if (this.derivedClasses.TryGetValue(tagName, out meta) && meta != null)
					{
						// The derived serializer is reached through the directory by class id, so
						// it has to derive from this base for the cast to succeed.
						OutputShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(meta.Id) as OutputShapeSerializerBase;
					
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + meta.Name + "!");
					
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			
			// Null means neither this class nor any registered derived class claims the tag,
			// letting the caller try another serializer.
			return element;
		}

		/// <summary>
		/// Create an instance of this element and adds it to the partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader positioned at an element to be read.</param>
		/// <param name="partition">The partition in which to create the instance.</param>
		/// <returns>New instance.</returns>
		/// <remarks>
		///  This is called from the serializer's TryCreateInstance() after it checks the XmlTagName to make sure it is for this class.
		/// </remarks>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// A missing Id is tolerated and replaced, while a malformed one is reported and yields
			// no element.
			string attribValue = reader.GetAttribute("Id");
			System.Guid guid;
			ModelElement element;
			try
			{
				if (string.IsNullOrEmpty(attribValue))
				{
					// A fresh id keeps the shape loadable; the MissingId message records which id
					// was assigned so the change is visible.
					guid = System.Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					// Throws FormatException or OverflowException on bad text; those are caught
					// below and turned into an invalid-value message instead of aborting the load.
					guid = new global::System.Guid(attribValue);
				}
				element = new OutputShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, guid));
			}
			catch (global::System.ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), attribValue);
				// Returning null tells the caller no element was created for this tag.
				element = null;
			}
			catch(global::System.FormatException)
			{ 
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), attribValue);
				element = null;
			}
			catch(global::System.OverflowException)
			{ 
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(global::System.Guid), attribValue);
				element = null;
			}
			return element;
		}


		/// <summary>
		/// Constructs a dictionary which lets a serializer for this 
		/// class look up a serializer for derived classes quickly based on their XML tag names.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory used to find descendant domain classes.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Built only once per serializer lifetime until Reset clears it.
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			
			//Step through each domain class that inherits from the 
			// current serializer metaclass to build up the lookup table.
			DomainClassInfo meta = domainDataDirectory.GetDomainClass(OutputShapeBase.DomainClassId);
			global::System.Diagnostics.Debug.Assert(meta != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants lists every class below OutputShape, not only direct children, so
			// deeper subclasses are covered by one table.
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = meta.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo newMeta in descendants)
				{
					//Skip abstract metaclasses; they do not have serializers.
					global::System.Type implClass = newMeta.ImplementationClass;  
					// Abstract classes cannot be instantiated from a tag, so they are left out of
					// the table.
					if (!implClass.IsAbstract)
					{
						//Check that there is a serializer for this metaclass;
						// there is a serializer if it is not custom,
						// or if it is custom then the class name is specified in the designer.
						DomainClassXmlSerializer newSerializer = serializationContext.Directory.GetSerializer(newMeta.Id); 
						// Descendants without a registered serializer cannot be read through this
						// route and are skipped.
						if (newSerializer != null) 
						{
							//Derived metaclasses have the same XmlTagName as base,
							// so must capture the derived XmlTagName value here!
							string xmlTagName = newSerializer.XmlTagName;
							
							//Skip derived metaclasses that inherit the serializer as is from the base;
							// these are already in the table as the base metaclass.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two derived classes sharing a tag would make lookup ambiguous;
								// Add would throw on such a duplicate anyway.
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, newMeta);
							}
						} //end if not null
					} //end if not abs class
				} //next child meta
			} //if not null
		}

		#endregion

		#region TryCreateMonikerInstance, CreateMonikerInstance

		/// <summary>
		/// Takes a reader positioned before a element tagged with the XML tag name of 
		/// this serializer, skips the element, and returns the new moniker created.
		/// Implements DomainClassXmlSerializer.TryCreateMonikerInstance().
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader positioned before an XML element.</param>
		/// <param name="sourceRolePlayer">The source role player of the relationship.</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship.</param>
		/// <param name="partition">The partition in which to create the moniker instance.</param>
		/// <returns>New instance, or null of element does not have the XML tag name associated with this serializer.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition)
		{
			#region Check parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");
				
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");
			#endregion
			
			Moniker moniker = null;
			// Like TryCreateInstance, leaves the reader untouched and returns null when it does
			// not apply.
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				if (0 == string.Compare(tagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture))
				{
					// This element is tagged with the XML tag name for the current serializer.
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// The current element is not associated with the current serializer.
					// Perhaps it is tagged with an XML tag name for a serializer for a derived type.
					// If so, we can use the derived type's serializer to create the instance.
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						
					// Built lazily from the same descendants as the element table, but keyed by
					// moniker tag.
					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					
					DomainClassInfo meta = null;
					if (this.derivedClassMonikers.TryGetValue(tagName, out meta) && meta != null)
					{
						OutputShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(meta.Id) as OutputShapeSerializerBase;
					
						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + meta.Name + "!");
						
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return moniker;
		}
		
		/// <summary>
		/// Create a new moniker for an instance of this element and adds it to the partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">The XmlReader positioned at an element to be read.</param>
		/// <param name="sourceRolePlayer">The source role player of the relationship.</param>
		/// <param name="relDomainClassId">The DomainClassId of the relationship.</param>
		/// <param name="partition">The partition in which to create the moniker.</param>
		/// <returns>New instance; or null if there is a problem.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Partition partition)
		{
			// Read through the helper rather than the reader directly, so any attribute handling
			// there applies to references as well.
			string monikerValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerValue))
			{
				// An empty reference cannot be resolved; reporting it and returning null lets
				// loading continue past it.
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				try //must be a Guid
				{
					global::System.Guid guid = new global::System.Guid(monikerValue);
					// Normalises the text to the "D" form, so "{ABC...}" and "abc..." resolve to
					// the same key as the Id written by Write and CalculateQualifiedName.
					monikerValue = guid.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);

					// The key binds the id to the relationship and to OutputShape, so resolution
					// later looks only among output shapes.
					Moniker moniker = new Moniker(new MonikerKey(monikerValue, relDomainClassId, OutputShapeBase.DomainClassId, partition.Store), partition.Store);
					moniker.Location = serializationContext.Location;

					// Position is recorded only when the reader exposes line info, so messages
					// about unresolved monikers can point into the file.
					System.Xml.IXmlLineInfo xmlLineInfo = reader as System.Xml.IXmlLineInfo;
					if (xmlLineInfo != null)
					{
						moniker.Line = xmlLineInfo.LineNumber;
						moniker.Column = xmlLineInfo.LinePosition;
					}
					return moniker;
				}
				catch(global::System.FormatException)
				{ 
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerValue);
					return null;
				}
				catch(global::System.OverflowException)
				{ 
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerValue);
					return null;
				}
			}
		}
		
		/// <summary>
		/// Constructs a dictionary which lets a serializer for this 
		/// class look up a serializer for derived classes quickly based on their XML moniker tag names.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory used to find descendant domain classes.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Unlike the element table, abstract classes are not filtered here; only a missing
			// serializer or an empty tag excludes a class.
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			
			//Step through each domain class that inherits from the 
			// current serializer metaclass to build up the lookup table.
			DomainClassInfo meta = domainDataDirectory.GetDomainClass(OutputShapeBase.DomainClassId);
			global::System.Diagnostics.Debug.Assert(meta != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = meta.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo newMeta in descendants)
				{
					//Check that there is a serializer for this metaclass;
					// there is a serializer if it is not custom,
					// or if it is custom then the class name is specified in the designer.
					DomainClassXmlSerializer newSerializer = serializationContext.Directory.GetSerializer(newMeta.Id); 
					if (newSerializer != null)
					{
						//Derived metaclasses have the same MonikerTag value as base,
						// so must capture the derived MonikerTag value here!
						string monikerTag = newSerializer.MonikerTagName;
						
						//Skip derived metaclasses that inherit the serializer as is from the base;
						// these are already in the table as the base metaclass.
						if (!string.IsNullOrEmpty(monikerTag))
						{
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTag));
							this.derivedClassMonikers.Add(monikerTag, newMeta);
						}
					} //end if not null
				} //next child meta
			} //if not null
		}

		#endregion

		#region WriteMoniker

		/// <summary>
		/// Writes an XML moniker tag for an existing model element of this type.
		/// Implements DomainClassXmlSerializer.WriteMoniker().
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to be written.</param>
		/// <param name="writer">The XmlWriter to write the element to.</param>
		/// <param name="sourceRolePlayer">Source role player for the relationship.</param>
		/// <param name="relSerializer">The serializer for the parent relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{ 
			#region Check parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
				
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
				
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");
			
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null)
				throw new global::System.ArgumentNullException("relSerializer");
			#endregion
			
			// The moniker value is the element's Id in "D" form, matching what
			// CreateMonikerInstance produces when reading it back.
			string monikerValue = this.CalculateQualifiedName(serializationContext.Directory, element);
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(monikerValue));

			// A reference is written as its own small element holding only the Id attribute, with
			// no properties or children.
			writer.WriteStartElement(this.MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}

		#endregion

		#region Write

		/// <summary>
		/// Writes an XML tag for an existing model element of this type.
		/// Implements DomainClassXmlSerializer.Write().
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to be written.</param>
		/// <param name="writer">The XmlWriter to write the element to.</param>
		/// <param name="rootElementSettings">Information about the root element to serialize, or null if this is a nested (moniker) element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Check parameters
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
				
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
				
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null)
				throw new global::System.ArgumentNullException("writer");
			#endregion
			// Only a root element carries the schema namespace and namespace declarations; nested
			// shapes are written without them.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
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
			
			// Id is written before other attributes and uses the same "D" format the moniker
			// reader normalises to.
			writer.WriteAttributeString("Id", element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));
				
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element; a nested shape written with null
			// settings gets none.
			if (rootElementSettings != null)
			{
				if (!serializationContext.Result.Failed)
				{
					// Write extensions
					DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
				}
			}
			// Children are skipped once an earlier step failed, but the end tag is still written
			// so the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			
			writer.WriteEndElement();
		}

		/// <summary>
		/// Extend the WriteElements() method to write serialization info for properties and roles in the base classes of this metaclass.
		/// Overrides DomainClassXmlSerializer.WriteElements().
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">The element to be serialized.</param>
		/// <param name="writer">The XmlWriter to write serialized information to.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion

		#region CalculateQualifiedName, GetMonikerQualifier

		/// <summary>
		/// Name value for the moniker attribute. May be overriden by serializers to calculate qualified names which work across different models.
		/// </summary>
		/// <param name="directory">The XmlSerializerDirectory.</param>
		/// <param name="element">The element.</param>
		/// <returns>The qualified name string.</returns>
		/// <remarks>
		/// This method can and should be overriden for any diagram in which you want monikers
		/// to be unique across models. For instance, in a state machine model, you could
		/// concatenate state and transition names by calling this same method on the state
		/// and transition's parent to get the parent actions:
		/// 
		/// "MyModel.Transitions.TransitionName"
		/// 
		/// </remarks>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, ModelElement element)
		{ 
			#region Check parameters
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			#endregion
			
			OutputShape instance = element as OutputShape;
			global::System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of OutputShape!");
			
			// The plain Id is the whole moniker value, so references do not depend on names or
			// position in the model.
			return instance.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Acts as a prefix to moniker attribute value. Override to specify moniker qualifier.
		/// </summary>
		/// <param name="directory">The XmlSerializerDirectory.</param>
		/// <param name="element">The element.</param>
		/// <returns>The qualifier string.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, ModelElement element)
		{ 
			#region Check parameters
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");
			
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");
			#endregion
			
			// No prefix is added, which keeps the written moniker equal to the bare Id.
			return string.Empty;
		}

		#endregion
	}
	
	#endregion

}
#pragma warning restore 1591

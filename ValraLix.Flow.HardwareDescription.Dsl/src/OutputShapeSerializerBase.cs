namespace ValraLix.Flow.HardwareDescription
{
	#region Using directives

	using System;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Xml;
	using System.Globalization;           // for CultureInfo
	using Microsoft.VisualStudio.Modeling;


	#endregion

	#region OutputShapeSerializerBase class

	/// <summary>
	/// Class for manual serialization code for the abstract base class OutputShape.
	/// To modify serialization behaviour, you can override the virtual methods.
	/// </summary>
	/// <remarks>
	/// The following methods <strong>must</strong> be implemented for serialization:
	/// <list type="bullet">
	///	<item><see cref="XmlTagName"/></item>
	///	<item><see cref="MonikerTagName"/></item>
	///	<item><see cref="MonikerAttributeName"/></item>
	///	<item><see cref="Read(Microsoft.VisualStudio.Modeling.SerializationContext, Microsoft.VisualStudio.Modeling.ModelElement, XmlReader)"/></item>
	///	<item><see cref="ReadMoniker(Microsoft.VisualStudio.Modeling.SerializationContext, Microsoft.VisualStudio.Modeling.ModelElement, XmlReader, Microsoft.VisualStudio.Modeling.ModelElement)"/></item>
	///	<item><see cref="Write(Microsoft.VisualStudio.Modeling.SerializationContext, Microsoft.VisualStudio.Modeling.ModelElement, XmlWriter, Microsoft.VisualStudio.Modeling.RootElementSettings)"/></item>
	///	<item><see cref="WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext, Microsoft.VisualStudio.Modeling.ModelElement, XmlWriter, Microsoft.VisualStudio.Modeling.ModelElement, DomainRelationshipXmlSerializer)"/></item>
	/// </list>
	/// </remarks>
	public abstract class OutputShapeSerializerBase : PortShapeSerializer
	{
		#region TryCreateInstance related members

		/// <summary>
		/// Lazily filled on the first unmatched element tag and cleared by Reset, so one load never
		/// sees another load's lookup; maps a derived class's XmlTagName to its DomainClassInfo.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		#endregion

		#region TryCreateMonikerInstance related members

		/// <summary>
		/// Same lifetime as derivedClasses, but keyed by the derived serializers' MonikerTagName
		/// values, which are distinct from their element tags.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion


		#region Construction

		/// <summary>
		/// Instantiates a new OutputShapeSerializerBase instance.
		/// </summary>
		protected OutputShapeSerializerBase()
		{
		}

		#endregion


		#region Overriden methods

		/// <summary>
		/// Resets the internal state of this serializer instance.
		/// </summary>
		/// <remarks>
		/// This method is called by the serializer directory on behalf of the serializer between the uses of the serializer during
		/// deserialization. As serializers are reused we need to remove any per-use state that might be held by the instance here
		/// (i.e. any contextual data that should not be leaked between individual deserializations).
		/// </remarks>
		public override void Reset()
		{
			base.Reset();

			// Both tables are built from serializationContext.Directory, so a table kept from an
			// earlier use could point at serializers of a different directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Returns the appropriate XML tag for serialization of the element.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough()]
			get { return @"outputShape"; }
		}

		/// <summary>
		/// Returns the appropriate XML tag for serialization of monikers corresponding to the element.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough()]
			get { return @"outputShapeMoniker"; }
		}

		/// <summary>
		/// Returns the appropriate XML attribute name for serialization of monikers corresponding to the element.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough()]
			get { return @"Id"; }
		}

		/// <summary>
		/// Strategy method that is responsible for reading XML persisted data and updating the model 
		/// elements. This can be a full or partial (update semantics) read.
		/// </summary>
		/// <param name="serializationContext">The serialization context with which the element is associated.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="reader">The <see cref="XmlReader"/> from which to deserialize the element.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each check asserts in debug builds and still throws in release builds, so callers
			// get the same contract either way.
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new System.ArgumentNullException(@"serializationContext");

			Debug.Assert(!(element == null));
			if (element == null)
				throw new System.ArgumentNullException(@"element");

			Debug.Assert(!(reader == null));
			if (reader == null)
				throw new System.ArgumentNullException(@"reader");

			// Attributes are read first; once a failure is recorded, child elements are not
			// parsed, but the reader is still moved past the element below.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <outputShape ... /> has no children, and calling
				// SkipToFirstChild on it would run past the element.
				if (!reader.IsEmptyElement)
				{
					// Extensions are read before any other child, so they are expected to appear
					// first inside the element.
					SerializationUtilities.SkipToFirstChild(reader);

					// extensions
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// elements
					while (!(serializationContext.Result.Failed || reader.EOF || (reader.NodeType != XmlNodeType.Element)))
					{
						// ReadElements consumes the children it recognises; if the reader is still
						// on an element afterwards, that child is unknown.
						ReadElements(serializationContext, element, reader);

						if (!(serializationContext.Result.Failed || reader.EOF || (reader.NodeType != XmlNodeType.Element)))
						{
							// An unknown child is reported and skipped rather than stopping the
							// load, so the loop can go on with its siblings.
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Runs on every path, including after a failure, so the caller always resumes after
			// this element.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads in all child elements of the current element being deserialized.
		/// </summary>
		/// <param name="serializationContext">The serialization context with which the element is associated.</param>
		/// <param name="element">The element being deserialized.</param>
		/// <param name="reader">The <see cref="XmlReader"/> from which to deserialize the element.</param>
		/// <remarks>
		/// This method is the analogue of the <see cref="WriteElements"/> method. It reads in any related type
		/// relationships that we serialize as XML child elements of the element being deserialized.
		/// </remarks>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}


		/// <summary>
		/// Strategy method that is responsible for creating a new model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context in which the element is being created.</param>
		/// <param name="reader">The <see cref="XmlReader"/> from which to deserialize the element.</param>
		/// <param name="partition">The partition to create the element instance in.</param>
		/// <returns>A new <see cref="ModelElement"/> instance.</returns>
		/// <remarks>
		/// If the tag matches this serializer's <see cref="XmlTagName"/>, <see cref="CreateInstance"/> is called;
		/// otherwise the serializer of a derived class with a matching tag is used.
		/// </remarks>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new System.ArgumentNullException(@"serializationContext");
			
			Debug.Assert(!(reader == null));
			if (reader == null)
				throw new System.ArgumentNullException(@"reader");

			Debug.Assert(!(partition == null));
			if (partition == null)
				throw new System.ArgumentNullException(@"partition");
			
			// Stays null when the context has already failed, the reader is not on an element, or
			// no serializer owns the tag; the caller has to handle a null result.
			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tagName = reader.LocalName;
				// Tags are compared with the current culture's rules, as the lookup dictionary is,
				// so both matches follow the same rules.
				if (0 == string.Compare(tagName, this.XmlTagName, StringComparison.CurrentCulture))
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// if XmlTagName is not found we need to iterate through derived classes and match XmlTagName.

					// first time - lazy construct derived class dictionary
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					// The lookup may be empty but is never null here; an empty table just makes
					// every unknown tag produce null.
					Debug.Assert(!(derivedClasses == null));

					// invoke child serializer which has a matching XmlTagName
					DomainClassInfo domainClassInfo = null;
					// An unknown tag is not reported here; the element is left for the caller to
					// deal with.
					if (derivedClasses.TryGetValue(tagName, out domainClassInfo) && (domainClassInfo != null))
					{
						// Every derived shape serializer is expected to derive from this base,
						// since CreateInstance is called through it.
						OutputShapeSerializerBase childSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as OutputShapeSerializerBase;
						Debug.Assert(!(childSerializer == null), @"Cannot find serializer for " + domainClassInfo.Name + "!");
						element = childSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Strategy method that is responsible for creating a new model element.
		/// </summary>
		/// <param name="serializationContext">The serialization context in which the element is being created.</param>
		/// <param name="reader">The <see cref="XmlReader"/> from which to deserialize the element.</param>
		/// <param name="partition">The partition to create the element instance in.</param>
		/// <returns>A new <see cref="ModelElement"/> instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Elements with no Id still load: they receive a new Guid and a warning, so references
			// written against the old Id will not resolve.
			string idValue = reader.GetAttribute(@"Id");
			Guid id;

			try
			{
				if (string.IsNullOrEmpty(idValue))
				{
					id = Guid.NewGuid();
					HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Accepts any format the Guid constructor parses; a malformed value leads to
					// FormatException or OverflowException below.
					id = new Guid(idValue);
				}

				// The element is created with the Id read from the file, so monikers in the same
				// file that refer to it can be resolved.
				return new OutputShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				// A failed Id is reported as an invalid property value and null is returned
				// instead of an exception being thrown.
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), idValue);
				return null;
			}
			catch (System.FormatException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), idValue);
				return null;
			}
			catch (System.OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, @"Id", typeof(System.Guid), idValue);
				return null;
			}
		}

		/// <summary>
		/// Creates a lookup of XML tag to DomainClassInfo's for serializer's of derived classes.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Called only while the table is null, so a second call means the lazy guard was
			// skipped.
			Debug.Assert(this.derivedClasses == null);
			// Keys use current-culture comparison, matching the string.Compare used on the element
			// tag in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// loop through all derived classes
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(OutputShapeBase.DomainClassId);
			Debug.Assert(!(domainClassInfo == null), "Cannot find DomainClassInfo for ModelRoot!");

			// AllDescendants covers indirect subclasses too, so a shape derived twice removed is
			// still found by its tag.
			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				// loop through all derived classes
				foreach (DomainClassInfo derivedClassInfo in allDescendants)
				{
					// skip abstract classes         
					Type implementationClass = derivedClassInfo.ImplementationClass;
					// Abstract classes can never be instantiated from XML, so their tags are not
					// put into the element lookup.
					if (implementationClass.IsAbstract)
					{
						continue;
					}
					else
					{
						// if no serializer, skip derived class
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						// A descendant whose class has no registered serializer cannot be read and
						// is left out rather than failing.
						if (derivedClassSerializer == null)
						{
							continue;
						}

						// if derived class has a tag name, add to dictionary
						string tagName = derivedClassSerializer.XmlTagName;
						// Two descendants with the same tag are rejected by Dictionary.Add, which
						// throws in release builds where the assert is not compiled in.
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!(this.derivedClasses.ContainsKey(tagName)));
							this.derivedClasses.Add(tagName, derivedClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Strategy method that is responsible for reading a moniker from XML. 
		/// Since we know the moniker is for a specific element type, we can implement the method here.
		/// </summary>
		/// <param name="serializationContext">The serialization context with which the element is associated.</param>
		/// <param name="reader">The <see cref="XmlReader"/> from which the moniker is to be deserialized.</param>
		/// <param name="sourceRolePlayer">
		/// The source rolePlayer to be used to resolve references to monikers. 
		/// This actually specifies the element the moniker is attached to.
		/// </param>
		/// <param name="relDomainClassId">The domain class id of the owning relationship instance.</param>
		/// <param name="partition">The partition in which the referenced element lives.</param>
		/// <returns>A new <see cref="Moniker"/> instance.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Arguments are checked as in Read: assert in debug builds, throw in all builds.
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new System.ArgumentNullException(@"serializationContext");

			Debug.Assert(!(reader == null));
			if (reader == null)
				throw new System.ArgumentNullException(@"reader");

			Debug.Assert(!(sourceRolePlayer == null));
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException(@"sourceRolePlayer");

			Debug.Assert(!(partition == null));
			if (partition == null)
				throw new System.ArgumentNullException(@"partition");

			// Null signals that no moniker applies here, for the same reasons TryCreateInstance
			// can return null.
			Moniker monikerInstance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tagName = reader.LocalName;
				if (0 == string.Compare(tagName, this.MonikerTagName, StringComparison.CurrentCulture))
				{
					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// if MonikerTagName is not found we need to iterate through derived classes and match MonikerTagName.

					// first time - lazy construct derived class dictionary
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(!(derivedClassMonikers == null));

					// invoke child serializer which has a matching MonikerTagName
					DomainClassInfo domainClassInfo = null;
					// Unlike the element table, abstract descendants are kept here, since a
					// reference may name any shape in the hierarchy.
					if (derivedClassMonikers.TryGetValue(tagName, out domainClassInfo) && (domainClassInfo != null))
					{
						// The matching child serializer builds the moniker, so a subclass's own
						// moniker rules are applied.
						OutputShapeSerializerBase childSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as OutputShapeSerializerBase;
						Debug.Assert(!(childSerializer == null), @"Cannot find serializer for " + domainClassInfo.Name + "!");
						monikerInstance = childSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return monikerInstance;
		}


		/// <summary>
		/// Strategy method that is responsible for creating a new moniker instance. 
		/// This method is responsible for constructing a Moniker instance holding enough information to correctly 
		/// resolve the reference once the document is loaded.
		/// </summary>
		/// <param name="serializationContext">The serialization context with which the element is associated.</param>
		/// <param name="reader">The <see cref="XmlReader"/> from which the moniker is to be deserialized.</param>
		/// <param name="sourceRolePlayer">
		/// The source rolePlayer to be used to resolve references to monikers. 
		/// This actually specifies the element the moniker is attached to.
		/// </param>
		/// <param name="relDomainClassId">The domain class id of the owning relationship instance.</param>
		/// <param name="partition">The partition in which the referenced element lives.</param>
		/// <returns>A new <see cref="Moniker"/> instance.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The value is read through the helper rather than straight from the reader, so the
			// helper gets the source role player for context.
			string monikerAttributeValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A reference without an Id cannot be resolved; it is reported and null is returned.
			if (string.IsNullOrEmpty(monikerAttributeValue))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// Format guid
					Guid monikerGuid = new Guid(monikerAttributeValue);
					// The Id is normalised to the "D" form, which is how CalculateQualifiedName
					// writes Ids, so the same Guid written in braces or another format still
					// matches its target's key.
					monikerAttributeValue = monikerGuid.ToString("D", CultureInfo.CurrentCulture);

					// construct moniker
					Moniker moniker = new Moniker(new MonikerKey(monikerAttributeValue, relDomainClassId, OutputShapeBase.DomainClassId, partition.Store), partition.Store);
					// Location, line and column are stored so that a reference that stays
					// unresolved after loading can be reported at its place in the file.
					moniker.Location = serializationContext.Location;

					// Not every XmlReader exposes line information; without it, Line and Column
					// are left unset.
					IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
					if (xmlLineInfo != null)
					{
						moniker.Line = xmlLineInfo.LineNumber;
						moniker.Column = xmlLineInfo.LinePosition;
					}

					// return instance
					return moniker;
				}
				catch (System.FormatException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttributeValue);
					return null;
				}
				catch (System.OverflowException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttributeValue);
					return null;
				}
			}
		}

		/// <summary>
		/// Creates a lookup of XML tag to DomainClassInfo's for serializer's of derived classes.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Same one-time build as ConstructDerivedClassesLookupTable, but for moniker tags.
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// loop through all derived classes
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(OutputShapeBase.DomainClassId);
			Debug.Assert(!(domainClassInfo == null), "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (allDescendants != null)
			{
				// loop through all derived classes
				foreach (DomainClassInfo derivedClassInfo in allDescendants)
				{
					// if no serializer, skip derived class
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedClassSerializer == null)
						continue;

					// if derived class has a tag name, add to dictionary
					string monikerTagName = derivedClassSerializer.MonikerTagName;
					if (!string.IsNullOrEmpty(monikerTagName))
					{
						// Duplicate moniker tags among descendants would make Add throw in release
						// builds.
						Debug.Assert(!(this.derivedClassMonikers.ContainsKey(monikerTagName)));
						this.derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
					}
				}
			}
		}

		/// <summary>
		/// Strategy method that is responsible for serializing a reference to a model element 
		/// (represented by a <see cref="Moniker"/>) in such a way that the referenced instance can be found and resolved on Xml load.
		/// </summary>
		/// <param name="serializationContext">The serialization context with which the element is associated.</param>
		/// <param name="element">From deserialization the moniker instance. Otherwise, the model element being referenced.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to which to write.</param>
		/// <param name="sourceRolePlayer">
		/// The source rolePlayer to be used to resolve references to monikers. 
		/// This actually specifies the element the moniker is attached to.
		/// </param>
		/// <param name="relSerializer">The serializer instance for the relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new System.ArgumentNullException(@"serializationContext");

			Debug.Assert(!(element == null));
			if (element == null)
				throw new System.ArgumentNullException(@"element");

			Debug.Assert(!(writer == null));
			if (writer == null)
				throw new System.ArgumentNullException(@"writer");

			Debug.Assert(!(sourceRolePlayer == null));
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException(@"sourceRolePlayer");

			Debug.Assert(!(relSerializer == null));
			if (relSerializer == null)
				throw new System.ArgumentNullException(@"relSerializer");

			// Calculate the qualified name from the referenced ModelElement parameter
			string qname = CalculateQualifiedName(serializationContext.Directory, element);
			// The moniker text comes from CalculateQualifiedName, so WriteMoniker and
			// CreateMonikerInstance agree on the "D" Guid form.
			Debug.Assert(!string.IsNullOrEmpty(qname));

			// serialize moniker
			writer.WriteStartElement(MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qname);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Strategy method that is responsible for serializing the current element into Xml.
		/// </summary>
		/// <param name="serializationContext">The serialization context with which the element is associated.</param>
		/// <param name="element">The element to serialize.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to write the element to.</param>
		/// <param name="rootElementSettings">Settings for a root element - may be null.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(!(serializationContext == null));
			if (serializationContext == null)
				throw new System.ArgumentNullException(@"serializationContext");

			Debug.Assert(!(element == null));
			if (element == null)
				throw new System.ArgumentNullException(@"element");

			Debug.Assert(!(writer == null));
			if (writer == null)
				throw new System.ArgumentNullException(@"writer");

			// start element
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Only the root element declares the schema namespace and the domain model
				// namespaces; nested shapes use the plain tag.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			// write DSL/domain version
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString(@"dslVersion", rootElementSettings.Version.ToString(4));
			// Id is always written in "D" form so that monikers that refer to this shape match it
			// when the file is loaded back.
			writer.WriteAttributeString(@"Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// write properties for the domain class hierarchy
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// write extensions for the domain class hierarchy
			if ((rootElementSettings != null) && !serializationContext.Result.Failed)
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// write elements for the domain class hierarchy
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes all child elements of the current element being serialized.
		/// </summary>
		/// <param name="serializationContext">The serialization context with which the element is associated.</param>
		/// <param name="element">The element being serialized.</param>
		/// <param name="writer">The <see cref="XmlWriter"/> to write the element to.</param>
		/// <remarks>
		/// This method is the analogue of the <see cref="ReadElements"/> method. It writes out any related type
		/// relationships that we store as child XML elements of the element being serialized.
		/// </remarks>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}


		/// <summary>
		/// Return the name (guid) that uniquely identifies this element within the file.
		/// </summary>
		/// <param name="directory">Root serializer directory from which to resolve child type serializers.</param>
		/// <param name="element">Element being serialized, or whose moniker is referenced.</param>
		/// <returns>The unique identifier within the file for this element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(!(directory == null));
			if (directory == null)
				throw new System.ArgumentNullException(@"directory");

			Debug.Assert(!(element == null));
			if (element == null)
				throw new System.ArgumentNullException(@"element");

			OutputShape instance = element as OutputShape;
			// With a non-OutputShape element this asserts in debug builds and then throws
			// NullReferenceException on the next line.
			Debug.Assert(!(instance == null), @"Expecting an instance of OutputShape!");

			// for OutputShape use the Id property value as the qualified name
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Return the Qualifier to used for monikers targeting this serializable object.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory to be used to look up the serializer instances to process nested references.</param>
		/// <param name="element">A element being serialized, or whose moniker is referenced.</param>
		/// <returns>The name of a related object</returns>
		/// <remarks>
		/// GetMonikerQualifier is used for serializing references to objects outside the current file. For example, if GetMonikerQualifier returns "NodeShape" for a class Node, then we will store monikers
		/// "NodeShape" for references to Node in other files. Standard implementation is to use the Serializer of a parent of the class referenced.
		/// </remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			// An empty qualifier means monikers for this shape use the bare Guid with no owner
			// prefix, which holds because Ids are unique across files.
			Debug.Assert(!(directory == null));
			if (directory == null)
				throw new System.ArgumentNullException(@"directory");

			Debug.Assert(!(element == null));
			if (element == null)
				throw new System.ArgumentNullException(@"element");

			// empty string is the Guid name qualifier
			return string.Empty;
		}

		#endregion
	}

	#endregion
}

namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	/// <summary>
	/// FormulaShape serializer
	/// </summary>
	public abstract class FormulaShapeSerializerBase : NodeShapeSerializer
	{
		#region Fields
		/// <summary>
		/// Built on first use in TryCreateInstance. It maps the XML tag of each non-abstract
		/// descendant of FormulaShape to its domain class, so subtype elements can be created by
		/// their own serializer.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Built on first use in TryCreateMonikerInstance. It maps each descendant's moniker tag to
		/// its domain class. Unlike derivedClasses, abstract descendants are not filtered out.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		protected FormulaShapeSerializerBase()
			: base()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Reset internal state.
		/// </summary>
		public override void Reset()
		{
			// Both tables are cleared so the next lookup rebuilds them from the directory of the
			// context in use at that time.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region Properties

		/// <summary>
		/// Gets the XML tag name of this type.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "formulaShape";
			}
		}

		/// <summary>
		/// Gets the XML tag name of the Moniker of this type.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "formulaShapeMoniker";
			}
		}

		/// <summary>
		/// Gets the Moniker attribute name of this type.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		#endregion

		#region ReadImpls

		/// <summary>
		/// Deserialize an instance of the FormulaShape type from the Xml.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to report serialization messages to, resolve link references, etc.</param>
		/// <param name="element">An instance of FormulaShape to be deserialized.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <exception cref="SerializationException">When an error occured that aborted the deserialization.</exception>
		/// <exception cref="ArgumentNullException"><i>serializationContext</i>, <i>element</i>, or <i>reader</i> is <see langword="null"/>.</exception>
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
			// Once attribute reading has failed, no children are read; only the trailing Skip
			// runs.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Extension data is read straight after the first child is reached, before the
					// regular child elements.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Each pass must move the reader forward. ReadElements consumes the children
					// it knows, and any element left over is reported and skipped below; without
					// that skip the loop would see the same element forever.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						#region Read child elements
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
						#endregion
					}
				}
			}
			// This runs even when reading failed or the element was empty, so the reader always
			// ends past this element's end tag and the caller resumes at the next sibling.
			SerializationUtilities.Skip(reader);		// move past end tag
		}

		/// <summary>
		/// Deserialize the child elements of the <i>element</i> provided.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to locate resolve link references, report serialization messages, etc.</param>
		/// <param name="element">An element which can have child model elements.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <exception cref="SerializationException">When an error occured that aborted the deserialization.</exception>
		/// <exception cref="ArgumentNullException"><i>serializationContext</i>, <i>element</i>, or <i>reader</i> is <see langword="null"/>.</exception>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Attempts to create an instance of FormulaShape (or a subtype thereof)
		/// in the <i>partition</i> provided.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to resolve link references, report serialization messages, etc.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <param name="partition">The Partion which is the intended Partition for the newly created ModelElement.</param>
		/// <returns>Either an instance of FormulaShape, or <see langword="null"/> if the instance cannot be created.</returns>
		/// <exception cref="ArgumentNullException"><i>serializationContext</i>, <i>reader</i>, or <i>partition</i> is <see langword="null"/>.</exception>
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

			ModelElement modelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The comparison is case-sensitive. An exact match creates a FormulaShape here;
				// any other tag is looked up among the subtypes.
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is filled lazily, once per serializer until Reset.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo type = null;
					// An unknown tag, or one with no class, leaves the result null and reports
					// nothing here, so the caller decides how to treat it.
					if (this.derivedClasses.TryGetValue(localName, out type) && type != null)
					{
						FormulaShapeSerializerBase ser = serializationContext.Directory.GetSerializer(type.Id) as FormulaShapeSerializerBase;
						Debug.Assert(ser != null, "Cannot find serializer for " + type.Name + "!");
						// The subtype's own serializer creates the instance, so an element such as
						// a derived shape tag yields that derived class, not a plain FormulaShape.
						modelElement = ser.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Creates an instance of FormulaShape in the Partition provided.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to resolve link references, report serialization messages, etc.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <param name="partition">The Partion which is the intended Partition for the newly created ModelElement.</param>
		/// <returns>An ModelElement of type FormulaShape.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idString = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// A missing or empty Id still produces a shape. A fresh Guid is used and a
				// MissingId message records it, so loading goes on, but references written against
				// the old id will not resolve to this shape.
				if (string.IsNullOrEmpty(idString))
				{
					// Id attribute could not be found, that means we need to assign a new Guid ourselves.
					id = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// The Guid constructor accepts the usual text forms, for example 32 hex digits
					// grouped 8-4-4-4-12, with or without braces. Any other text throws one of the
					// exceptions caught below.
					id = new Guid(idString);
				}

				// The id read from the file becomes the element's store Id, which is the value
				// monikers elsewhere in the file refer to.
				return new FormulaShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}

			catch (ArgumentNullException)
			{
				// Each failed parse is reported as an invalid Id value with the raw text. The
				// method then returns null, so no shape is created for this element.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idString);
			}

			// Reached only after one of the catch blocks above has run.
			return null;
		}
		#endregion

		#region ReadImpl Helpers
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FormulaShapeBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo type in descendants)
				{
					Type derivedClass = type.ImplementationClass;
					// Abstract classes are never written as elements, so they get no tag entry.
					if (!derivedClass.IsAbstract)
					{
						// This type is not abstract, so we could potentially have instances of it serialized to Xml.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(type.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing a tag trip this assert in debug builds.
								// In all builds Dictionary.Add then throws ArgumentException,
								// ending the table build.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, type);
							}
						}
					}
					else
					{
						// This class type is abstract, so we will never see it in the Xml file - just skip it.
					}
				}
			}
		}
		#endregion

		#region TryCreateMonikerInstanceImpls
		/// <summary>
		/// Attempts to create a ModelElement Moniker based on Xml content of type FormulaShape.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to locate resolve link references, report serialization messages, etc.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <param name="sourceRolePlayer">The element playing the role of the non-persisted RolePlayer.</param>
		/// <param name="relDomainClassId">Id of the non-persisted Relationship type from the element playing the role of the non-persisted RolePlayer.</param>
		/// <param name="partition">The Partion which is the intended Partition for the ModelElement represented by the Moniker to be created.</param>
		/// <returns>Either an instance of FormulaShape, or <see langword="null"/> if the instance cannot be created.</returns>
		/// <exception cref="ArgumentNullException"><i>serializationContext</i>, <i>reader</i>, <i>sourceRolePlayer</i> or <i>partition</i> is <see langword="null"/>.</exception>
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
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo type = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out type) && type != null)
					{
						FormulaShapeSerializerBase ser = serializationContext.Directory.GetSerializer(type.Id) as FormulaShapeSerializerBase;
						Debug.Assert(ser != null, "Cannot find serializer for " + type.Name + "!");
						moniker = ser.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a Moniker of type FormulaShape based upon the content of the Xml provided.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to locate resolve link references, report serialization messages, etc.</param>
		/// <param name="reader">An XmlReader.</param>
		/// <param name="sourceRolePlayer">The element playing the role of the non-persisted RolePlayer.</param>
		/// <param name="relDomainClassId">Id of the non-persisted Relationship type from the element playing the role of the non-persisted RolePlayer.</param>
		/// <param name="partition">The Partion which is the intended Partition for the ModelElement represented by the Moniker to be created.</param>
		/// <returns>An ModelElement Moniker of type FormulaShape.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute is read through the helper, which is given the source role player as
			// context, rather than straight from the reader.
			string idString = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(idString))
			{
				// A reference without an Id is reported and yields no moniker; the relationship it
				// belongs to is then not resolved.
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// does it have a guid Id?
					Guid id = new Guid(idString);
					// The parsed Guid is rewritten in "D" form: 36 characters, lowercase hex,
					// hyphens, no braces. That way a reference written as "{...}" or in uppercase
					// gets the same key text that CalculateQualifiedName produces when writing.
					idString = id.ToString("D", CultureInfo.CurrentCulture);
					// The key pairs the id with the relationship and the FormulaShape class id,
					// and the store resolves the target from that key later.
					Moniker moniker = new Moniker(new MonikerKey(idString, relDomainClassId, FormulaShapeBase.DomainClassId, partition.Store), partition.Store);
					// The file location, plus the line and column when the reader supplies them,
					// let an unresolved moniker be reported at the reference itself.
					moniker.Location = serializationContext.Location;
					IXmlLineInfo lineInfo = reader as IXmlLineInfo;
					if (lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					return moniker;
				}
				catch (FormatException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
					return null;
				}
				catch (OverflowException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
					return null;
				}
			}
		}
		#endregion

		#region TryCreateMonikerInstanceImpl Helpers
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FormulaShapeBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> descendants = domainClassInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo type in descendants)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(type.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// A duplicate moniker tag asserts in debug builds and makes Add throw
							// in all builds.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, type);
						}
					}
				}
			}
		}
		#endregion

		#region WriteMonikerImpls
		/// <summary>
		/// Serialize an instance of type FormulaShape to the Xml stream as a Moniker.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to locate resolve link references, report serialization messages, etc.</param>
		/// <param name="element">An instance of FormulaShape.</param>
		/// <param name="writer">An XmlWriter.</param>
		/// <param name="sourceRolePlayer">The element playing the role of the non-persisted RolePlayer.</param>
		/// <param name="relSerializer">The DomainRelationshipXmlSerializer used to serialized the relationship for <i>sourceRolePlayer</i> to <i>element</i>.</param>
		/// <exception cref="SerializationException">When an error occurred that aborted the serialization.</exception>
		/// <exception cref="ArgumentNullException"><i>serializationContext</i>, <i>element</i>, <i>writer</i> or <i>relSerializer</i> is <see langword="null"/>.</exception>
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

			// The value written here is the same "D" form Guid that CreateMonikerInstance
			// rebuilds, so a written reference reads back to the same key.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			// A reference is written as an empty moniker element that carries only the Id
			// attribute.
			writer.WriteStartElement(this.MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		#endregion

		#region WriteImpls

		/// <summary>
		/// Serialize an instance of FormulaShape to the Xml stream.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to locate resolve link references, report serialization messages, etc.</param>
		/// <param name="element">An instance of FormulaShape.</param>
		/// <param name="writer">An XmlWriter.</param>
		/// <param name="rootElementSettings">An object containing information necessary to write Xml for a middle-level element of a serialized document. If <see langword="null"/>, this element will be written as a root-level element.</param>
		/// <exception cref="SerializationException">When an error occurred that aborted the serialization.</exception>
		/// <exception cref="ArgumentNullException"><i>serializationContext</i>, <i>element</i> or <i>writer</i> is <see langword="null"/>.</exception>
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

			// The schema namespace and the domain model namespace declarations are written only
			// when this shape is the document root.
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
				writer.WriteStartElement(this.XmlTagName);

			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Id is written before the other attributes in "D" form, matching the moniker text so
			// that references to this shape resolve on load.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root-level element. Nested shapes write attributes
			// and children only.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// After a failure, children are skipped, but the end tag is still written so the XML
			// stays well formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize the child elements of the <i>element</i> provided.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext used to locate resolve link references, report serialization messages, etc.</param>
		/// <param name="element">An element which can have child model elements.</param>
		/// <param name="writer">An XmlWriter.</param>
		/// <exception cref="SerializationException">When an error occurred writing the contained elements.</exception>
		/// <exception cref="ArgumentNullException"><i>serializationContext</i>, <i>element</i> or <i>writer</i> is <see langword="null"/>.</exception>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion

		#region CalculateMonikerAttribute

		/// <summary>
		/// Calculate a value for the Moniker attribute of this instance.
		/// </summary>
		/// <param name="directory">A DomainXmlSerializerDirectory used for resolving references.</param>
		/// <param name="element">An ModelElement of type FormulaShape for whom to calculate a Moniker attribute value.</param>
		/// <returns>A <see cref="string"/> containing the Moniker value.</returns>
		/// <exception cref="ArgumentNullException"><i>element</i> or <i>directory</i> is <see langword="null"/>.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// Passing an element that is not a FormulaShape trips the assert in debug builds. In
			// release builds the cast yields null, and reading Id then throws
			// NullReferenceException.
			FormulaShape instance = element as FormulaShape;
			Debug.Assert(instance != null, "Expecting an instance of FormulaShape!");
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Calculate the Xml required to uniquely identify a Moniker instead of an instance of type FormulaShape.
		/// </summary>
		/// <param name="directory">A DomainXmlSerializerDirectory used for resolving references.</param>
		/// <param name="element">An ModelElement of type FormulaShape for whom to calculate a Moniker attribute value.</param>
		/// <returns>A <see cref="string"/> containing the Moniker value, or the empty
		/// string if instances of FormulaShape cannot be identified solely using monikers.</returns>
		/// <exception cref="ArgumentNullException"><i>element</i> or <i>directory</i> is <see langword="null"/>.</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// An empty qualifier means the moniker holds only the Id. Each shape has its own Guid,
			// so there is no shared qualifying prefix.
			return string.Empty;	// instances of FormulaShape cannot uniquely identified using a moniker because the Id differs on each instance.
		}
		#endregion
		#endregion
	}
}

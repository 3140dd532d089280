/*
 * Reads and writes EventShape model elements as XML, along with references to them as moniker
 * elements keyed by their Guid. On load, TryCreateInstance and TryCreateMonikerInstance look at
 * the current tag: the class's own tag is handled here, and any other tag is looked up in one of
 * two lazily built tables of descendant domain classes and handed to that class's serializer. Read
 * then fills the created element from attributes, extensions and child elements, and leaves the
 * reader past the element. On save, Write emits the element with its Id, and WriteMoniker emits a
 * reference whose Guid text has the form CreateMonikerInstance produces, so a saved reference
 * reloads to the same key. Reset clears the tables these lookups share.
 */
namespace ValraLix.Flow.HardwareDescription
{

	using System;

	using System.Collections.Generic;

	using System.Globalization;



	public abstract class EventShapeSerializerBase : global::ValraLix.Flow.HardwareDescription.PortShapeSerializer

	{

		/// <summary>
		/// Maps the XML tag of each non-abstract descendant of the EventShape domain class to its
		/// class info; it stays null until TryCreateInstance first meets a tag other than
		/// "eventShape", and is then filled once.
		/// </summary>
		private Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Maps the moniker tag of each descendant class, abstract ones included, to its class
		/// info; it stays null until TryCreateMonikerInstance meets a tag other than
		/// "eventShapeMoniker".
		/// </summary>
		private Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;



		/// <summary>
		/// Drops both lookup tables, so the next unmatched tag rebuilds them from the domain data
		/// directory and serializer directory in use at that time.
		/// </summary>
		public override void Reset()

		{
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}



		/// <summary>Get the XML Tag Name for Xml Elements of this type.</summary>

		public override string XmlTagName

		{
			[global::System.Diagnostics.DebuggerStepThrough]

			get

			{
				// Compared with reader.LocalName in TryCreateInstance and written as the start tag
				// by Write.
				return "eventShape";
			}

		}



		/// <summary>Get the XML Tag Name for Xml Moniker Elements of this type.</summary>

		public override string MonikerTagName

		{
			[global::System.Diagnostics.DebuggerStepThrough]

			get

			{
				// Compared with the local name in TryCreateMonikerInstance and written as the
				// element name by WriteMoniker.
				return "eventShapeMoniker";
			}

		}



		/// <summary>Get the attribute name of the property that represents monikers.</summary>

		public override string MonikerAttributeName

		{
			[global::System.Diagnostics.DebuggerStepThrough]

			get

			{
				// Names the attribute that carries the referenced element's Guid in a moniker
				// element; CreateMonikerInstance reads it and WriteMoniker writes it.
				return "Guid";
			}

		}



		/// <summary>Read attributes, elements and extensions of the specified 

		/// element from the specified Xml.</summary>

		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)

		{
			// Each argument is checked twice: the assertion stops debug builds, and the exception
			// still guards release builds.
			global::System.Diagnostics.Debug.Assert(serializationContext != null);

			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(element != null);

			if (element == null) throw new global::System.ArgumentNullException("element");

			global::System.Diagnostics.Debug.Assert(reader != null);

			if (reader == null) throw new global::System.ArgumentNullException("reader");

			

			// Read the attributes first.

			this.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// When reading attributes has flagged a failure, no child content is read; the final
			// Skip still moves the reader past the whole element so the caller can go on.
			if (!serializationContext.Result.Failed)

			{

				// A self-closing element such as <eventShape Id="..."/> has no children, so only
				// the final Skip runs.
				if (!reader.IsEmptyElement)

				{

					// Skip off the EventShape start element.

					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);



					// Read the extensions.

					global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);



					// Read the elements.

					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))

					{

						// ReadElements consumes the children it recognizes and stops on the first
						// one it does not.
						ReadElements(serializationContext, element, reader);

						// If the reader is still on an element after ReadElements, that child is
						// unknown; reporting and skipping it lets the loop advance instead of
						// stopping on the same node forever.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))

						{

							global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							// Skip off the child element.

							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);

						}

					}

				}

			}



			// Skip off the root level element.

			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);

		}



		/// <summary>Read the elements of the specified element from the specified Xml.</summary>

		protected override void ReadElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)

		{
			// EventShape adds no child elements of its own, so reading children is left wholly to
			// the base serializer.
			base.ReadElements(serializationContext, element, reader);
			
		}


		/// <summary>Try to create an instance of an element from the specified Xml.</summary>

		/// <remarks>This method will return null if it fails to create the element.</remarks>

		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)

		{

			global::System.Diagnostics.Debug.Assert(serializationContext != null);

			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(reader != null);

			if (reader == null) throw new global::System.ArgumentNullException("reader");

			global::System.Diagnostics.Debug.Assert(partition != null);

			if (partition == null) throw new global::System.ArgumentNullException("partition");



			// Stays null, and the reader does not move, when the context has failed, the reader is
			// at end of file or not on an element, or the tag is unknown.
			global::Microsoft.VisualStudio.Modeling.ModelElement elementInstance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))

			{

				string localName = reader.LocalName;

				// The tag "eventShape" creates the element here; any other tag may belong to a
				// descendant class.
				if (String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)

				{

					// Get the name from the reader.

					// Get the class info from DomainModelInfo and create intance.

					elementInstance = CreateInstance(serializationContext, reader, partition);

				}

				else

				{

					// The table is built on first need because it requires the partition's domain
					// data directory.
					if (this.derivedClasses == null)

					{

						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					}

					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);



					global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;

					// A tag with no entry leaves elementInstance null, so the caller gets no
					// element for it.
					if (this.derivedClasses.TryGetValue(localName, out classInfo) && (classInfo != null))

					{

						// The descendant's own serializer creates the instance, so its concrete
						// class is the one constructed; the cast assumes that serializer derives
						// from this base.
						global::ValraLix.Flow.HardwareDescription.EventShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as global::ValraLix.Flow.HardwareDescription.EventShapeSerializerBase;

						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");



						elementInstance = serializer.CreateInstance(serializationContext, reader, partition);

					}

				}

			}

			return elementInstance;

		}

		/// <summary>
		/// Creates an EventShape whose Id is taken from the Id attribute, so references to that
		/// Guid elsewhere in the file can resolve to it; GetAttribute leaves the reader on the
		/// start element.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)

		{

			string idValue = reader.GetAttribute("Id");

			Guid id;

			global::Microsoft.VisualStudio.Modeling.ModelElement elementInstance = null;
			
			try

			{

				// A missing or empty Id gets a fresh Guid and a MissingId message, so the element
				// still loads, but under an identity that no existing reference can name.
				if (String.IsNullOrEmpty(idValue))

				{

					// The ID is missing.  Create an Id and issue a message.

					id = Guid.NewGuid();

					global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);

				}

				else

				{

					// The ID is present.

					id = new Guid(idValue);

				}

				

				// Class info also includes base class properties.

				elementInstance = new global::ValraLix.Flow.HardwareDescription.EventShape(partition, new global::Microsoft.VisualStudio.Modeling.PropertyAssignment[]{new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id)});

			}

			catch (ArgumentNullException)

			{

				// Each of the three handlers reports the Id text as an invalid Guid and returns
				// null, so no element is created for this XML.
				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);

				elementInstance = null;

			}

			catch (FormatException)

			{

				// For example, Id="abc" is not Guid text, so parsing it ends here.
				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);

				elementInstance = null;

			}

			catch (OverflowException)

			{

				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);

				elementInstance = null;

			}

			return elementInstance;

		}



		/// <summary>
		/// Fills derivedClasses from every descendant of the EventShape domain class. A class is
		/// entered only if its implementation is concrete, it has a registered serializer and its
		/// tag is not empty, because only such classes can be created from a tag.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)

		{

			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);

			// Keys are compared with current-culture rules, the same rules TryCreateInstance uses
			// for its own tag.
			this.derivedClasses = new Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);



			global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.EventShapeBase.DomainClassId);

			global::System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// AllDescendants includes indirect subclasses as well, so the tag of a grandchild
			// class also dispatches.
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = classInfo.AllDescendants;

			if (derivedClasses != null)

			{

				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)

				{

					global::System.Type implementationClass = derivedClass.ImplementationClass;

					// Abstract classes cannot be instantiated, so their tags are left out and
					// TryCreateInstance returns null for them.
					if (!implementationClass.IsAbstract)

					{

						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

						if (serializer != null)

						{

							string XmlElementName = serializer.XmlTagName;

							if (!String.IsNullOrEmpty(XmlElementName))

							{

								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(XmlElementName));

								// Dictionary.Add throws ArgumentException on a repeated key, so
								// two descendants that share a tag stop the table build even in
								// release builds, where the assertion above is absent.
								this.derivedClasses.Add(XmlElementName, derivedClass);

							}

						}

					}

				}

			}

		}



		/// <summary>
		/// Creates a moniker from a reference element: "eventShapeMoniker" is handled here, and any
		/// other tag is dispatched through derivedClassMonikers to a descendant's serializer. It
		/// returns null under the same conditions as TryCreateInstance.
		/// </summary>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader,

			global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)

		{

			global::System.Diagnostics.Debug.Assert(serializationContext != null);

			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(reader != null);

			if (reader == null) throw new global::System.ArgumentNullException("reader");

			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);

			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");

			global::System.Diagnostics.Debug.Assert(partition != null);

			if (partition == null) throw new global::System.ArgumentNullException("partition");



			global::Microsoft.VisualStudio.Modeling.Moniker monikerInstance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == global::System.Xml.XmlNodeType.Element))

			{

				string localName = reader.LocalName;

				if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)

				{

					monikerInstance = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);

				}

				else

				{

					// Built lazily, like the element table, from the partition's domain data
					// directory.
					if (this.derivedClassMonikers == null)

					{

						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					}

					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);



					global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = null;

					if (this.derivedClassMonikers.TryGetValue(localName, out classInfo) && (classInfo != null))

					{

						// The descendant's serializer builds the moniker; the cast assumes that
						// serializer derives from this base.
						global::ValraLix.Flow.HardwareDescription.EventShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as global::ValraLix.Flow.HardwareDescription.EventShapeSerializerBase;

						global::System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");

						monikerInstance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);

					}

				}

			}

			return monikerInstance;

		}



		/// <summary>
		/// Turns the Guid attribute into a moniker whose key combines the normalized Guid text, the
		/// relationship id and the EventShape class id.
		/// </summary>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext,

			global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId,

			global::Microsoft.VisualStudio.Modeling.Partition partition)

		{

			string monikerValue = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);

			// A missing or empty Guid attribute produces a MissingMoniker message and null, so
			// this reference is dropped.
			if (String.IsNullOrEmpty(monikerValue))

			{

				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);

				return null;

			}



			try

			{

				Guid id = new global::System.Guid(monikerValue);

				// Normalizes the text to the "D" form that CalculateQualifiedName writes. For
				// example, "{0F8FAD5B-D9CB-469F-A165-70867728950E}" becomes
				// "0f8fad5b-d9cb-469f-a165-70867728950e", so differently written forms of one Guid
				// give the same key.
				monikerValue = id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);



				global::Microsoft.VisualStudio.Modeling.Moniker moniker = new global::Microsoft.VisualStudio.Modeling.Moniker(new global::Microsoft.VisualStudio.Modeling.MonikerKey(monikerValue, relDomainClassId, global::ValraLix.Flow.HardwareDescription.EventShapeBase.DomainClassId, partition.Store), partition.Store);



				// Records on the moniker the file where the reference appeared.
				moniker.Location = serializationContext.Location;

				// Readers that do not implement IXmlLineInfo leave Line and Column unset.
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;

				if (lineInfo != null)

				{

					moniker.Line = lineInfo.LineNumber;

					moniker.Column = lineInfo.LinePosition;

				}

				return moniker;

			}

			catch (FormatException)

			{

				// Guid text that cannot be parsed is reported against the Guid attribute, and the
				// reference is dropped by returning null.
				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerValue);

				return null;

			}

			catch (OverflowException)

			{

				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), monikerValue);

				return null;

			}

		}



		/// <summary>
		/// Unlike ConstructDerivedClassesLookupTable, this method applies no abstract-class check:
		/// any descendant with a serializer and a non-empty moniker tag is entered.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)

		{

			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);

			this.derivedClassMonikers = new Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);



			global::Microsoft.VisualStudio.Modeling.DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.HardwareDescription.EventShapeBase.DomainClassId);

			global::System.Diagnostics.Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = classInfo.AllDescendants;

			if (derivedClasses != null)

			{

				foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)

				{

					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

					if (serializer != null)

					{

						string monikerTag = serializer.MonikerTagName;

						if (!String.IsNullOrEmpty(monikerTag))

						{

							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTag));

							// Add throws on a repeated moniker tag, just as it does in the element
							// table.
							this.derivedClassMonikers.Add(monikerTag, derivedClass);

						}

					}

				}

			}

		}



		/// <summary>
		/// Writes a reference such as &lt;eventShapeMoniker Guid="0f8fad5b-..."/&gt;, where the
		/// Guid value comes from CalculateQualifiedName in the same "D" form that
		/// CreateMonikerInstance normalizes to.
		/// </summary>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element,

			global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)

		{

			global::System.Diagnostics.Debug.Assert(serializationContext != null);

			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(element != null);

			if (element == null) throw new global::System.ArgumentNullException("element");

			global::System.Diagnostics.Debug.Assert(writer != null);

			if (writer == null) throw new global::System.ArgumentNullException("writer");

			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);

			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");

			global::System.Diagnostics.Debug.Assert(relSerializer != null);

			if (relSerializer == null) throw new global::System.ArgumentNullException("relSerializer");



			// The element must be an EventShape, because CalculateQualifiedName casts it to one.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);

			global::System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(qualifiedName));



			writer.WriteStartElement(this.MonikerTagName);

			global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);



			// Write the end tag.

			writer.WriteEndElement();

		}



		/// <summary>Write a DomainModel instance to Xml.</summary>

		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)

		{

			global::System.Diagnostics.Debug.Assert(serializationContext != null);

			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(element != null);

			if (element == null) throw new global::System.ArgumentNullException("element");

			global::System.Diagnostics.Debug.Assert(writer != null);

			if (writer == null) throw new global::System.ArgumentNullException("writer");



			// Check if we want to write a root element.

			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))

			{

				// Write the namespace. This is essential for the root element and has an implied xmlns definition.

				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Write custom and extended namespaces.

				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);

			}

			else

			{

				// Without settings or a target namespace, the tag is written with no namespace
				// argument.
				writer.WriteStartElement(this.XmlTagName);

			}



			// Write the version of the DslDefinition that this element is written against.

			if (rootElementSettings != null && rootElementSettings.Version != null)

				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));



			// Write the Id of the root element.

			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));



			// Write the XML Attributes.

			this.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when rootElementSettings is given, which is the
			// root-element case.
			if (rootElementSettings != null && !serializationContext.Result.Failed)

			{

				// Write the DomainModel Extension, if we're the root element.

				global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);

			}



			// Write output required by elements.

			if (!serializationContext.Result.Failed)

			{

				// Children are written only while the context has not failed.
				WriteElements(serializationContext, element, writer);

			}



			// Write the end tag.

			writer.WriteEndElement();

		}



		/// <summary>Write the elements of this element instance to Xml.</summary>

		protected override void WriteElements(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)

		{

			// As with ReadElements, writing children is left to the base serializer.
			base.WriteElements(serializationContext, element, writer);

		}



		/// <summary>Calculate a qualified name string that can uniquely identify this element.</summary>

		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)

		{

			global::System.Diagnostics.Debug.Assert(directory != null);

			if (directory == null) throw new global::System.ArgumentNullException("directory");

			global::System.Diagnostics.Debug.Assert(element != null);

			if (element == null) throw new global::System.ArgumentNullException("element");



			// The element is expected to be an EventShape; the result is its Id in "D" form, which
			// is lowercase hex groups split by hyphens, with no braces.
			global::ValraLix.Flow.HardwareDescription.EventShape eventShapeInstance = element as global::ValraLix.Flow.HardwareDescription.EventShape;

			global::System.Diagnostics.Debug.Assert(eventShapeInstance != null, "Expecting an instance of EventShape!");



			return eventShapeInstance.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);

		}



		// Code for manipulating monikers.

		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)

		{

			global::System.Diagnostics.Debug.Assert(directory != null);

			if (directory == null) throw new global::System.ArgumentNullException("directory");

			global::System.Diagnostics.Debug.Assert(element != null);

			if (element == null) throw new global::System.ArgumentNullException("element");



			// An empty qualifier means the moniker is not scoped by any container name, so the
			// Guid alone identifies the element.
			return string.Empty;

		}

	}
}

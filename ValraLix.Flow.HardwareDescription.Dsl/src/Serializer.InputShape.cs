using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
	#region InputShapeSerializerBase class

	/// <summary>
	/// DomainModel serializer for domain class InputShape.
	/// </summary>
	[CLSCompliant(false)]
	public abstract class InputShapeSerializerBase : PortShapeSerializer
	{
		#region Member variables

		private Dictionary<string /* tag */, DomainClassInfo> derivedClasses;
		private Dictionary<string /* tag */, DomainClassInfo> derivedClassMonikers;

		#endregion // Member variables

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		protected InputShapeSerializerBase()
		{
		}

		#endregion // Constructor

		#region Overriden methods

		/// <summary>
		/// Reset any cached data.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are cleared along with the base state so that they are rebuilt
			// against the next domain data directory, not one left over from an earlier load.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion // Overriden methods

		#region DomainClassXmlSerializer Members

		/// <summary>
		/// Get the XML tag name this domain class serializes / deserializes.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "inputShape";
			}
		}

		/// <summary>
		/// Get the XML tag name the moniker of this type serializes / deserializes.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "inputShapeMoniker";
			}
		}

		/// <summary>
		/// Get the XML attribute name this type use to serialize ID qualifier of the moniker.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		/// <summary>
		/// Read XML data element into domain model.  This is typically called in response to
		/// DomainRoleXmlSerializer reading an XML element.  This will read all of XML and
		/// return with the reader on the last Node since this class handles both elements and 
		/// root elements.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="reader">XmlReader.</param>
		/// <param name="element">Element to initialize.</param>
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

			// Domain properties stored as XML attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Once the context has failed, children are not read, but the closing Skip below still
			// runs so the reader position stays consistent for the caller.
			if (!serializationContext.Result.Failed) // Error in read?
			{
				if (!reader.IsEmptyElement) // element with child
				{
					SerializationUtilities.SkipToFirstChild(reader);

					// Extended Properties
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read child elements
					while (!serializationContext.Result.Failed && !reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						// ReadElements consumes only the child elements it recognises and stops on
						// the first one it doesn't, which is why the following check treats a
						// remaining element as unknown.
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							// Unknown element
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unknown element keeps the loop moving; without it the
							// same unexpected element would be seen again on every pass and the
							// loop would never end.
							SerializationUtilities.Skip(reader); // skip unknown element and its children
						}
					}
				}
			}
			// Always skipping here leaves the reader past this element's end tag, even when the
			// read failed or the element was empty, so the caller's loop moves on to the next
			// sibling instead of re-reading this one.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Deserialize elements of this type. 
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">Element to initialize.</param>
		/// <param name="reader">XmlReader.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Instantiate a new instance of this DomainClass in the specified 
		/// partition.
		/// </summary>
		/// <param name="serializationContext">
		/// A serialization context that the archive can use to
		/// report warnings and errors.
		/// </param>
		/// <param name="reader">An XML reader with the archived data.</param>
		/// <param name="partition">A partition within a store to create the elements in.</param>
		/// <returns>The newly created ModelElement, or null if the element could not be created.</returns>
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

			ModelElement rootElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// This is the type we handle. Create an instance.
					rootElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The tag table is built lazily on first use against the partition's domain
					// data, and it stays cached until Reset clears it.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClass = null;
					// A tag that matches neither this class nor any known descendant leaves the
					// result null; the caller decides how to report that.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// This is a derived type. Initialize the reader and call on
						// the derived class's serializer to instantiate the element.
                        InputShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InputShapeSerializerBase;

                        Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						// Only CreateInstance is called on the derived serializer, not
						// TryCreateInstance, so this lookup is never repeated down the hierarchy.
						rootElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return rootElement;
		}

		/// <summary>
		/// Create new instance but defer reading children until Read is called.
		/// </summary>
		/// <param name="serializationContext">
		/// A serialization context that the archive can use to
		/// report warnings and errors.
		/// </param>
		/// <param name="reader">An XML reader with the archived data.</param>
		/// <param name="partition">A partition within a store to create the elements in.</param>
		/// <returns>The newly created ModelElement, or null if the element could not be created.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string elementIdString = reader.GetAttribute("Id"/*NO LOC*/);
			Guid elementId;
			ModelElement result = null;
			try
			{
				// A missing or empty Id does not fail the load: a fresh Guid is generated and a
				// warning is reported, so the shape is still created, but any reference to its old
				// identity will not resolve.
				if (String.IsNullOrEmpty(elementIdString))
				{
					elementId = Guid.NewGuid();
					HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					elementId = new Guid(elementIdString);
				}
				// The element is created with the Id from the file so that monikers written
				// elsewhere in the file, which carry the same Guid string, resolve back to this
				// instance.
				result = new InputShape(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId));
			}
			catch (ArgumentNullException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), elementIdString);
			}
			catch (FormatException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), elementIdString);
			}
			catch (OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), elementIdString);
			}
			return result;
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// The comparer is culture-sensitive to match the string.Compare used for the direct
			// tag check in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(InputShapeBase.DomainClassId);
			Debug.Assert(thisClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendents = thisClass.AllDescendants;
			if (allDescendents != null)
			{
				foreach (DomainClassInfo descendentClass in allDescendents)
				{
					Type descendentType = descendentClass.ImplementationClass;
					// Abstract descendants are left out because no element can be created for
					// them, so their tags could never appear as instances.
					if ( !descendentType.IsAbstract )
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendentClass.Id);
						if ( serializer != null )
						{
							string descendentTag = serializer.XmlTagName;
							if( !String.IsNullOrEmpty(descendentTag) )
							{
								// Two descendants that share a tag would make Add throw, so every
								// derived serializer needs a distinct XmlTagName.
								Debug.Assert(!derivedClasses.ContainsKey(descendentTag));
								this.derivedClasses.Add(descendentTag, descendentClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Instantiate a new Moniker from the reader.
		/// </summary>
		/// <param name="serializationContext">
		/// A serialization context that the archive can use to
		/// report warnings and errors.
		/// </param>
		/// <param name="reader">An XML reader with the archived data.</param>
		/// <param name="sourceRolePlayer">The role player that should be used as the moniker's source role player in the created instance.</param>
		/// <param name="relDomainClassId">The ID of the relationship that is to be created with the Moniker.</param>
		/// <param name="partition">A partition within a store to create the elements in.</param>
		/// <returns>The newly created Moniker, or null if the Moniker could not be created.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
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

			Moniker result = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// This is the type we handle. Create an instance.
					result = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// This is a derived type. Initialize the reader and call on
						// the derived class's serializer to instantiate the moniker.
                        InputShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as InputShapeSerializerBase;

						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						result = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Instantiate a new Moniker from the reader.
		/// </summary>
		/// <param name="serializationContext">
		/// A serialization context that the archive can use to
		/// report warnings and errors.
		/// </param>
		/// <param name="reader">An XML reader with the archived data.</param>
		/// <param name="sourceRolePlayer">The role player that should be used as the moniker's source role player in the created instance.</param>
		/// <param name="relDomainClassId">The ID of the relationship that is to be created with the Moniker.</param>
		/// <param name="partition">A partition within a store to create the elements in.</param>
		/// <returns>The newly created Moniker, or null if the Moniker could not be created.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, System.Guid relDomainClassId, Partition partition)
		{
			string idString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// An empty or missing reference attribute is reported and the method returns null
			// rather than throwing, so loading continues.
			if (string.IsNullOrEmpty(idString))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					Guid idOfElementReferredTo = new Guid(idString);
					// Parsing and then re-formatting the Id in "D" form normalises it, so a
					// reference written as "{...}" or in upper case produces the same key that
					// CalculateQualifiedName yields for the target.
					idString = idOfElementReferredTo.ToString("D", CultureInfo.CurrentCulture);
					// The key is built with InputShapeBase's class id rather than the derived
					// class, so monikers for derived shapes resolve within the same space as
					// base-class ones.
					Moniker result = new Moniker(new MonikerKey(idString, relDomainClassId, InputShapeBase.DomainClassId, partition.Store), partition.Store);
					result.Location = serializationContext.Location;
					// Line and column are recorded only when the reader exposes position
					// information, so that an unresolved reference can be reported at its place in
					// the file.
					IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
					if (xmlLineInfo != null)
					{
						result.Line = xmlLineInfo.LineNumber;
						result.Column = xmlLineInfo.LinePosition;
					}
					return result;
				}
				catch (FormatException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
					return null;
				}
				catch (OverflowException)
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idString);
					return null;
				}
			}
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo thisClass = domainDataDirectory.GetDomainClass(InputShapeBase.DomainClassId);
			Debug.Assert(thisClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDescendents = thisClass.AllDescendants;
			if (allDescendents != null)
			{
				// Unlike the element table, abstract descendants are kept here, since a reference
				// may name a shape by an abstract type's moniker tag.
				foreach (DomainClassInfo descendentClass in allDescendents)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendentClass.Id);
					if (serializer != null)
					{
						string descendentMonikerTag = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(descendentMonikerTag))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(descendentMonikerTag));
							this.derivedClassMonikers.Add(descendentMonikerTag, descendentClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write an element of this type as a Moniker. 
		/// </summary>
		/// <param name="serializationContext">
		/// A serialization context that the writer can use to
		/// report warnings and errors.
		/// </param>
		/// <param name="element">Element to serialize.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="sourceRolePlayer">Moniker source rope player.</param>
		/// <param name="relSerializer">Relationship XML serializer.</param>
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

			string idString = CalculateQualifiedName(serializationContext.Directory, element);
			// Write and CalculateQualifiedName both use the "D" Guid form, so a reference always
			// matches the Id attribute written on the shape itself.
			Debug.Assert(!string.IsNullOrEmpty(idString));

			writer.WriteStartElement(this.MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, idString);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write ModelElement to XmlWriter. 
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter.</param>
		/// <param name="rootElementSettings"> Settings to use when writing as root.  
		/// Null if this element is not a root element.</param>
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

			// Open this element
			// If we want to set a target namespace then we need to open the tag
			// with a namespace and also call WriteDomainModelNamespaces to handle the rest of the 
			// models and the extension types
			if (rootElementSettings != null &&
				!String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// With a target namespace, the namespaces of the other domain models are also
				// declared on this root so that nested elements can use them.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Write the version element for a root element
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(/*MinorRevisionAndBuild*/4));

			// Write Id as an attribute.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			// Domain properties are written as attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extended properties are also written as attributes
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write child elements
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			// End this element
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialize elements.The default implementation is empty.
		/// </summary>
		/// <param name="serializationContext">Serialization Context.</param>
		/// <param name="element">ModelElement to serialize.</param>
		/// <param name="writer">XmlWriter.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// Calculate the qualified name for  this ModelElement.  
		/// </summary>
		/// <param name="directory">DomainDataDirectory containing the domain class.</param>
		/// <param name="element">ModelElement to calculate.</param>
		/// <returns>Qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			InputShape thisElement = element as InputShape;
			Debug.Assert(thisElement != null, "Expecting an instance of InputShape!");
			// The Guid itself serves as the qualified name; for a non-InputShape element the cast
			// yields null and this line throws.
			return thisElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Get the string used as the pre-qualifier of the moniker.
		/// </summary>
		/// <param name="directory">DomainDataDirectory containing the domain class.</param>
		/// <param name="element">ModelElement to calculate.</param>
		/// <returns>The qualifier string.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			// The qualifier is always empty because the Guid alone identifies the shape; no parent
			// path is needed.
			return String.Empty;
		}
		#endregion // DomainClassXmlSerializer Members
	}

	#endregion // InputShapeSerializerBase class

    #region InputShapeSerializer class

    /// <summary>
    /// DomainModel serializer for domain class InputShape.
    /// </summary>
    [CLSCompliant(false)]
    public class InputShapeSerializer : InputShapeSerializerBase
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public InputShapeSerializer()
            : base()
        {
        }

        #endregion // Constructor
    }

    #endregion // InputShapeSerializer class
}

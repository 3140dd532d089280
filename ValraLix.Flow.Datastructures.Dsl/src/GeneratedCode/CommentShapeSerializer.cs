using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	#region Serializer classes
	
	/// <summary>
	/// <para>Serializes and deserializes instances of CommentShape.</para>
	/// <para>This class is the start point for (de)serializing an instance of this class and all other instances that this instance references directly or indirectly, excluding other root elements.</para>
	/// <para>This class cannot be marked as sealed because it is used as a base class for derived domain classes.</para>
	/// </summary>
	[CLSCompliant(true)]
	public partial class CommentShapeSerializer : ValraLix.Flow.Datastructures.CommentShapeSerializerBase
	{
		/// <summary>
		/// The default constructor.
		/// </summary>
		public CommentShapeSerializer()
			: base()
		{
		}
	}
	
	/// <summary>
	/// This class is the start point for (de)serializing an instance of CommentShape and all other instances that this instance references directly or indirectly, excluding other root elements.
	/// This type cannot be marked as sealed because it is used as a base class for derived domain classes.
	/// </summary>
	public abstract partial class CommentShapeSerializerBase : Microsoft.VisualStudio.Modeling.Diagrams.NodeShapeSerializer
	{
		#region Fields
		/// <summary>
		/// The Dictionary that maps xml tag names to domain class descriptors for this type and its concrete derived types.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		
		/// <summary>
		/// The Dictionary that maps xml tag names to domain class descriptors for this type and its concrete derived types.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Fields
		#region Constructors
		
		/// <summary>
		/// The default constructor.
		/// </summary>
		protected CommentShapeSerializerBase()
			: base()
		{
		}
		#endregion // Constructors
		#region Methods
		
		/// <summary>
		/// Resets all cached data cleanly.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing the cached tag tables forces them to be rebuilt on next use, for example
			// after the serializer directory has changed.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#region Serialization Members
		
		/// <summary>
		/// Computes the element tag name, possibly with a namespace.
		/// </summary>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This tag must differ from the tags of derived classes; the lookup tables assume
				// tags are unique.
				return "commentShape";
			}
		}
		
		/// <summary>
		/// Computes the element moniker tag name, possibly with a namespace.
		/// </summary>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "commentShapeMoniker";
			}
		}
		
		/// <summary>
		/// Computes the moniker attribute name, possibly with a namespace.
		/// </summary>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The same attribute name is used for the element's own Id and for references to
				// it.
				return "Id";
			}
		}
		
		/// <summary>
		/// Attempts to read an element from the provided XmlReader into the provided model at the provided partition.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="element">The ModelElement corresponding to the XmlReader's current element.</param>
		/// <param name="reader">The XmlReader.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert((serializationContext != null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert((element != null));
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert((reader != null));
			if (reader == null) throw new ArgumentNullException("reader");
			// Attributes are read before any child. A failure here leaves the children unread, but
			// the element is still skipped at the end.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Extension data is read first, directly after moving to the first child, so
					// it must come before the regular child elements in the file.
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Each pass lets ReadElements consume the children it knows. If the reader is
					// still on an element afterwards, that child is unknown; it is reported and
					// skipped, so the loop always advances and never spins on the same node.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs on every path, including failure and empty elements. It moves the reader
			// past this element, so the caller's reader stays positioned on the next sibling.
			SerializationUtilities.Skip(reader); // Skip the end element.
		}
		
		/// <summary>
		/// Reads the child elements.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="element">The ModelElement corresponding to the XmlReader's current element.</param>
		/// <param name="reader">The XmlReader.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		
		/// <summary>
		/// Attempts to create a new model element from the data contained in the provided XmlReader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="partition">The Partition in which to create the ModelElement.</param>
		/// <returns>A ModelElement instance that contains the data contained in the provided XmlReader if successful, and null otherwise.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert((serializationContext != null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert((reader != null));
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert((partition != null));
			if (partition == null) throw new ArgumentNullException("partition");
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTag = reader.LocalName;
				// An exact tag match is handled by this serializer. Any other tag is looked up
				// among concrete derived classes, so a subclass element is built by its own
				// serializer.
				if (string.Compare(xmlTag, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The lookup table is built lazily on first use and cached until Reset clears
					// it. It therefore reflects the domain classes and serializers known at first
					// use.
					if (this.derivedClasses == null) { this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory); }
					Debug.Assert((this.derivedClasses != null));
					DomainClassInfo domainClass = null;
					// A tag that matches neither this class nor a derived class yields null, which
					// tells the caller this serializer cannot create the element.
					if (this.derivedClasses.TryGetValue(xmlTag, out domainClass) && domainClass != null)
					{
						CommentShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ValraLix.Flow.Datastructures.CommentShapeSerializerBase;
						Debug.Assert((serializer != null), "Cannot find serializer for " + domainClass.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		
		/// <summary>
		/// Creates a new instance of the corresponding model element from the information provided in the XmlReader.  Attempts to recover gracefully from data errors.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="partition">The Partition in which to create the ModelElement.</param>
		/// <returns>A CommentShape instance that contains the data contained in the provided XmlReader.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Read Id
			Guid id;
			string idValue = reader.GetAttribute("Id");
			try
			{
				if (String.IsNullOrEmpty(idValue))
				{
					// With no Id the shape is still created under a fresh Guid so the load can
					// continue; the MissingId message below is what marks the load as faulty. The
					// file is never silently accepted.
					id = Guid.NewGuid(); // Assign a temporary id - this should trigger an error later in the load
	
					// The Id attribute is required - generate a load error
					DatastructuresSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Guid parsing throws FormatException for text that is not a Guid and
					// OverflowException for out-of-range parts. Both are caught below, reported as
					// an invalid Id, and the shape is dropped by returning null.
					id = new Guid(idValue);
				}
				return new CommentShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
				return null;
			}
			catch (FormatException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
				return null;
			}
			catch (OverflowException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
				return null;
			}
			#endregion
		}
		
		/// <summary>
		/// Prepares an internal mapping of xml tag names to their corresponding domain classes for this type and its derived types.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo modelRoot = domainDataDirectory.GetDomainClass(CommentShapeBase.DomainClassId);
			Debug.Assert(modelRoot != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> subClasses = modelRoot.AllDescendants;
			if (subClasses != null)
			{
				foreach (DomainClassInfo subClass in subClasses)
				{
					Type subClassImplementation = subClass.ImplementationClass;
					// Abstract classes are left out because an instance of them can never be
					// written, so their tag can never appear as an element.
					if (subClassImplementation.IsAbstract)
					{
						// It cannot occur in the stream.
						continue;
					}
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.XmlTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							// Two serializers sharing a tag name would make Add throw
							// ArgumentException in a release build; the assert only reports it in
							// debug builds.
							Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
							this.derivedClasses.Add(tagName, subClass);
						}
					}
				}
			}
		}
		#region Moniker serialization methods
		
		/// <summary>
		/// Attempts to create a new moniker element from the data contained in the provided XmlReader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="sourceRolePlayer">The model element on one end of the relationship. It does not have a role player proxy.</param>
		/// <param name="relDomainClassId">The id of the domain relationship we are recreating.</param>
		/// <param name="partition">The Partition in which to create the Moniker.</param>
		/// <returns>A Moniker that contains the data contained in the provided XmlReader if successful, and null otherwise</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert((serializationContext != null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert((reader != null));
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert((sourceRolePlayer != null));
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert((partition != null));
			if (partition == null) throw new ArgumentNullException("partition");
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string xmlTag = reader.LocalName;
				if (string.Compare(xmlTag, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (this.derivedClassMonikers == null) { this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory); }
					Debug.Assert((this.derivedClassMonikers != null));
					DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTag, out domainClass) && domainClass != null)
					{
						CommentShapeSerializerBase serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as ValraLix.Flow.Datastructures.CommentShapeSerializerBase;
						Debug.Assert((serializer != null), "Cannot find serializer for " + domainClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		
		/// <summary>
		/// Creates a new instance of the corresponding moniker element from the information provided in the XmlReader.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="reader">The XmlReader.</param>
		/// <param name="sourceRolePlayer">The model element on one end of the relationship. It does not have a role player proxy.</param>
		/// <param name="relDomainClassId">The id of the domain relationship we are recreating.</param>
		/// <param name="partition">The Partition in which to create the Moniker.</param>
		/// <returns>A Moniker that contains the data contained in the provided XmlReader.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string value = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty Id on a reference is reported as a missing moniker. Returning
			// null means no link is rebuilt for this reference.
			if (string.IsNullOrEmpty(value))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(value);
				// Canonicalize the Id
				value = id.ToString("D", CultureInfo.CurrentCulture);
				// The key combines the canonical id, the relationship being rebuilt and the
				// CommentShape class, all in the partition's store. The moniker is resolved
				// against loaded elements later, not here.
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, CommentShapeBase.DomainClassId, partition.Store), partition.Store);
				// Location, line and column are kept so that an unresolved reference can be
				// reported at its place in the file. Line info is only available when the reader
				// implements IXmlLineInfo.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo xmlInfo = reader as IXmlLineInfo;
				if (xmlInfo != null)
				{
					moniker.Line = xmlInfo.LineNumber;
					moniker.Column = xmlInfo.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), value);
				return null;
			}
			catch (OverflowException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), value);
				return null;
			}
		}
		
		/// <summary>
		/// Prepares an internal mapping of xml tag names to their corresponding domain classes for this type and its derived types.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo modelRoot = domainDataDirectory.GetDomainClass(CommentShapeBase.DomainClassId);
			Debug.Assert(modelRoot != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> subClasses = modelRoot.AllDescendants;
			if (subClasses != null)
			{
				// Unlike the element table, this one keeps abstract descendants, since a reference
				// is written by moniker tag and not by creating an instance.
				foreach (DomainClassInfo subClass in subClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(subClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							// As in the element table, a duplicate moniker tag makes Add throw
							// here.
							this.derivedClassMonikers.Add(tagName, subClass);
						}
					}
				}
			}
		}
		#endregion
		#region Write methods
		
		/// <summary>
		/// Writes the Moniker for the provided element to the provided XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="element">The element whose moniker is being serialized.</param>
		/// <param name="writer">The XmlWriter.</param>
		/// <param name="sourceRolePlayer">The model element on one end of the relationship. It does not have a role player proxy.</param>
		/// <param name="relSerializer">The serializer that is serializing the relationship that points to this Moniker.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert((serializationContext != null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert((element != null));
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert((writer != null));
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert((sourceRolePlayer != null));
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert((relSerializer != null));
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			string value = CalculateQualifiedName(serializationContext.Directory, element);
			// An empty value would produce a reference that can never resolve, because reading
			// treats an empty Id as missing.
			Debug.Assert(!String.IsNullOrEmpty(value));
			writer.WriteStartElement(this.MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, value);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Writes the provided instance and all elements that it references directly or indirectly to the provided xml writer.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="element">The ModelElement corresponding to the XmlWriter's current element.</param>
		/// <param name="writer">The XmlWriter.</param>
		/// <param name="rootElementSettings">Root element settings. If this item is a root element, provides the default namespace and the version stamp. If this is not a root element, this value is null.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert((serializationContext != null));
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert((element != null));
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert((writer != null));
			if (writer == null) throw new ArgumentNullException("writer");
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Only a root element carries the schema namespace and the domain model namespace
				// declarations; nested shapes inherit them.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written in "D" form. Readers and references depend on this matching
			// the form produced by CalculateQualifiedName.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are only written for a root element, and only while no earlier error has
			// occurred.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Children are skipped after a failure, but the end element below is still written so
			// that the XML stays well formed.
			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write child Elements.
		/// </summary>
		/// <param name="serializationContext">The SerializationContext.</param>
		/// <param name="element">The ModelElement corresponding to the XmlWriter's current element.</param>
		/// <param name="writer">The XmlWriter.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion
		#region Naming methods
		
		/// <summary>
		/// Calculates the qualified name of the instance that is being serialized.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory to use when serializing the element.</param>
		/// <param name="element">The ModelElement to be serialized.</param>
		/// <returns>The qualified name of the instance that is being serialized.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert((directory != null));
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert((element != null));
			if (element == null) throw new ArgumentNullException("element");
			CommentShape instance = element as CommentShape;
			Debug.Assert(instance != null, "Expecting an instance of CommentShape!");
			// The qualified name is the bare Guid, which is identical to the Id attribute written
			// by Write. A reference therefore matches its target by string equality.
			return instance.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Calculates the moniker qualifier of the moniker that is being (de)serialized.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory to use when serializing the element.</param>
		/// <param name="element">The ModelElement for which to compute the moniker.</param>
		/// <returns>The moniker qualifier of the instance that is being serialized.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert((directory != null));
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert((element != null));
			if (element == null) throw new ArgumentNullException("element");
			// No qualifier is used, so a reference is identified by the Guid alone within the
			// store.
			return String.Empty;
		}
		#endregion
		#endregion
		#endregion
	}
	#endregion // Serializer classes
}

#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// Class to serialize <see cref="T:ValraLix.Flow.HardwareDescription.InputField"/> instances.
	/// </summary>
	public class InputFieldSerializer : EnableableFieldBaseSerializer
	{
		#region Constructor
		/// <summary>
		/// InputFieldSerializer constructor.
		/// </summary>
		public InputFieldSerializer()
			: base()
		{
		}
		#endregion // Constructor

		#region Fields
		/// <summary>
		/// Maps the element tag of each concrete descendant class to its class info. It is built on
		/// first use and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag of each descendant class to its class info. Unlike the element
		/// table, abstract classes are not filtered out of this one.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Fields

		#region Methods

		/// <summary>
		/// Reset the serializer's caches when reading begins.
		/// </summary>
		public override void Reset()
		{
			// Clearing both tables makes the next read rebuild them from the current serializer
			// directory, so tags are not looked up in a table built for a different directory.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#region Serialization
		/// <summary>
		/// Xml tag name of the xml element containing an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		public override string XmlTagName
		{
			// Lets the debugger step over this getter instead of into it.
			[DebuggerStepThrough]
			get { return "inputField"; }
		}

		/// <summary>
		/// Xml tag name of the xml element containing a moniker (i.e., a partial serialization, typically for cross-file references) to an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "inputFieldMoniker"; }
		}

		/// <summary>
		/// Name of the attribute containing a moniker for an instance of <see
		/// cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		public override string MonikerAttributeName
		{
			// Saved files store references under this attribute name, so changing it breaks
			// loading them.
			[DebuggerStepThrough]
			get { return "Guid"; }
		}

		/// <summary>
		/// Populate an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		/// <param name="reader">Reader placed on the element containing an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			// The asserts stop debug builds early. Release builds throw ArgumentNullException
			// instead.
			Debug.Assert(serializationContext != null);        
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);        
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");

			// Read all properties encoded as xml attributes.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// If reading the attributes failed, the children are not read at all, but the whole
			// element is still skipped below.
			if (!serializationContext.Result.Failed)
			{
				// Read all properties encoded as xml elements.
				if (!reader.IsEmptyElement)
				{
					// Skip to the first child to make sure GetAttribute returns values.
					SerializationUtilities.SkipToFirstChild(reader);

					// Extensions
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read all child elements providing data for embedding and/or embedded relationships.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// The base class consumes the child elements it recognises and stops at
						// the first one it does not.
						base.ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							// REPORT: Unexpected xml element has been found.
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping the unrecognised child is what lets the loop advance.
							// Without it the same element would be reported over and over.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This always runs, including after a failure, so the reader ends past this element's
			// end tag. The caller's loop relies on that to land on the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Create an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader placed on the element containing an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		/// <param name="partition">Target partition.</param>
		/// <returns>An instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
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

			// Null means this reader position is not an InputField or one of its concrete
			// descendants.
			ModelElement element = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The comparison uses the current culture, the same comparer the lookup tables
				// use, so a tag matches the same way here and in the derived lookup.
				if(string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Try to find a derived class

					// Cache lookup table for derived classes
					if (null == this.derivedClasses)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert( null != this.derivedClasses);

					DomainClassInfo derivedClassInfo = null;
					// An unknown tag leaves the result null without reporting anything, so the
					// caller decides whether that is an error.
					if (this.derivedClasses.TryGetValue(localName, out derivedClassInfo)
                        && derivedClassInfo != null )
					{
						// CreateInstance is protected, so the derived class's own serializer is
						// needed to build an instance of the derived type. That only works if the
						// derived serializer inherits from this class.
						InputFieldSerializer derivedSerializer = serializationContext.Directory.GetSerializer( derivedClassInfo.Id ) as InputFieldSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return element;
		}

		/// <summary>
		/// Create an empty instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader placed on the element containing an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		/// <param name="partition">Target partition.</param>
		/// <returns>An instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// The new instance is empty. Its properties and children are filled in later by Read.
			return new InputField(partition);
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Any change to this comparer must also be made to the string.Compare call that checks
			// the base tag.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(InputField.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo domainClassDerived in allDescendants)
				{
					// Filter out abstract classes. Deserialization into abstract classes
					// is not allowed, so these classes should neither show up in the lookup
					// table not be serialized.
					Type implType = domainClassDerived.ImplementationClass;
					// Only concrete classes go into the table, so a tag naming an abstract class
					// is never turned into an instance.
					if (!implType.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassDerived.Id);
						if (derivedSerializer != null)
						{
							string xmlTag = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTag))
							{
								// Two descendants with the same tag make Add throw an
								// ArgumentException, even in builds where the assert is compiled
								// out.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTag));
								this.derivedClasses.Add(xmlTag, domainClassDerived);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create a moniker for an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" /> (i.e., for a partial serialization).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader placed on the element containing an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship.</param>
		/// <param name="relDomainClassId">Relationship domain class id.</param>
		/// <param name="partition">Target partition.</param>
		/// <returns>Moniker for an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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

			// Null means the tag matches neither this class's moniker tag nor any descendant's
			// moniker tag.
			Moniker moniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Try to create a moniker for a derived class

					// Cache lookup table for moniker tags of derived classes
					if (this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);

					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(localName, out derivedClassInfo)
					&& derivedClassInfo != null)
					{
						// As with instances, the derived serializer must inherit from this class
						// so that its protected CreateMonikerInstance can be called.
						InputFieldSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as InputFieldSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return moniker;
		}

		/// <summary>
		/// Create a moniker for an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" /> (i.e., for a partial serialization).
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Reader placed on the element containing an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship.</param>
		/// <param name="relDomainClassId">Relationship domain class id.</param>
		/// <param name="partition">Target partition.</param>
		/// <returns>Moniker for an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Read the moniker from the xml attribute
			string monikerString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An empty attribute counts as missing. The problem is reported and no moniker is
			// produced, so the reference is dropped.
			if (string.IsNullOrEmpty(monikerString))
			{
				// REPORT: Missing MonikerAttribute attribute.
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The relationship serializer resolves the moniker string relative to the source role
			// player.
			Moniker moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, InputField.DomainClassId, monikerString, partition.Store);
			// The file location and the line and column below are stored so that errors about
			// references that cannot be resolved can point back into the file.
			moniker.Location = serializationContext.Location;

			// Set line and column, if available
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}

			return moniker;
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(InputField.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (allDescendants != null)
			{
				foreach (DomainClassInfo domainClassDerived in allDescendants)
				{
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClassDerived.Id);
					if (derivedSerializer != null)
					{
						string xmlTag = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTag))
						{
							// A duplicate moniker tag makes Add throw, just as in the element
							// table.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlTag));
							this.derivedClassMonikers.Add(xmlTag, domainClassDerived);
						}
					}
				}
			}
		}
		#endregion // Serialization

		#region Write

		/// <summary>
		/// Write out a moniker (i.e., a partial serialization) for an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		/// <param name="writer">Xml writer.</param>
		/// <param name="sourceRolePlayer">Source role player of the relationship.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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

			// Create the moniker.
			string monikerString = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			// The reader treats an empty moniker string as missing, so an empty value written here
			// could not be read back.
			Debug.Assert(!string.IsNullOrEmpty(monikerString));

			// Write the moniker attributes.
			writer.WriteStartElement(this.MonikerTagName);
			// The attribute name must match what CreateMonikerInstance reads. Renaming it breaks
			// files that are already saved.
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerString);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Write out an instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">An instance of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" />.</param>
		/// <param name="writer">Xml writer.</param>
		/// <param name="rootElementSettings">Settings specifiying which Dsl is serialized.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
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

			// Start with an <'XmlTagName' ...> opening tag.
			// If an explicit schemaTargetNamespace is given, write that out as xml namespace
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Namespaces are written only when root settings carry a target namespace. Nested
				// fields are written with plain tag names.
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Write out the xml namespaces of the domain models that this root element
				// determines.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			// Write version of Dsl plugin
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Attributes of the root element
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only when root settings are given, but Read reads them on
				// every element.
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write elements (ownership, embedding relationships).
			if (!serializationContext.Result.Failed)
			{
				// Child elements are skipped once the context has failed, yet the start tag is
				// still closed, so the output stays well formed.
				base.WriteElements(serializationContext, element, writer);
			}

			// Close the root element.
			writer.WriteEndElement();
		}
		#endregion // Write

		#region Naming
		/// <summary>
		/// Calculate the qualified name for the given element.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element to serialize.</param>
		/// <returns>Qualified name of this element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// Instances of InputField might be accessible via
			// the following tags, relative to VirtualRegister: /
			//	- .../{0}          ... this xml location contains its serialized properties
			//  - .../{0}^Input    ... this a route to serialize its roleplayer of the Input relationship

			// Cast instance to derived type.
			InputField inputField = element as InputField;
			// Everything below expects an InputField or a descendant of it.
			Debug.Assert(inputField != null, "Expecting an instance of InputField!");

			// Element's guid relative to VirtualRegister
			string guidString = SerializationUtilities.GetString<Guid>(inputField.Guid);

			// Buffer for the serialized location of the roleplayer of the
			// Input relationship. VirtualRegister is expected to fill this
			// value at some point.
			string leftRolePlayerLocation = null;
			// The qualified name is built by recursing through the serializer of the Input owner,
			// which in turn qualifies itself from its own owner.
			ModelElement leftRolePlayer = inputField.Input;
			if (leftRolePlayer != null)
			{
				DomainClassXmlSerializer leftRolePlayerSerializer = directory.GetSerializer(leftRolePlayer.GetDomainClass().Id);
				Debug.Assert(leftRolePlayerSerializer != null, "Cannot find serializer for " + leftRolePlayer.GetDomainClass().Name + "!");
				leftRolePlayerLocation = leftRolePlayerSerializer.CalculateQualifiedName(directory, leftRolePlayer);
			}

			// Create the qualified name for the element.
			if (string.IsNullOrEmpty(leftRolePlayerLocation))
			{
				// No roleplayer available, we are at the root.
				return string.Format(CultureInfo.CurrentCulture, "/{0}", guidString);
			}
			else
			{
				// Assume the roleplayer knows how to locate itself.
				if (SimpleMonikerResolver.IsFullyQualified(leftRolePlayerLocation))
				{
					// We are relative to the root.
					return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", leftRolePlayerLocation, guidString);
				}
				else
				{
					// We leave it to our parent to resolve our location.
					return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", leftRolePlayerLocation, guidString);
				}
			}
		}
		/// <summary>
		/// Calculate the qualifier needed when accessing instances of <see cref="T:ValraLix.Flow.HardwareDescription.InputField" /> from outside this serializer.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element to serialize.</param>
		/// <returns>Qualifier used to access instances of this element from outside this serializer.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// Cast instance to derived type.
			InputField inputField = element as InputField;
			Debug.Assert(inputField != null, "Expecting an instance of InputField!");

			// The qualifier is always taken from the Input owner, so all fields under one owner
			// share that owner's qualifier.
			ModelElement leftRolePlayer = inputField.Input;
			if (leftRolePlayer != null)
			{
				DomainClassXmlSerializer leftRolePlayerSerializer = directory.GetSerializer(leftRolePlayer.GetDomainClass().Id);
				Debug.Assert(leftRolePlayerSerializer != null, "Cannot find serializer for " + leftRolePlayer.GetDomainClass().Name + "!");
				return leftRolePlayerSerializer.GetMonikerQualifier(directory, leftRolePlayer);
			}
			else
			{
				// A field with no Input owner gets no qualifier.
				return String.Empty;
			}
		}
		#endregion // Naming
		#endregion // Methods
	}
}

#pragma warning restore 1591

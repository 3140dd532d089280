using Microsoft.VisualStudio.Modeling;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Serializer for the RecordField
	/// </summary>
	public class RecordFieldSerializer : OptionalFieldSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;

		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// Creates a new RecordFieldSerializer
		/// </summary>
		public RecordFieldSerializer()
		{
		}

		/// <summary>
		/// Resets the serializer
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Both lookup tables depend on the domain data directory and serializer directory of
			// the store in use, so they are dropped here to be rebuilt on next use.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the name of the XML element used to represent instances of this class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "recordField";
			}
		}

		/// <summary>
		/// Gets the name of the XML element used to representing monikers for this class.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "recordFieldMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the moniker attribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return "guid";
			}
		}

		/// <summary>
		/// Reads the element from the specified reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">Element to set properties for</param>
		/// <param name="reader">XmlReader to read from</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child elements are read only when attributes were read without error; the closing
			// Skip still runs so the reader always moves past this element.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Loops until the first non-element node, such as the end tag; each pass lets
					// ReadElements consume what it knows, and any element it leaves behind is
					// reported and skipped so the loop always advances.
					while ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
					{
						this.ReadElements(serializationContext, element, reader);
						if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			SerializationUtilities.Skip(reader);
		}

  
        /// <summary>
        /// Creates a new instance of the ModelElement associated with this instance of RecordFieldSerializer
        /// and its derived classes.
        /// This class does Not advance the reader.
        /// TryCreateInstance() should only be called on the base XmlHandler when the base class is abstract,
        /// so it will therefore only be called once for each element.
        /// </summary>
        /// <param name="serializationContext">Serialization context</param>
        /// <param name="reader">XmlReader to read the definition from. This reader is not advanced.</param>
        /// <param name="partition">Partition for the new element.</param>
        /// <returns>ModelElement</returns>
        public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement element = null;
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
			{
                string name = reader.LocalName;
				if (string.Compare(name, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);                                          
				}
				else
				{
					// This element might represent a derived class instance.
					if (this.derivedClasses == null)
					{
						// The table is built lazily on the first unmatched tag and kept until
						// Reset, which sets it back to null so a later read rebuilds it.
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo derivedClassInfo = null;
					// A tag that matches neither this class nor any concrete descendant leaves the
					// result null, and the reader is left where it was for the caller to handle.
					if (this.derivedClasses.TryGetValue(name, out derivedClassInfo) && (derivedClassInfo != null))
					{					
				
						// The derived serializer creates the instance so the derived class, not
						// RecordField, is constructed; it must itself be a RecordFieldSerializer
						// or the cast yields null.
						RecordFieldSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as RecordFieldSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates create a new ModelElement for the RecordField class.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader to read the definition from. This reader is not advanced.</param>
		/// <param name="partition">Partition for the new element.</param>
		/// <returns>ModelElement</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new RecordField(partition);
		}

        private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// Tag matching is culture-sensitive and ordinal-insensitive only as far as the current
			// culture is, the same comparison TryCreateInstance uses on the base tag.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(RecordField.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClasses)
				{
					Type classType = derivedClassInfo.ImplementationClass;
					// Abstract descendants are skipped because an element tag can only create a
					// concrete class; the moniker table below keeps them, since a reference may
					// name any descendant.
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassXmlSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (derivedClassXmlSerializer != null)
						{
							string tagName = derivedClassXmlSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing a tag would make the lookup ambiguous;
								// outside debug builds Add throws on the duplicate instead.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, derivedClassInfo);
							}
						}
					}
					else
					{
						// Resist call to GetSerializer on abstract class, as this triggers warning.
					}
				}
			}
		}

		/// <summary>
		/// Tries to create a new Moniker for the given element.
		/// The moniker will not contain any monikers.
		/// This method does not advance the reader.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="reader">XmlReader to read the definition from. This reader is not advanced.</param>
		/// <param name="sourceRolePlayer">The ModelElement which is the role player for the outgoing relationship.</param>
		/// <param name="relDomainClassId">The Id of the DomainClass of the relationship in the same domain model
		/// which contains this element. </param>
		/// <param name="partition">The partition to create the new moniker in.</param>
		/// <returns>Moniker</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;
			if ((!serializationContext.Result.Failed) && (!reader.EOF) && (reader.NodeType == XmlNodeType.Element))
			{
				string name = reader.LocalName;
				if (string.Compare(name, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This element might represent a derived class instance.
					if (this.derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}

					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo derivedClassInfo = null;
					if (this.derivedClassMonikers.TryGetValue(name, out derivedClassInfo) && (derivedClassInfo != null))
					{
				
						RecordFieldSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as RecordFieldSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Attempt to create a new moniker. On entry the reader points at an existing Moniker element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to read the moniker from. This reader is not advanced.</param>
		/// <param name="sourceRolePlayer">The ModelElement which is the role player for the outgoing relationship.</param>
		/// <param name="relDomainClassId">The Id of the DomainClass of the relationship in the same domain model
		/// which contains this element</param>
		/// <param name="partition">The partition to create the new moniker in.</param>
		/// <returns>Moniker</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute holds the qualified name written by WriteMoniker, such as "/R/F"; an
			// empty or missing value is reported and yields no moniker rather than failing the
			// read.
			string qualifiedName = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			if (string.IsNullOrEmpty(qualifiedName))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(serializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
			// The relationship serializer turns the qualified name into a moniker to be resolved
			// against elements of the RecordField class.
			Moniker moniker = serializer.MonikerizeReference(serializationContext, sourceRolePlayer, RecordField.DomainClassId, qualifiedName, partition.Store);

			// Location and line information let later resolution errors point back to this element
			// in the file.
			moniker.Location = serializationContext.Location;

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

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(RecordField.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> derivedClasses = domainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedClasses)
				{
					DomainClassXmlSerializer derivedClassXmlSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedClassXmlSerializer != null)
					{
						string tagName = derivedClassXmlSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, derivedClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes a new outgoing moniker tag for the given element and moniker.
		/// On entry, the writer will point to the start of the element that should
		/// reference the moniker.  On exit, the writer should still point
		/// to the start of the element.
		/// </summary>
		/// <param name="serializationContext">Serialization context</param>
		/// <param name="element">ModelElement associated with the moniker.</param>
		/// <param name="writer">XmlWriter. Upon exiting, the writer must still point to the start of the element.</param>
		/// <param name="sourceRolePlayer">The ModelElement which owns the moniker.</param>
		/// <param name="relSerializer">DomainRelationshipXmlSerializer associated with the owning relationship.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");

			// The name must equal what CalculateQualifiedName gives for the target, or the
			// reference written here will not resolve on load.
			string qualifiedName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(this.MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the element to the specified writer..
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to be written</param>
		/// <param name="writer">The XmlWriter to write to. This method does not advance the reader.</param>
		/// <param name="rootElementSettings">RootElementSettings computed by the 
		/// SerializationUtilities.ShouldWriteDomainModelRootElement method, if the element is a
		/// serialization root. Otherwise, null.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// Only a serialization root writes the target namespace and namespace declarations;
			// nested fields inherit them from the enclosing element.
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}

			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root element, while Read always calls
			// ReadExtensions on the first child; both sides must agree for a round trip.
			if ((rootElementSettings != null)  && !serializationContext.Result.Failed)
			{
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				this.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Computes qualified name of the moniker for this element.
		/// This should be the same as the qualified name returned by the SerializeReference method
		/// of the owning DomainRelationshipXmlSerializer when invoked with the same element!
		/// That is normally a path from the root.
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory</param>
		/// <param name="element">ModelElement to get the qualified name for.</param>
		/// <returns>Qualified name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			RecordField recordField = element as RecordField;
			Debug.Assert(recordField != null, "Expecting an instance of RecordField!");
			string fieldId = SerializationUtilities.GetString(recordField.Guid);
			string qualifier = null;

			ModelElement record = recordField.Record;
			if (record != null)
			{
				DomainClassXmlSerializer elementSerializer = directory.GetSerializer(record.GetDomainClass().Id);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for " + record.GetDomainClass().Name + "!");
				qualifier = elementSerializer.CalculateQualifiedName(directory, record);
			}
			// Only the owning record's name becomes the qualifier; deeper nesting comes from the
			// record serializer's own CalculateQualifiedName.
			if (string.IsNullOrEmpty(qualifier))
			{
				// A field with no owning record, or whose record yields no qualifier, is named by
				// its own id alone, such as "/F".
				return string.Format(CultureInfo.CurrentCulture, "/{0}", fieldId);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(qualifier))
			{
				// A fully qualified qualifier already carries its leading slash, so only the
				// separator and the field id are appended. Example: "/R" and "F" give "/R/F".
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, fieldId);
			}
			else
			{
				// Qualifier is not fully qualified, so a leading slash is added to make the result
				// a path from the root. Example: qualifier "R" and field id "F" give "/R/F".
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, fieldId);
			}
		}

		/// <summary>
		/// Returns the string, that is the prefix for the qualified name of the given element.
		/// Example: If the qualified name of the element will be /uuid(4fdc6bc6-02be-4b60-8c26-49af1f4e3550)/uuid(2ce217dd-fe52-453b-ba74-c9c58c021905),
		/// then this call should return /uuid(4fdc6bc6-02be-4b60-8c26-49af1f4e3550).
		/// </summary>
		/// <param name="directory">DomainXmlSerializerDirectory.</param>
		/// <param name="element">ModelElement to get the qualifier for.</param>
		/// <returns>string</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			RecordField recordField = element as RecordField;
			Debug.Assert(recordField != null, "Expecting an instance of RecordField!");
			ModelElement record = recordField.Record;
			if (record != null)
			{
				DomainClassXmlSerializer elementSerializer = directory.GetSerializer(record.GetDomainClass().Id);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for " + record.GetDomainClass().Name + "!");
				// The qualifier is delegated to the record's serializer, so it matches the prefix
				// CalculateQualifiedName puts before the field id.
				return elementSerializer.GetMonikerQualifier(directory, record);
			}

			// Fields without a record have an empty qualifier, matching the "/{id}" form produced
			// by CalculateQualifiedName.
			return string.Empty;
		}
	}
}

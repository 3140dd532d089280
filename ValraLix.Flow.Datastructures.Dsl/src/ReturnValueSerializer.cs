/*
 * Reads and writes ReturnValue model elements as XML in a Visual Studio Modeling store, both as
 * full "returnValue" elements and as "returnValueMoniker" references that carry a "guid"
 * attribute. TryCreateInstance and TryCreateMonikerInstance handle the base tag themselves. For
 * any other tag they look the name up in a table of descendant classes and hand creation to that
 * descendant's serializer. Both tables are per-instance state that is built lazily on the first
 * unknown tag and cleared by Reset. Read takes attributes, then extensions, then child elements,
 * and Write emits them in the same order. Qualified names and qualifiers come from the serializer
 * of the owning Function element.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using ValraLix.Flow.Datastructures;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Serializer for ReturnValue
	/// </summary>
	public class ReturnValueSerializer : OptionalFieldSerializer
	{
		/// <summary>
		/// Maps the XML tag names of non-abstract descendants of ReturnValue to their class info.
		/// It stays null until TryCreateInstance meets a tag other than "returnValue", and is
		/// rebuilt after Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag names of descendants to their class info. Its builder does not
		/// filter on IsAbstract, so abstract descendants with a moniker tag are included too.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// ReturnValueSerializer Constructor
		/// </summary>
		public ReturnValueSerializer()
		{
		}
		#endregion // Constructor

		#region Overrides
		/// <summary>
		/// Reset overload.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables forces them to be rebuilt from the serializer directory on the
			// next unknown tag, so a reused serializer does not keep old mappings.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		//DomainClassXmlSerializer specific:
		/// <summary>
		/// XmlTagName overload.
		/// </summary>
		public override string XmlTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "returnValue"; }
		}

		/// <summary>
		/// MonikerTagName overload.
		/// </summary>
		public override string MonikerTagName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "returnValueMoniker"; }
		}

		/// <summary>
		/// MonikerAttributeName overload. 
		/// </summary>
		public override string MonikerAttributeName
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return "guid"; }
		}

		/// <summary>
		/// Read overload.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{

			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read first. If that records a failure, no children are read, but the
			// final Skip still runs.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{

				if (!reader.IsEmptyElement)
				{
					// The reader moves onto the first child so that extensions are consumed before
					// the regular child elements.
					SerializationUtilities.SkipToFirstChild(reader);

					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// ReadElements consumes the children it recognizes. If the reader still sits
					// on an element afterwards, that element is unknown, so it is reported and
					// skipped; the skip lets the loop advance instead of repeating on the same
					// node.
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
			// This runs on every path, including failure and empty elements, and moves the reader
			// past this element so the caller resumes at the following node.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// TryCreateInstance overload.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement createdElement = null;

			// Returns null when a failure is already recorded, the reader is at EOF, or it is not
			// on an element, so a caller can try other serializers.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string currentElementName = reader.LocalName;
				// Only the local name is compared, with current-culture rules, so a namespace
				// prefix on the tag does not affect the match.
				if (string.Compare(currentElementName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Deal with derived classes


					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClasses != null);

					DomainClassInfo derivedClassInfo = null;

					// A tag that is neither "returnValue" nor a registered descendant tag gives
					// null, and the element is not created here.
					if (derivedClasses.TryGetValue(currentElementName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// Creation is delegated to the descendant's own serializer so that the
						// matching subclass is constructed rather than a plain ReturnValue.
						ReturnValueSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ReturnValueSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						createdElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return createdElement;
		}

		/// <summary>
		/// CreateInstance overload.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Creates a ReturnValue with no property assignments. Its property values are filled
			// in afterwards when Read processes the attributes.
			return new ReturnValue(partition, new PropertyAssignment[] { });
		}

		//Deal with derived classes.

		/// <summary>
		/// ConstructDerivedClassesLookupTable helper function.
		/// </summary> 
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// Keys use the current-culture comparer, matching the string.Compare used in
			// TryCreateInstance.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(ReturnValue.DomainClassId) as DomainClassInfo;
			Debug.Assert(parentClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = parentClass.AllDescendants;

			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo classInfo in allDerivedClasses)
				{
					Type implementationClass = classInfo.ImplementationClass;

					// Abstract descendants are left out because no instance can be created from
					// their tag.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id);
						if (serializer != null)
						{
							string elementName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(elementName))
							{
								// If two descendants share a tag name, the assert fires in debug
								// builds. Otherwise Dictionary.Add throws ArgumentException on the
								// duplicate key.
								Debug.Assert(!derivedClasses.ContainsKey(elementName));
								derivedClasses.Add(elementName, classInfo);
							}
						}
					}
				}
			}
		}

		//DomainClassMoniker serializer specific:
		/// <summary>
		/// TryCreateMonikerInstance overload.
		/// </summary>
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

			Moniker createdMoniker = null;

			// These are the same guards as in TryCreateInstance. When any of them fails, null is
			// returned without reading.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string currentElementName = reader.LocalName;
				if (string.Compare(currentElementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Deal with derived classes

					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo derivedClassInfo = null;

					// An unrecognized moniker tag yields null. A recognized one is built by the
					// descendant serializer so that its own attribute name is used.
					if (derivedClassMonikers.TryGetValue(currentElementName, out derivedClassInfo) && derivedClassInfo != null)
					{
						ReturnValueSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as ReturnValueSerializer;
						Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						createdMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return createdMoniker;
		}

		/// <summary>
		/// CreateMonikerInstance overload.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// A missing or empty "guid" attribute is reported through MissingMoniker, and null is
			// returned instead of throwing.
			string monikerName = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerName))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The relationship serializer turns the attribute text into a moniker whose target
			// domain class is ReturnValue, within the partition's store.
			Moniker monikerInstance = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, ReturnValue.DomainClassId, monikerName, partition.Store);
			// The file location, and the line and column when the reader implements IXmlLineInfo,
			// record where this reference was read. Readers without line info leave Line and
			// Column unchanged.
			monikerInstance.Location = serializationContext.Location;

			IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
			if (xmlLineInfo != null)
			{
				monikerInstance.Line = xmlLineInfo.LineNumber;
				monikerInstance.Column = xmlLineInfo.LinePosition;
			}

			return monikerInstance;
		}

		/// <summary>
		/// ConstructDerivedClassMonikersLookupTable helper function.
		/// </summary> 
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo parentClass = domainDataDirectory.GetDomainClass(ReturnValue.DomainClassId) as DomainClassInfo;
			Debug.Assert(parentClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = parentClass.AllDescendants;

			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo classInfo in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id);
					if (serializer != null)
					{
						string monikerElementName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerElementName))
						{
							// Duplicate moniker tag names behave as in the element table: the
							// assert fires in debug builds, and Add throws otherwise.
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerElementName));
							derivedClassMonikers.Add(monikerElementName, classInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// WriteMoniker overload.
		/// </summary>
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

			// The relationship serializer decides the reference text. It is then written as the
			// single "guid" attribute of an empty "returnValueMoniker" element.
			string monikerName = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(monikerName));

			writer.WriteStartElement(MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Write overload.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

			// The target namespace and the domain model namespace declarations are written only
			// when settings with a non-empty target namespace are passed. With null settings there
			// is no namespace, dslVersion or extensions.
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

			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only when root settings are given and no failure has been
			// recorded so far.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			// The end element is written even after a failure, so the tag opened above is always
			// closed.
			writer.WriteEndElement();
		}

		/// <summary>
		/// CalculateQualifiedName overload.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			ReturnValue returnValueElement = element as ReturnValue;
			Debug.Assert(returnValueElement != null, "Expecting an instance of ReturnValue!");


			// The element's Guid, converted to a string, forms the last segment of the qualified
			// name.
			string moniker = SerializationUtilities.GetString(returnValueElement.Guid);
			string qualifier = null;

			// The owner's serializer computes the owner's own qualified name, which becomes the
			// prefix for this element.
			ModelElement functionElement = returnValueElement.Function;
			if (functionElement != null)
			{
				DomainClassXmlSerializer ownerSer = directory.GetSerializer(functionElement.GetDomainClass().Id) as DomainClassXmlSerializer;
				Debug.Assert(ownerSer != null, "Cannot find serializer for " + functionElement.GetDomainClass().Name + "!");
				qualifier = ownerSer.CalculateQualifiedName(directory, functionElement);
			}

			// With guid text G: no Function or an empty qualifier gives "/G". A fully qualified
			// qualifier Q gives "Q/G". Any other qualifier Q gives "/Q/G", so for example
			// qualifier F yields "/F/G".
			if (string.IsNullOrEmpty(qualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}", moniker);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(qualifier))
			{
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, moniker);
			}
			else
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, moniker);
			}
		}

		/// <summary>
		/// GetMonikerQualifier overload.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			ReturnValue returnValueElement = element as ReturnValue;
			Debug.Assert(returnValueElement != null, "Expecting an instance of ReturnValue!");

			// The qualifier is taken entirely from the owning Function's serializer. A ReturnValue
			// with no Function gets an empty qualifier.
			ModelElement functionElement = returnValueElement.Function;
			if (functionElement != null)
			{
				DomainClassXmlSerializer ownerSer = directory.GetSerializer(functionElement.GetDomainClass().Id) as DomainClassXmlSerializer;
				Debug.Assert(ownerSer != null, "Cannot find serializer for " + functionElement.GetDomainClass().Name + "!");
				return ownerSer.GetMonikerQualifier(directory, functionElement);
			}
			else
			{
				return String.Empty;
			}
		}
		#endregion // Overrides
	}
}

using System;
using Microsoft.VisualStudio.Modeling;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling.Diagrams;


namespace ValraLix.Flow.HardwareDescription
{

	/// <summary>
	/// Special serializer for every concrete domain class derived from 'EnableableDomainClass'.
	/// </summary>
	public class EnableableDomainClassSerializer : DomainClassXmlSerializer
	{


		#region Construction

		/// <summary>
		/// Constructor of the special serializer for the domain class 'EnableableDomainClass'.
		/// </summary>
		public EnableableDomainClassSerializer()
		{
		}
		#endregion // Construction

		#region Virtual methods
		/// <summary>
		/// Reset (actually reinitialize) the serializer state.
		/// </summary>
		/// <remarks>
		/// NOTE: DO NOT CHANGE THIS CODE.
		/// If customization is need use a partial class to extend the functionality.
		/// </remarks>
		public override void Reset()
		{
			base.Reset();

			// The lookup tables are built lazily from the serializer directory of whichever
			// context first needs them, so clearing them here makes the next TryCreateInstance or
			// TryCreateMonikerInstance call rebuild them against the current directory.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the XML tag name associated with the domain class or relationship owning this
		/// serializer.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the XML tag associated with monikers for the domain class owning this serializer.
		/// Elements of this type are expected to be called by the serializer for, or implement a
		/// serializer for, a DomainRelationship with a CustomSerializer value of Moniker.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the name of the attribute used to specify a moniker for a domain element
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Work method for Read(...)
		/// Reads element from its serialized XML.
		/// Reads element from current xmlreader position
		/// Requires the XmlReader to be in a suitable location
		/// NOTE: It is not expected that this method will normally be called directly by
		/// client code.  Use the Read(SerializationContext,ModelElement,XmlReader) override.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="element">The element being deserialized. Must not be null.</param>
		/// <param name="reader">The XmlReader providing the deserialized data.</param>
		/// <exception cref="ArgumentNullException">If serializationContext, element or reader is
		/// null.</exception>
		/// <exception cref="ArgumentException">If reader is EOF.</exception>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// This class only dispatches by tag name. Reading is left to the serializers of
			// concrete derived classes, which TryCreateInstance selects.
			throw new NotSupportedException(); // this method is not supposed to get called!
		}

		/// <summary>
		/// Deserializes properties of the element using Attribute.
		/// Requires the reader is not EOF.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="element">The element being serialized. Must not be null.</param>
		/// <param name="reader">The XmlReader being used to deserialize the element.</param>
		/// <exception cref="ArgumentNullException">If serializationContext, element or reader is
		/// null.</exception>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class attributes are read before this class's own. Every step below is
			// skipped once serializationContext.Result has failed, so one hard error stops further
			// reading.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// The as-cast yields null for any other element type. In a release build the assert is
			// gone, so such an element would fail at the first property assignment.
			EnableableDomainClass instance = element as EnableableDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of EnableableDomainClass");

			// Deserialize property Enabled
			if (!serializationContext.Result.Failed)
			{
				string attribute = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "enabled");
				// A missing attribute leaves the property at the value it was created with. This
				// is what lets the writer omit values that equal their default.
				if (attribute != null)
				{
					bool value;
					if (SerializationUtilities.TryGetValue(serializationContext, attribute, out value))
					{
						instance.Enabled = value;
					}
					else
					{
						// A value that cannot be converted is reported and skipped. The property
						// keeps its current value, and the remaining attributes are still read
						// unless the message marks the result as failed.
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "enabled", typeof(bool), attribute);
					}
				}
			}

			// Deserialize property Name
			if (!serializationContext.Result.Failed)
			{
				string attribute = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (attribute != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue(serializationContext, attribute, out value))
					{
						instance.Name = value;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), attribute);
					}
				}
			}

			// Deserialize property Description
			if (!serializationContext.Result.Failed)
			{
				string attribute = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (attribute != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue(serializationContext, attribute, out value))
					{
						instance.Description = value;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), attribute);
					}
				}
			}

			// Deserialize property Guid
			if (!serializationContext.Result.Failed)
			{
				string attribute = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "guid");
				if (attribute != null)
				{
					Guid value;
					if (SerializationUtilities.TryGetValue(serializationContext, attribute, out value))
					{
						instance.Guid = value;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "guid", typeof(Guid), attribute);
					}
				}
			}
		}

		/// <summary>
		/// Attempt to create an instance of a concrete derived class if appropriate otherwise
		/// delegates to the most-derived serializer (thus creating the correct instance).
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="reader">The XmlReader being used to deserialize the element.</param>
		/// <param name="partition">The partition to associate the new instance with.</param>
		/// <returns>A new instance of the appropriate element or null.</returns>
		/// <exception cref="ArgumentNullException">If serializationContext, reader or partition is
		/// null.</exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// The null checks assert in debug builds and throw ArgumentNullException in all
			// builds, before any reader state is touched.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			ModelElement instance = null;

			// Null is returned when the context has already failed, at end of file, on a
			// non-element node, or for a tag name not in the table. The caller can then treat the
			// tag as belonging to something else.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The table is built on the first element-node call after construction or Reset,
				// and is then reused for every later lookup.
				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

				Debug.Assert(derivedClasses != null);
				DomainClassInfo classInfo = null;
				// A key can only be present with a non-null value, since Add is only given
				// descendants from AllDescendants. The null test guards the value anyway.
				if (derivedClasses.TryGetValue(localName, out classInfo) && classInfo != null)
				{
					EnableableDomainClassSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as EnableableDomainClassSerializer;
					Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
					// CreateInstance is called on the derived serializer, so that serializer must
					// override it. If it does not, this class's own CreateInstance throws
					// NotSupportedException.
					instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return instance;
		}

		/// <summary>
		/// Creates a new instance of the element.  Requires reader is not EOF. Requires
		/// reader.LocalName matches element type.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="reader">The XmlReader being used to deserialize the element.</param>
		/// <param name="partition">The partition to associate the new instance with.</param>
		/// <returns>A new instance of the element.</returns>
		/// <exception cref="ArgumentNullException">If serializationContext, reader or partition is
		/// null.</exception>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotSupportedException(); // this method is not supposed to get called!
		}

		/// <summary>
		/// Construct a lookup table of implementation types to various serializers.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// construct a StringComparer that uses the current thread culture settings
			// see http://msdn.microsoft.com/library/en-us/cpref/html/frlrfSystemStringClassTopic.asp
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// get the root DomainClassInfo
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnableableDomainClass.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// walk the inheritance hierarchy of EnableableDomainClass (ie. all its derived classes) -
			// we can rely on PreOrderAllDerivedBeforeSelf (no need to get more complicated)
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> list = domainClassInfo.AllDescendants;
			if (list != null)
			{
				foreach (DomainClassInfo info in list)
				{
					Type ifcType = info.ImplementationClass;

					// check if the class is abstract
					if (!ifcType.IsAbstract)
					{
						// check for a suitable DomainClassXmlSerializer
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(info.Id);
						if (derivedSerializer != null)
						{
							String localName = derivedSerializer.XmlTagName;

							// add our entry if there isn't a clash (this can happen if you have an
							// element with a role that extends another element's role)
							if (!string.IsNullOrEmpty(localName))
							{
								// Duplicate tag names are only caught by the assert in debug
								// builds. In a release build Dictionary.Add throws
								// ArgumentException for a repeated key.
								Debug.Assert(!derivedClasses.ContainsKey(localName));
								derivedClasses.Add(localName, info);
							}
						}
					} // class is not abstract
					else
					{
						// ignore the abstract class
					}
				} // for each descendant
			}
		}

		/// <summary>
		/// Attempt to create an instance of a concrete derived class if appropriate otherwise
		/// delegates to the most-derived serializer (thus creating the correct instance).
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="reader">The XmlReader being used to deserialize the element.</param>
		/// <param name="sourceRolePlayer">The ModelElement that plays the role holding the
		/// moniker.</param>
		/// <param name="relDomainClassId">The Id of the DomainRelationship used to hold the
		/// moniker.</param>
		/// <param name="partition">The partition to associate the new instance with.</param>
		/// <returns>A new instance of the appropriate Moniker or null.</returns>
		/// <exception cref="ArgumentNullException">If serializationContext, reader,
		/// sourceRolePlayer or partition is null.</exception>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// All four arguments are checked before the lookup. relDomainClassId is a value type
			// and is passed on unchecked.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}

			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

				Debug.Assert(derivedClassMonikers != null);
				DomainClassInfo classInfo = null;
				if (derivedClassMonikers.TryGetValue(localName, out classInfo) && classInfo != null)
				{
					EnableableDomainClassSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as EnableableDomainClassSerializer;
					Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
					instance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return instance;
		}

		/// <summary>
		/// Creates a new instance of the Moniker.  Requires reader is not EOF. Requires
		/// reader.LocalName matches MonikerTagName. Used when we need to load a serialized
		/// element whose tag name exactly matches the tag name expected for the element type being
		/// serialized.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="reader">The XmlReader being used to deserialize the element.</param>
		/// <param name="sourceRolePlayer">The ModelElement that plays the role holding the
		/// moniker.</param>
		/// <param name="relDomainClassId">The Id of the DomainRelationship used to hold the
		/// moniker.</param>
		/// <param name="partition">The partition to associate the new instance with.</param>
		/// <returns>A new instance of the Moniker.</returns>
		/// <exception cref="ArgumentNullException">If serializationContext, reader,
		/// sourceRolePlayer or partition is null.</exception>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// MonikerAttributeName is empty on this class, so the attribute name that is read
			// comes from the derived serializer this method is called on. A missing or empty value
			// is reported, and null is returned without creating a moniker.
			string value = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(value))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// find the associated DomainRelationshipXmlSerializer
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The relationship serializer is used without a null check in release builds. It turns
			// the raw attribute value into a moniker against EnableableDomainClass.DomainClassId.
			Moniker rtnMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, EnableableDomainClass.DomainClassId, value, partition.Store);
			// The file location, and the line and column when the reader supplies them, are stored
			// so that a failure to resolve the moniker later can point at the source position.
			rtnMoniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				rtnMoniker.Line = lineInfo.LineNumber;
				rtnMoniker.Column = lineInfo.LinePosition;
			}
			return rtnMoniker;
		}

		/// <summary>
		/// Construct a lookup table of moniker tag names (key) to implementation type (value).
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			// construct a StringComparer that uses the current thread culture settings
			// see http://msdn.microsoft.com/library/en-us/cpref/html/frlrfSystemStringClassTopic.asp
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// get the root DomainClassInfo
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnableableDomainClass.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// walk the inheritance hierarchy of EnableableDomainClass (ie. all its derived classes) -
			// we can rely on PreOrderAllDerivedBeforeSelf (no need to get more complicated)
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> list = domainClassInfo.AllDescendants;
			if (list != null)
			{
				foreach (DomainClassInfo info in list)
				{
					// check for a suitable DomainClassXmlSerializer
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(info.Id);
					if (derivedSerializer != null)
					{
						String monikerTagName = derivedSerializer.MonikerTagName;

						// add our entry if there isn't a clash (this can happen if the serializer doesn't
						// define a custom MonikerTagName)
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							// As with the element table, a repeated moniker tag name only asserts
							// in debug builds and makes Add throw in release.
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, info);
						}
					}
				}
			}
		}

		/// <summary>
		/// Serializes the element as a moniker. Moniker serialization is required if the <see
		/// cref="Microsoft.VisualStudio.Modeling.DomainRelationship"/> containing the element or
		/// this element, itself, is a Conceptual Property and also requires an extra xml tag for
		/// the distinguishing name. Requires element is not null. Requires writer is not null.
		/// NOTE: It is not expected that this method will normally be called directly by client
		/// code.  Use <see cref="M:Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext,Microsoft.VisualStudio.Modeling.ModelElement,System.Xml.XmlWriter,Microsoft.VisualStudio.Modeling.ModelElement,Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer)"/>.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="element">The element being serialized. Must not be null.</param>
		/// <param name="writer">The XmlWriter to serialize data to.</param>
		/// <param name="sourceRolePlayer">The ModelElement that plays the role holding the
		/// moniker.</param>
		/// <param name="relSerializer">The DomainRelationshipXmlSerializer used to serialize the
		/// moniker.</param>
		/// <exception cref="ArgumentNullException">If serializationContext, element, writer or
		/// relSerializer is null.</exception>
		/// <exception cref="ArgumentException">If properties cannot be serialized.</exception>
		/// <exception cref="InvalidOperationException">If property value cannot be serialized as
		/// element.</exception>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Elements of this class are never written as monikers. Only a serialization message
			// is reported, and nothing is written to writer.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EnableableDomainClass");
		}

		/// <summary>
		/// Serializes the element to XML as an element. Requires element is not null.
		/// Requires writer is not null.
		/// NOTE: It is not expected that this method will normally be called directly by client
		/// code.  Use <see cref="M:Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.Write(Microsoft.VisualStudio.Modeling.SerializationContext,Microsoft.VisualStudio.Modeling.ModelElement,System.Xml.XmlWriter,Microsoft.VisualStudio.Modeling.RootElementSettings)"/>.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="element">The element being serialized. Must not be null.</param>
		/// <param name="writer">The XmlWriter being used to serialize the element.</param>
		/// <param name="rootElementSettings">A RootElementSettings instance or null.</param>
		/// <exception cref="ArgumentNullException">If serializationContext, element or writer is
		/// null.</exception>
		/// <exception cref="ArgumentException">If element cannot be serialized.</exception>
		/// <exception cref="InvalidOperationException">If property value cannot be serialized as
		/// element.</exception>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Writing whole elements is left to the concrete derived serializers, the same as
			// reading.
			throw new NotSupportedException(); // this method is not supposed to get called!
		}

		/// <summary>
		/// Serializes properties of the element using XML attributes.
		/// Requires an attribute is currently being written.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="element">The element being serialized. Must not be null.</param>
		/// <param name="writer">The XmlWriter to write the element to.</param>
		/// <exception cref="ArgumentNullException">If serializationContext, element or writer is
		/// null.</exception>
		/// <exception cref="ArgumentException">If properties cannot be serialized.</exception>
		/// <exception cref="InvalidOperationException">If property value cannot be serialized as
		/// attribute value.</exception>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// The base class attributes are written first. Each property below is skipped once the
			// result has failed.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			EnableableDomainClass instance = element as EnableableDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of EnableableDomainClass");

			// serialize property Enabled
			if (!serializationContext.Result.Failed)
			{
				bool value = instance.Enabled;
				string attribute = SerializationUtilities.GetString(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					// The default for Enabled is true, so the attribute is only written when the
					// value is false, unless every optional value is requested. For example,
					// Enabled = true with the option off writes no "enabled" attribute. On load
					// the attribute is then absent, so the property keeps its default.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(attribute, "true") != 0) // only write the value if requested or if it differs from the default
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "enabled", attribute);
				}
			}

			// serialize property Name
			if (!serializationContext.Result.Failed)
			{
				string value = instance.Name;
				if (!serializationContext.Result.Failed)
				{
					// Null and empty names are both omitted. On load the absent attribute leaves
					// Name unchanged, so an empty name and a null name cannot be told apart after
					// a round trip.
					if (!string.IsNullOrEmpty(value))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", value);
				}
			}

			// serialize property Description
			if (!serializationContext.Result.Failed)
			{
				string value = instance.Description;
				if (!serializationContext.Result.Failed)
				{
					// Description follows the same rule as Name: null or empty is not written, and
					// stays at its initial value on load.
					if (!string.IsNullOrEmpty(value))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", value);
				}
			}

			// serialize property Guid
			if (!serializationContext.Result.Failed)
			{
				Guid value = instance.Guid;
				string attribute = SerializationUtilities.GetString(serializationContext, value);
				if (!serializationContext.Result.Failed)
				{
					// The Guid is always written, whatever its value. CalculateQualifiedName
					// builds the moniker name from it, so references depend on it being present.
					HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "guid", attribute);
				}
			}
		}

		/// <summary>
		/// Calculate the optimal qualified name for the specified model element, starting from the
		/// top and using as much detail as needed for unambiguous reference. Requires directory is
		/// not null. Requires element is not null.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory, used to locate serializers for
		/// nested child elements.</param>
		/// <param name="element">The element to calculate a qualified name for.</param>
		/// <returns>The serialized qualified name.</returns>
		/// <exception cref="ArgumentNullException">If directory or element is null.</exception>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			EnableableDomainClass instance = element as EnableableDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of EnableableDomainClass!");

			// spec says should just use the GUID as the MonikerName unless overridden
			string monikerName = SerializationUtilities.GetString(instance.Guid);

			// spec says use the qualified name of the embedding element as a prefix
			// NOTE: Don't need to test the DomainClassId - SetupBuiltInSerializers uses a lookup
			// table to match the DomainClassId to this serializer
			string monikerQualifier = null;
			// The qualifier is the embedding parent's own qualified name, computed recursively up
			// the embedding chain.
			ModelElement embedding = DomainClassInfo.FindEmbeddingElement(instance);
			if (embedding != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embedding.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + embedding.GetDomainClass().Name + "!");
				monikerQualifier = parentSerializer.CalculateQualifiedName(directory, embedding);
			}
			// For example, with no embedding or an empty parent name the result is "/" plus the
			// Guid. With a parent name "P" that is not fully qualified, it is "/P/" plus the Guid.
			// With a fully qualified parent name "Q", it is "Q/" plus the Guid, with no extra
			// leading slash.
			if (string.IsNullOrEmpty(monikerQualifier))
				return string.Format(CultureInfo.CurrentCulture, "/{0}", monikerName);
			if (SimpleMonikerResolver.IsFullyQualified(monikerQualifier))
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", monikerQualifier, monikerName);
			else
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", monikerQualifier, monikerName);
		}

		/// <summary>
		/// Calculate the fully qualifier part of the qualified name, if any, for the specified
		/// element.  For example this method might return "dcs:domain-root/dcs:package1/Class1"
		/// where you might call CalculateQualifiedName(element) to return
		/// "dcs:domain-root/dcs:package1/Class1/MonikerName" or
		/// CalulcateQualifiedName(attribute1) to return
		/// "dcs:domain-root/dcs:package1/Class1/dcs:attributes/Attribute1". Requires directory is
		/// not null. Requires element is not null.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory, used to locate serializers for
		/// nested child elements.</param>
		/// <param name="element">The element.</param>
		/// <returns>The fully qualified Moniker reference or an empty string if the element is the
		/// top level element or the top level element is not the Moniker holder.</returns>
		/// <exception cref="ArgumentNullException">If directory or element is null.</exception>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			EnableableDomainClass instance = element as EnableableDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of EnableableDomainClass!");

			// NOTE: Don't need to test the DomainClassId - SetupBuiltInSerializers uses a lookup
			// table to match the DomainClassId to this serializer

			// spec says use the qualified name of the embedding element as a prefix
			ModelElement embedding = DomainClassInfo.FindEmbeddingElement(instance);
			// The call walks up the embedding chain. This class adds no qualifier part of its own,
			// so the result is whatever the nearest ancestor that supplies one returns.
			if (embedding != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(embedding.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + embedding.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, embedding);
			}
			// A top-level element, one with no embedding parent, has no qualifier and yields an
			// empty string rather than null.
			return string.Empty;
		}
		#endregion // Virtual methods

		#region Attributes
		/// <summary>
		/// Holds a lookup table of XML element names (keys) to DomainClassInfo instances (values).
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Holds a lookup table of XML Moniker names (keys) to DomainClassInfo instances (values).
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Attributes
	}
}

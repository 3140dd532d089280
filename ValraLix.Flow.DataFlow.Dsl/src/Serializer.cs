using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// The XML serializer for the FunctionCallShape type.
	/// </summary>
	public abstract class FunctionCallShapeSerializerBase : BaseCompartmentShapeSerializer
	{
		#region Fields

		/// <summary>
		/// Lookup table from XML tag names to derived domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table from moniker tag names to derived domain classes.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion // Fields

		#region Construction and destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="FunctionCallShapeSerializerBase"/> class.
		/// </summary>
		protected FunctionCallShapeSerializerBase()
		{}

		#endregion // Construction and destruction

		#region Methods

		/// <summary>
		/// Resets the state, so that it can deserialize another set of XML.
		/// </summary>
		public override void Reset()
		{
			// Both lookup tables are built lazily from the serializer directory of a single
			// deserialization, so they are cleared here and rebuilt on first use against the next
			// context's directory and domain data.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion // Methods

		#region Serialization

		/// <summary>
		/// Gets the tag name for XML serialization.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "functionCallShape"; }
		}
		/// <summary>
		/// Gets the tag name for XML serialization of a moniker for this ModelElement.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "functionCallShapeMoniker"; }
		}
		/// <summary>
		/// Gets a moniker attribute name for XML serialization of a moniker for this ModelElement.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}

		/// <summary>
		/// Read properties, links, and elements from the serialized XML.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Each assert is paired with an explicit throw so that release builds, where
			// Debug.Assert is compiled out, still reject null arguments.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read first. A failure there marks the whole result as failed, and the
			// body is then skipped rather than parsed.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Skip the body if we failed to deserialize this element
			if (!serializationContext.Result.Failed)
			{
				// non-empty body, read the child elements:
				if (!reader.IsEmptyElement)
				{
					// advance to the first child element
					SerializationUtilities.SkipToFirstChild(reader);

					// check for extension elements
					DataFlowSerializationHelper serializationHelper = DataFlowSerializationHelper.Instance;
					// Extension elements can only appear before the regular child elements, so
					// they are read once, straight after moving to the first child.
					serializationHelper.ReadExtensions(serializationContext, element, reader);

					// Each pass must either advance the reader through ReadElements or skip one
					// unknown element. This guarantees progress, so the loop ends at the closing
					// tag, at EOF, or on the first failure.
					while (!serializationContext.Result.Failed && !reader.EOF && XmlNodeType.Element == reader.NodeType)
					{
						// Check attributes
						ReadElements(serializationContext, element, reader);
						
						// If we still have not advanced then this element is extra
						if ((!serializationContext.Result.Failed) &&
							!reader.EOF &&
							XmlNodeType.Element == reader.NodeType)
						{
							// An unknown child only produces a message, not a failure, so the load
							// continues. The element is then skipped so the next pass sees a new
							// node.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							// Consume this element so we do not get trapped in a loop
							SerializationUtilities.Skip(reader);
						}
					} // end of elements loop
				}
			}

			// consume the element
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Read any child elements from the serialized XML.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class reads the shared compartment-shape children. This type adds none of
			// its own.
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Create an instance of this element in a partition using the serialized XML
		/// in order to obtain the ID that should be used.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Like Read, this returns null instead of throwing once the result has failed or the
			// reader is not on an element. Callers treat null as "not this type".
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// Quick exit if we failed to deserialize this element
			if (serializationContext.Result.Failed)
			{
				return null;
			}

			// Quick exit if we are past the end of our tree or not on an element
			if (reader.EOF || XmlNodeType.Element != reader.NodeType)
			{
				return null;
			}

			ModelElement instance = null; // resulting instance

			string elementName = reader.LocalName;
			// The tag match uses the current culture, and so do the lookup tables below. A tag
			// that differs only by culture rules is therefore resolved the same way in both
			// places.
			if (String.Compare(elementName, XmlTagName, StringComparison.CurrentCulture) == 0)
			{
				// if the local name is the XML tag name for this element,
				// then call the CreateInstance method!
				instance = CreateInstance(serializationContext, reader, partition);
			}
			else
			{
				// if the local name is NOT the XML tag name for this element,
				// then check if it's an XML tag name registered for a derived type.

				// Note: we're constructing the lookup table on-demand, mainly because
				// there is no place to hook up that code when deserialization is finished.
				if (null == derivedClasses)
				{
					// if there is no lookup table, then construct it
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				// An unknown tag is not an error here. It falls through with instance still null
				// so that another serializer can try it.
				Debug.Assert(null != derivedClasses);
				DomainClassInfo derivedClass = null;
				if (derivedClasses.TryGetValue(elementName, out derivedClass) && (null != derivedClass))
				{
					// Only descendants whose serializer derives from this class can create the
					// instance. Any other serializer type gives null and trips the assert.
					FunctionCallShapeSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FunctionCallShapeSerializerBase;
					Debug.Assert(null != derivedSerializer, "Cannot find serializer for " + derivedClass.Name + "!");

					// we've found the right serializer, call CreateInstance method!
					instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return instance;
		}

		/// <summary>
		/// Create an instance of this element in a partition using the serialized XML,
		/// reading the Id from the attributes or assigning a new Id if the Id is cannot be
		/// deserialized.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Get or create the Id

			// The Id attribute becomes the element's store Id, so monikers written elsewhere in
			// the file resolve to this instance.
			string idString = reader.GetAttribute("Id");
			Guid elementId;
			try
			{
				// A missing or empty Id does not stop the load. A fresh Guid is generated and a
				// MissingId message is reported. Any moniker that pointed at the original element
				// will then fail to resolve.
				if (String.IsNullOrEmpty(idString))
				{
					// there is no Id in the XML, create one:
					elementId = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, elementId);
				}
				else
				{
					// Id in the XML is present, parse it:
					elementId = new Guid(idString);
				}

				// The Id is supplied as a property assignment at construction time because an
				// element's Id cannot be changed after it is created in the partition.
				return new FunctionCallShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, elementId)
					);
			}
			catch (ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
				return null;
			}
			catch (FormatException)
			{
				// Malformed Id text is reported as an invalid Guid value and null is returned. The
				// shape is not created, and nothing is thrown to the caller.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
				return null;
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idString);
				return null;
			}

			#endregion // Get or create the Id
		}

		#region Derived class support (for code that is already generated with types ignoring the possibility of derived types)

		/// <summary>
		/// This table maps XML element tags to concrete descendants of FunctionCallShape. Abstract
		/// descendants are left out because no instance of them can be created.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == derivedClasses);

			// construct the table
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			// The descendants of the shape's domain class are taken from the partition's domain
			// data at the time of the first lookup.
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FunctionCallShapeBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (null != allDescendants)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					// is this a non-abstract class that we need to serialize?
					Type derivedClassType = derivedClass.ImplementationClass;
					if (!derivedClassType.IsAbstract)
					{
						// Serialize this directly
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

						if (null != derivedSerializer)
						{
							// get the XML tag name for this derived class
							string derivedXmlTagName = derivedSerializer.XmlTagName;
							if (!String.IsNullOrEmpty(derivedXmlTagName))
							{
								// Two descendants that share one tag would make Add throw. The
								// assert reports this earlier, in debug builds.
								Debug.Assert(!derivedClasses.ContainsKey(derivedXmlTagName));
								// add it to the table
								derivedClasses.Add(derivedXmlTagName, derivedClass);
							}
						}
					}
					else
					{
						// Skip
					}
				}
			}
		}

		#endregion // Derived class support (for code that is already generated with types ignoring the possibility of derived types)

		#endregion // Serialization

		#region Monikers

		/// <summary>
		/// Create a moniker using the serialized XML.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This mirrors TryCreateInstance but matches moniker tags. It returns null on a failed
			// result, on a non-element node, or on an unknown tag.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			// Quick exit if we failed to deserialize this element
			if (serializationContext.Result.Failed)
			{
				return null;
			}

			// Quick exit if we are past the end of our tree or not on an element
			if (reader.EOF || XmlNodeType.Element != reader.NodeType)
			{
				return null;
			}

			Moniker result = null; // resulting moniker instance

			string elementName = reader.LocalName;

			if (String.Compare(elementName, MonikerTagName, StringComparison.CurrentCulture) == 0)
			{
				// if the local name is the XML tag name for this element,
				// then call the CreateMonikerInstance method!
				result = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
			}
			else
			{
				// if the local name is NOT the XML tag name for this element,
				// then check if it's an XML tag name registered for a derived type.

				// Note: we're constructing the lookup table on-demand, mainly because
				// there is no place to hook up that code when deserialization is finished.
				if (null == derivedClassMonikers)
				{
					// if there is no lookup table, then construct it
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				}

				Debug.Assert(null != derivedClassMonikers);
				DomainClassInfo derivedMonikerClass = null;
				// A tag that is neither this class's moniker tag nor a registered descendant's
				// gives null without any message.
				if (derivedClassMonikers.TryGetValue(elementName, out derivedMonikerClass) && (null != derivedMonikerClass))
				{
					FunctionCallShapeSerializerBase derivedMonikerSerializer = serializationContext.Directory.GetSerializer(derivedMonikerClass.Id) as FunctionCallShapeSerializerBase;
					Debug.Assert(null != derivedMonikerSerializer, "Cannot find serializer for " + derivedMonikerClass.Name + "!");

					// we've found the right serializer, call CreateMonikerInstance method!
					result = derivedMonikerSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Create a moniker using the serialized XML.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			DataFlowSerializationHelper serializationHelper = DataFlowSerializationHelper.Instance;

			#region Get id
			// An empty attribute counts as missing. The message names the attribute, and no
			// moniker is produced.
			string idString = serializationHelper.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (String.IsNullOrEmpty(idString))
			{
				// there is no Id in the XML
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// Id in the XML is present, parse it:
			try
			{
				// Parsing accepts any Guid layout that the Guid constructor understands. For
				// example, a braced value is re-written without braces as 32 hex digits in
				// 8-4-4-4-12 groups. This makes the key match the "D" text that
				// CalculateQualifiedName writes.
				Guid elementId = new Guid(idString);
				// Make sure the same format is used to read back the string from the key
				idString = elementId.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the normalized Id, the relationship class and the shape class.
				// A reference resolves only to a FunctionCallShape that has the same "D" Id.
				MonikerKey key = new MonikerKey(idString, relDomainClassId, FunctionCallShapeBase.DomainClassId, partition.Store);

				Moniker result = new Moniker(key, partition.Store);

				// The file location and, when the reader exposes it, the line and column are
				// stored on the moniker so that an unresolved reference can be reported at its
				// source position.
				result.Location = serializationContext.Location;
				// A reader without line information leaves Line and Column unset rather than
				// failing.
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				if (null != xmlLineInfo)
				{
					result.Line = xmlLineInfo.LineNumber;
					result.Column = xmlLineInfo.LinePosition;
				}

				return result;
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idString);
				return null;
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idString);
				return null;
			}
			#endregion // Get Id
		}

		#region Derived class support (for code that is already generated with types ignoring the possibility of derived types)

		/// <summary>
		/// Unlike the element table, this one keeps abstract descendants as well. A moniker can
		/// refer to any descendant, and only the creation of instances needs a concrete type.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == derivedClassMonikers);

			// construct the table
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FunctionCallShapeBase.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClassInfo.AllDescendants;
			if (null != allDescendants)
			{
				foreach (DomainClassInfo derivedClass in allDescendants)
				{
					// Serialize this directly
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);

					// We need to process all the descendants since we may need to create
					// a moniker for diagram elements
					if (null != derivedSerializer)
					{
						// get the XML tag name for this derived class
						string derivedXmlTagName = derivedSerializer.MonikerTagName;
						if (!String.IsNullOrEmpty(derivedXmlTagName))
						{
							// Duplicate moniker tags among descendants would make Add throw. The
							// assert flags this first in debug builds.
							Debug.Assert(!derivedClassMonikers.ContainsKey(derivedXmlTagName));
							// add it to the table
							derivedClassMonikers.Add(derivedXmlTagName, derivedClass);
						}
					}
				}
			}
		}

		#endregion // Derived class support (for code that is already generated with types ignoring the possibility of derived types)

		/// <summary>
		/// Write a moniker for a ModelElement to XML.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Debug.Asserts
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
			#endregion // Debug.Asserts

			// Note: we can't call the base.WriteMoniker(),
			// because it doesn't know how to calculate the moniker attribute value.
			string monikerValue = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!String.IsNullOrEmpty(monikerValue));

			// write out the moniker element
			writer.WriteStartElement(MonikerTagName);
			// The value goes through the helper instead of the writer directly, so attribute
			// writing follows the same path as other serialized attributes.
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerValue);
			writer.WriteEndElement();
		}

		#endregion // Monikers

		#region Write Xml

		/// <summary>
		/// Write a root element, with namespaces, to XML along with all child
		/// properties, elements and relationships.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Debug.Asserts
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			#endregion // Debug.Asserts

			// A namespace and the domain model namespace declarations are written only when this
			// shape is the document root and a target namespace is given. Nested shapes inherit
			// the namespace from their parent.
			if ((rootElementSettings != null) && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// The Id is always written in "D" form so that CreateInstance can parse it back and
			// monikers can match it.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are written only for a root element, and only if writing the properties
			// did not fail.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// check for extension elements
				DataFlowSerializationHelper serializationHelper = DataFlowSerializationHelper.Instance;
				serializationHelper.WriteExtensions(serializationContext, element, writer);
			}

			// After a failure the start tag is still closed below, so the XML stays well-formed
			// even though the children are left out.
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Write properties, links and child elements to XML.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// As in ReadElements, only the base class's compartment-shape children are written.
			base.WriteElements(serializationContext, element, writer);
		}

		#endregion // Write Xml

		#region Calculate Qualified Name

		/// <summary>
		/// Build a fully qualified name for an element.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory that contains the serializers</param>
		/// <param name="element">The ModelElement instance</param>
		/// <returns>A names that fully qualifies the element</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// The cast result is used without a null check, so a non-FunctionCallShape argument
			// makes the call throw in release builds.
			FunctionCallShape typedElement = element as FunctionCallShape;
			Debug.Assert(typedElement != null, "Expecting an instance of FunctionCallShape!");

			// Id (based on standard Id generation algorithm)
			return typedElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		#endregion // Calculate Qualified Name

		#region Get Moniker Qualifier

		/// <summary>
		/// Returns a prefix to be used for monikers of elements of this type.
		/// </summary>
		/// <param name="directory">The DomainXmlSerializerDirectory that contains the serializers.</param>
		/// <param name="element">A ModelElement instance that is about to be serialized.</param>
		/// <returns>A prefix that is prepended to all monikers for instances of this element, which together with the generated Id creates a unique key.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// The qualifier is empty, so a moniker key is made of the Id alone. Shapes are
			// therefore told apart only by their Guid.
			return String.Empty;
		}

		#endregion // Get Moniker Qualifier
	}

	/// <summary>
	/// The XML serializer for the FunctionCallShape type.
	/// </summary>
	public class FunctionCallShapeSerializer : FunctionCallShapeSerializerBase
	{
		#region Construction and destruction

		/// <summary>
		/// Initializes a new instance of the <see cref="FunctionCallShapeSerializer"/> class.
		/// </summary>
		public FunctionCallShapeSerializer()
		{}

		#endregion // Construction and destruction
	}
}

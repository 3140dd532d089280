using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Diagnostics;
namespace ValraLix.Flow.DataFlow
{
	/// <summary>Xml Serializer for ProgramSwimLane.</summary>
	public class ProgramSwimLaneSerializer : SwimlaneShapeSerializer
	{
		#region Constructor
		public ProgramSwimLaneSerializer()
		{
		}
		#endregion
		#region Overrides
		/// <summary>Resetting the serializer.</summary>
		public override void Reset() 
		{
			// Both lookup tables are built lazily from the serializer directory, so clearing them
			// here forces a rebuild on next use against the current directory.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		/// <summary>XML TagName for element.</summary>
		public override string XmlTagName { [DebuggerStepThrough] get { return "programSwimLane"; } }
		/// <summary>Name of the xml tag used when reading/writing monikers to xml.</summary>
		public override string MonikerTagName { [DebuggerStepThrough] get { return "programSwimLaneMoniker"; } }
		/// <summary>Name of the xml attribute used when reading/writing the qualified name as a moniker.</summary>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return "Id"; } }
		/// <summary>Read the serialized state for this model element from the XmlReader.</summary>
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
			// basic properties stored as xml attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child content is read only if the attributes were read without failure, so one bad
			// attribute does not produce a cascade of later errors.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// move to the next element and skip whitespaces;
					// note that this does not move if the content is empty
					SerializationUtilities.SkipToFirstChild(reader);
					// Extension data is read before the nested elements, matching the order Write
					// emits them.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// ReadElements consumes the children it recognises; any element still current
					// after it returns is unknown, so it is reported and skipped to keep the loop
					// moving.
					while (!serializationContext.Result.Failed &&
						!reader.EOF &&
						reader.NodeType == XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed &&
							!reader.EOF &&
							reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// move to the next element and skip whitespaces
			SerializationUtilities.Skip(reader);
		}
		/// <summary>Tries to create an element based on the element name in
		/// the XmlReader or returns null if it fails.</summary>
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
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact tag match creates this class directly; any other tag falls through to
				// the table of derived classes that registered their own tag names.
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
					element = CreateInstance(serializationContext, reader, partition);
				else
				{
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo classInfo = null;
					// Tags unknown to this class or its descendants leave element null, letting
					// the caller decide how to handle an unrecognised element.
					if (derivedClasses.TryGetValue(localName, out classInfo) && classInfo != null)
					{
						ProgramSwimLaneSerializer classSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as ProgramSwimLaneSerializer;
						Debug.Assert(classSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						// The derived class's own serializer creates the instance so its type and
						// construction rules apply.
						element = classSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>Creates an instance of ProgramSwimLane based on the element name in the XmlReader.</summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			string id = reader.GetAttribute("Id");
			Guid idOfNewElement;
			try
			{
				if (string.IsNullOrEmpty(id))
				{
					// resolve id
					idOfNewElement = Guid.NewGuid();
					// A missing Id is not fatal: a fresh Guid is generated so the lane still
					// loads, and the substitution is reported so the file can be corrected.
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idOfNewElement);
				}
				else
				{
					// Throws FormatException or OverflowException on a malformed Id; the handlers
					// below turn these into an invalid-property message and a null result instead
					// of aborting the load.
					idOfNewElement = new Guid(id);
				}
				// The identifier read from the file becomes the element's Id, so monikers written
				// with that Id resolve back to this lane after loading.
				return new ProgramSwimLane(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, idOfNewElement) );
			}
			catch (ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), id);
			}
			// Reached only after an invalid Id was reported; callers get null and no element is
			// created in the partition.
			return null;
		}
		/// <summary>Constructing the lookup table for the derived classes.</summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ProgramSwimLane.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = classInfo.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo descendant in descendants)
				{
					Type domainClassType = descendant.ImplementationClass;
					// Abstract descendants cannot be instantiated, so they get no entry and their
					// tag is never matched here.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if (descendantSerializer != null)
						{
							string xmlTagName = descendantSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants sharing a tag name would make the lookup
								// ambiguous; Add would throw on the duplicate.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, descendant);
							} // end if
						} // end if
					} // end if
				} // end foreach
			}
		}
		/// <summary>Tries to create a moniker based on the element name in the XmlReader.</summary>
		/// <remarks>Note that you should support reading monikers to be "future proof". Although
		/// your serializer might never write monikers out, newer versions of your DSL might use monikers
		/// which this version of the serializer also must be able to read in.</remarks>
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
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo classInfo = null;
					if (derivedClassMonikers.TryGetValue(localName, out classInfo) && classInfo != null)
					{
						ProgramSwimLaneSerializer classSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as ProgramSwimLaneSerializer;
						Debug.Assert(classSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						moniker = classSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>Creates a moniker instance.</summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string value = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An empty or absent Id attribute cannot identify any lane, so it is reported and no
			// moniker is created.
			if (string.IsNullOrEmpty(value))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid guidValue = new Guid(value);
				// Normalising to the "D" form lets an Id written with braces or different letter
				// case match the key produced by CalculateQualifiedName, e.g. "{ABC...}" and
				// "abc..." yield the same moniker key.
				value = guidValue.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				// The key combines the Id with the relationship and the ProgramSwimLane class, so
				// resolution looks only among lanes for this relationship.
				Moniker moniker = new Moniker(new MonikerKey(value, relDomainClassId, ProgramSwimLane.DomainClassId, partition.Store), partition.Store);
				moniker.Location = serializationContext.Location;
				// setting debugging information
				IXmlLineInfo li = reader as IXmlLineInfo;
				if (li != null)
				{
					moniker.Line = li.LineNumber;
					moniker.Column = li.LinePosition;
				}
				return moniker;
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), value);
				return null;
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), value);
				return null;
			}
		}
		/// <summary>Constructing the lookup table for the derived class monikers.</summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ProgramSwimLane.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = classInfo.AllDescendants;
			if (descendants != null)
			{
				// Unlike the element table, abstract descendants are kept here because a reference
				// may name an abstract type.
				foreach (DomainClassInfo descendant in descendants)
				{
					DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if (descendantSerializer != null)
					{
						string monikerTagName = descendantSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, descendant);
						}
					}
				}
			}
		}
		/// <summary>Write the moniker to XmlWriter.</summary>
		/// <remarks>Note that you should try to always store domain properties as monikers. Monikers will allow your
		/// DSL to be "future proof". Besides allowing to store domain references more easily, which changes
		/// to the DSL, newer DSL versions might allow you to store an element by moniker which old tooling does not
		/// even know about. The old tooling can still read and write your DSL, but might preserve that by monikers
		/// which can then be resolved later on by newer tooling.</remarks>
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
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		/// <summary>Write the serialized state for this ModelElement to the XmlWriter.</summary>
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
			// output targetNamespace from settings
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// When a target namespace is given this element is a document root, so the domain
				// model namespaces are declared on it too.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
				writer.WriteStartElement(XmlTagName);
			// output dslVersion from settings
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// basic properties are stored as xml attributes
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Extensions are written only for root elements, i.e. when settings are supplied.
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				// write nested elements
				WriteElements(serializationContext, element, writer);
			}
			// Always closes the start element, even after a failure, so the output XML stays well
			// formed.
			writer.WriteEndElement();
		}
		#endregion
		#region Serialization
		/// <summary>Calculate the qualified name for the specified element.</summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) 
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			ProgramSwimLane model = element as ProgramSwimLane;
			Debug.Assert(model != null, "Expecting an instance of ProgramSwimLane!");
			// The qualified name is just the Id in "D" form, the same form CreateMonikerInstance
			// normalises to.
			return model.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
		/// <summary>Get the qualifier portion of the qualified name of the given element.</summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) 
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			// Lanes are referenced by a globally unique Id alone, so no qualifier is needed.
			return string.Empty;
		}
		#endregion
		#region Fields
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion
	}
}

// Stand-in for the Modeling SDK (DSL Tools runtime): base classes of the generated XML serializers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Base of all XML serializers.</summary>
	public abstract class DomainXmlSerializer
	{
		protected DomainXmlSerializer() { }

		/// <summary>Drops the lookup tables built for one store.</summary>
		public virtual void Reset() { }
	}

	/// <summary>
	/// Reads and writes the elements of one domain class. The generated serializers override the members to read
	/// and write their properties and child elements; the defaults here read and write an element with its id,
	/// look up derived classes by tag, and turn references into monikers through the relationship serializers.
	/// </summary>
	public class DomainClassXmlSerializer : DomainXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedByTag;
		private Dictionary<string, DomainClassInfo> derivedByMonikerTag;

		public DomainClassXmlSerializer() { }

		/// <summary>The domain class this serializer was registered for in its directory (empty when made directly).</summary>
		public Guid DomainClassId { get; internal set; }
		internal Store Store { get; set; }

		internal Type ImplementationClass
		{
			get
			{
				if (Store == null || DomainClassId == Guid.Empty) return null;
				var info = Store.DomainDataDirectory.FindDomainClass(DomainClassId);
				return info == null ? null : info.ImplementationClass;
			}
		}

		public override void Reset()
		{
			base.Reset();
			derivedByTag = null;
			derivedByMonikerTag = null;
		}

		#region Names
		/// <summary>Tag of the element that holds an instance.</summary>
		public virtual string XmlTagName { get { return string.Empty; } }
		/// <summary>Tag of the element that holds a reference to an instance; empty when instances are not referenced.</summary>
		public virtual string MonikerTagName { get { return string.Empty; } }
		/// <summary>Attribute of the moniker element that holds the reference.</summary>
		public virtual string MonikerAttributeName { get { return string.Empty; } }

		/// <summary>The name a moniker uses to find the element; the default is its id.</summary>
		public virtual string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.Id.ToString("D", CultureInfo.InvariantCulture);
		}

		/// <summary>The part of the qualified name shared by the elements of one model; the default is none.</summary>
		public virtual string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			return string.Empty;
		}

		/// <summary>Whether the default Write puts the element's id in an "Id" attribute.</summary>
		protected virtual bool WritesIdAttribute { get { return false; } }
		#endregion

		#region Reading
		/// <summary>
		/// Reads the element the reader is on into the given instance: attributes, then the child elements through
		/// ReadElements (unknown ones are reported and skipped); the reader ends after the element.
		/// </summary>
		public virtual void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (reader == null) throw new ArgumentNullException("reader");
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				ReadChildren(serializationContext, element, reader);
			}
			SerializationUtilities.Skip(reader);
		}

		/// <summary>Reads child elements until the end tag; what ReadElements leaves is reported and skipped.</summary>
		protected void ReadChildren(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "extensions")
				SerializationUtilities.ReadExtensions(serializationContext, reader, element.Partition);
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadElements(serializationContext, element, reader);
				if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
						string.Format(CultureInfo.CurrentCulture, "Unexpected element '{0}' is ignored.", reader.Name), reader as IXmlLineInfo);
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>Reads the properties held in attributes; the reader stays on the start tag.</summary>
		protected virtual void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>Reads the child elements this class knows; returns on the first one it does not.</summary>
		protected virtual void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
		}

		/// <summary>Creates the instance the reader's element holds if its tag is this class's or a derived class's; null otherwise.</summary>
		public virtual ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (partition == null) throw new ArgumentNullException("partition");
			if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element) return null;
			string localName = reader.LocalName;
			if (!string.IsNullOrEmpty(XmlTagName) && string.Equals(localName, XmlTagName, StringComparison.Ordinal))
				return CreateInstance(serializationContext, reader, partition);
			var derived = DerivedClassFor(serializationContext, partition, localName, false);
			if (derived == null) return null;
			var serializer = serializationContext.Directory.GetSerializer(derived.Id);
			return serializer == null || ReferenceEquals(serializer, this) ? null : serializer.CreateInstance(serializationContext, reader, partition);
		}

		/// <summary>Creates an instance of this serializer's class, with the id of the "Id" attribute when there is one.</summary>
		protected virtual ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			var info = partition.DomainDataDirectory.FindDomainClass(DomainClassId);
			if (info == null || info.ImplementationClass.IsAbstract) return null;
			var props = new List<PropertyAssignment>();
			Guid id;
			string idString = reader == null ? null : reader.GetAttribute("Id");
			if (!string.IsNullOrEmpty(idString) && Guid.TryParse(idString, out id))
				props.Add(new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			var rel = info as DomainRelationshipInfo;
			if (rel != null)
			{
				var roles = new List<RoleAssignment>();
				foreach (var role in rel.DomainRoles) roles.Add(RoleAssignment.CreatePlaceholderRoleAssignment(role.Id));
				return partition.ElementFactory.CreateElementLink(rel, props.ToArray(), roles.ToArray());
			}
			return partition.ElementFactory.CreateElement(info, props.ToArray());
		}

		/// <summary>Calls the protected CreateInstance of another serializer (derived serializers reach it so).</summary>
		internal ModelElement CreateInstanceInternal(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return CreateInstance(serializationContext, reader, partition);
		}

		/// <summary>
		/// The derived class whose serializer uses the tag (element tag, or moniker tag); abstract classes count only for monikers.
		/// Built once per serializer; the first class with a tag keeps it.
		/// </summary>
		private DomainClassInfo DerivedClassFor(SerializationContext serializationContext, Partition partition, string tag, bool moniker)
		{
			var table = moniker ? derivedByMonikerTag : derivedByTag;
			if (table == null)
			{
				table = new Dictionary<string, DomainClassInfo>(StringComparer.Ordinal);
				var info = partition.DomainDataDirectory.FindDomainClass(DomainClassId);
				if (info != null)
					foreach (var d in info.AllDescendants)
					{
						if (!moniker && d.ImplementationClass.IsAbstract) continue;
						var s = serializationContext.Directory.GetSerializer(d.Id);
						if (s == null) continue;
						string t = moniker ? s.MonikerTagName : s.XmlTagName;
						if (!string.IsNullOrEmpty(t) && !table.ContainsKey(t)) table.Add(t, d);
					}
				if (moniker) derivedByMonikerTag = table; else derivedByTag = table;
			}
			DomainClassInfo result;
			return table.TryGetValue(tag, out result) ? result : null;
		}
		#endregion

		#region Monikers
		/// <summary>
		/// Makes a moniker from the reader's element if it is this class's (or a derived class's) moniker element;
		/// null otherwise. The moniker is resolved when the load transaction commits.
		/// </summary>
		public virtual Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (partition == null) throw new ArgumentNullException("partition");
			if (serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element) return null;
			string localName = reader.LocalName;
			if (!string.IsNullOrEmpty(MonikerTagName) && string.Equals(localName, MonikerTagName, StringComparison.Ordinal))
				return CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
			var derived = DerivedClassFor(serializationContext, partition, localName, true);
			if (derived == null) return null;
			var serializer = serializationContext.Directory.GetSerializer(derived.Id);
			return serializer == null || ReferenceEquals(serializer, this) ? null : serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		}

		/// <summary>Reads the moniker attribute and lets the relationship serializer qualify it.</summary>
		protected virtual Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (reader == null) throw new ArgumentNullException("reader");
			if (partition == null) throw new ArgumentNullException("partition");
			string value = reader.GetAttribute(MonikerAttributeName);
			if (string.IsNullOrEmpty(value))
			{
				SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning,
					string.Format(CultureInfo.CurrentCulture, "Moniker attribute '{0}' is missing.", MonikerAttributeName), reader as IXmlLineInfo);
				return null;
			}
			var relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Moniker moniker;
			if (relSerializer != null && sourceRolePlayer != null)
				moniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, DomainClassId, value, partition.Store);
			else
				moniker = new Moniker(new MonikerKey(value, relDomainClassId, DomainClassId, partition.Store), partition.Store);
			if (moniker == null) return null;
			moniker.Location = serializationContext.Location;
			var lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null && lineInfo.HasLineInfo())
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		}

		/// <summary>Writes a moniker element naming the element, in the form the relationship serializer gives.</summary>
		public virtual void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			if (string.IsNullOrEmpty(MonikerTagName))
			{
				SerializationUtilities.AddMessage(serializationContext.Result, serializationContext.Location, SerializationMessageKind.Error,
					string.Format(CultureInfo.CurrentCulture, "A {0} cannot be referenced by moniker.", element.GetDomainClass().Name), 0, 0);
				return;
			}
			string value = relSerializer != null && sourceRolePlayer != null
				? relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element)
				: CalculateQualifiedName(serializationContext.Directory, element);
			writer.WriteStartElement(MonikerTagName);
			writer.WriteAttributeString(MonikerAttributeName, value);
			writer.WriteEndElement();
		}
		#endregion

		#region Writing
		/// <summary>Writes the element (not as a root).</summary>
		public void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			Write(serializationContext, element, writer, null);
		}

		/// <summary>
		/// Writes the element: its tag (with the namespaces and version when it is the root), its attributes and its
		/// child elements.
		/// </summary>
		public virtual void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			WriteStartElement(serializationContext, element, writer, rootElementSettings);
			if (WritesIdAttribute) writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.InvariantCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			if (!serializationContext.Result.Failed)
				WriteElements(serializationContext, element, writer);
			writer.WriteEndElement();
		}

		/// <summary>Writes the start tag; a root gets its namespace, the other namespaces' prefixes and the version.</summary>
		protected void WriteStartElement(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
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
		}

		protected virtual void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}

		protected virtual void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
		}
		#endregion
	}

	/// <summary>
	/// Reads and writes the links of one domain relationship. A link is written inside its source element, with
	/// its target as a moniker; the default Read fills the target role from that moniker.
	/// </summary>
	public class DomainRelationshipXmlSerializer : DomainClassXmlSerializer
	{
		public DomainRelationshipXmlSerializer() { }

		/// <summary>Whether links are written with their "Id" attribute.</summary>
		public virtual bool SerializesId { get { return true; } }

		/// <summary>Whether links are always written in full form (as the relationship element).</summary>
		public virtual bool UsesFullForm { get { return false; } }

		protected override bool WritesIdAttribute { get { return SerializesId; } }

		/// <summary>Creates a link of a class derived from this relationship from the reader's element; null otherwise.</summary>
		public virtual ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			if (reader == null) throw new ArgumentNullException("reader");
			if (!string.IsNullOrEmpty(XmlTagName) && string.Equals(reader.LocalName, XmlTagName, StringComparison.Ordinal)) return null;
			return TryCreateInstance(serializationContext, reader, partition) as ElementLink;
		}

		private DomainRelationshipInfo Relationship(Store store)
		{
			return store == null ? null : store.DomainDataDirectory.FindDomainRelationship(DomainClassId);
		}

		/// <summary>Reads the link: attributes, then the target moniker, then the child elements.</summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (reader == null) throw new ArgumentNullException("reader");
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				SerializationUtilities.SkipToFirstChild(reader);
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "extensions")
					SerializationUtilities.ReadExtensions(serializationContext, reader, element.Partition);
				ReadTargetMoniker(serializationContext, (ElementLink)element, reader);
				ReadChildren(serializationContext, element, reader);
			}
			SerializationUtilities.Skip(reader);
		}

		private void ReadTargetMoniker(SerializationContext serializationContext, ElementLink link, XmlReader reader)
		{
			var rel = link.GetDomainRelationship();
			if (rel.DomainRoles.Count != 2) return;
			var source = rel.DomainRoles[0];
			var target = rel.DomainRoles[1];
			if (link.GetRolePlayer(target) != null) return;
			var targetSerializer = serializationContext.Directory.GetSerializer(target.RolePlayer.Id);
			if (targetSerializer == null || serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element) return;
			var moniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, link.GetRolePlayer(source), rel.Id, link.Partition);
			if (moniker == null) return;
			DomainRoleInfo.SetRolePlayerMoniker(link, target.Id, moniker);
			SerializationUtilities.Skip(reader);
		}

		/// <summary>Writes the link with its target as a moniker.</summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (element == null) throw new ArgumentNullException("element");
			if (writer == null) throw new ArgumentNullException("writer");
			var link = (ElementLink)element;
			WriteStartElement(serializationContext, element, writer, rootElementSettings);
			if (SerializesId) writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.InvariantCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			var rel = link.GetDomainRelationship();
			if (!serializationContext.Result.Failed && rel.DomainRoles.Count == 2)
			{
				var source = link.GetRolePlayer(rel.DomainRoles[0]);
				var target = link.GetRolePlayer(rel.DomainRoles[1]);
				if (target != null)
				{
					var targetSerializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
					if (targetSerializer != null) targetSerializer.WriteMoniker(serializationContext, target, writer, source ?? target, this);
				}
			}
			if (!serializationContext.Result.Failed)
				WriteElements(serializationContext, element, writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Turns a reference read from the file into a moniker: a name that does not start with '/' is relative to
		/// the source element's qualifier.
		/// </summary>
		public virtual Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, Guid domainClassId, string monikerString, Store store)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (string.IsNullOrEmpty(monikerString)) throw new ArgumentNullException("monikerString");
			if (store == null) throw new ArgumentNullException("store");
			string name = monikerString;
			if (!SimpleMonikerResolver.IsFullyQualified(monikerString) && sourceElement != null)
			{
				var sourceSerializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string qualifier = sourceSerializer == null ? string.Empty : sourceSerializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);
				name = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", qualifier, monikerString);
			}
			return new Moniker(new MonikerKey(name, DomainClassId, domainClassId, store), store);
		}

		/// <summary>
		/// The reference written for the target: its qualified name, relative (without the shared qualifier) when
		/// source and target share one.
		/// </summary>
		public virtual string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			var directory = serializationContext.Directory;
			var targetSerializer = directory.GetSerializer(targetElement.GetDomainClass().Id);
			if (targetSerializer == null) return targetElement.Id.ToString("D", CultureInfo.InvariantCulture);
			string name = targetSerializer.CalculateQualifiedName(directory, targetElement);
			string qualifier = targetSerializer.GetMonikerQualifier(directory, targetElement);
			if (!string.IsNullOrEmpty(qualifier) && sourceElement != null)
			{
				var sourceSerializer = directory.GetSerializer(sourceElement.GetDomainClass().Id);
				string sourceQualifier = sourceSerializer == null ? null : sourceSerializer.GetMonikerQualifier(directory, sourceElement);
				if (string.Equals(qualifier, sourceQualifier, StringComparison.Ordinal) && name.StartsWith(qualifier + "/", StringComparison.Ordinal))
				{
					string partial = name.Substring(qualifier.Length + 1);
					if (!SimpleMonikerResolver.IsFullyQualified(partial)) name = partial;
				}
			}
			return name;
		}
	}
}

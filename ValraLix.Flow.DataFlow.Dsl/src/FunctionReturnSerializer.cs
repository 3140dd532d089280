/*
 * Reads and writes FunctionReturn model elements as XML for a Microsoft.VisualStudio.Modeling
 * store, and reads and writes the moniker elements that refer to them. On load, TryCreateInstance
 * matches the current tag either to this class or, through a lazily built table of descendant tag
 * names, to a derived class's serializer, and CreateInstance builds the element with the Guid from
 * its "Id" attribute. Read then fills the two attributes, any extensions and child elements.
 * References are written and read as moniker elements whose Id is the element's Guid in "D" form,
 * so what Write emits and what CreateMonikerInstance keys on match. The two lookup tables are the
 * only state and are cleared by Reset; most steps stop doing work once serializationContext.Result
 * records a failure.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Adds the externalVisible and internalRecordId attributes to what
	/// FieldedDefinitionBaseSerializer handles, and uses the element Id as the moniker key.
	/// </summary>
	public class FunctionReturnSerializer : FieldedDefinitionBaseSerializer
	{
		/// <summary>
		/// Maps the XML tag name of each non-abstract descendant of FunctionReturn to its class
		/// info; null until the first unmatched tag is seen in TryCreateInstance.
		/// </summary>
		private Dictionary<string,DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same idea for moniker tag names, built on the first unmatched moniker tag; unlike
		/// derivedClasses it also holds abstract descendants.
		/// </summary>
		private Dictionary<string,DomainClassInfo> derivedClassMonikers;
		public FunctionReturnSerializer() { }
		/// <summary>
		/// Drops both lookup tables so the next lookup rebuilds them from the current domain
		/// directory and serializer set.
		/// </summary>
		public override void Reset() {
		base.Reset();
		this.derivedClasses = null;
		this.derivedClassMonikers = null;
}
		public override string XmlTagName { [DebuggerStepThrough] get { return "functionReturn";} }
		public override string MonikerTagName { [DebuggerStepThrough] get { return "functionReturnMoniker";} }
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return "Id";} }
		/// <summary>
		/// Expects the reader on this element's start tag and leaves it past the element's end,
		/// whether reading succeeded, failed or the element was empty.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
		Debug.Assert(serializationContext != null);
		if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
		Debug.Assert(element != null);
		if (element == null) throw new System.ArgumentNullException("element");
		Debug.Assert(reader != null);
		if (reader == null) throw new System.ArgumentNullException("reader");
		// Attributes must be read while the reader is still on the start tag, before
		// SkipToFirstChild moves it into the content.
		this.ReadPropertiesFromAttributes(serializationContext, element, reader);
		if (!serializationContext.Result.Failed)
		{
		if (!reader.IsEmptyElement)
		{
		SerializationUtilities.SkipToFirstChild(reader);
		DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
		// Each pass lets the base class consume the child elements it knows; any element still
		// current afterwards is unknown, so it is reported and skipped, which keeps the loop
		// moving instead of stopping on the same node forever.
		while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
		{
		base.ReadElements(serializationContext, element, reader);
		if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
		{
		DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
		SerializationUtilities.Skip(reader);
		}
		}
		}
		}
		// Consumes the end tag, or the empty element itself, so the caller's reader sits on the
		// next sibling.
		SerializationUtilities.Skip(reader);
}
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader) {
		base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		// The cast is only asserted; the null checks are left to the base read and to the
		// Result.Failed guards.
		FunctionReturn instance = element as FunctionReturn;
		Debug.Assert(instance != null, "Expecting an instance of FunctionReturn");
		if (!serializationContext.Result.Failed)
		{
		string strValue;
		strValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "externalVisible");
		if (strValue != null)
		{
		Boolean propertyValue;
		// A value that cannot convert is not fatal: it is reported through IgnoredPropertyValue
		// and ExternalVisible keeps its current value.
		if (SerializationUtilities.TryGetValue<Boolean>(serializationContext, strValue, out propertyValue))
		{
		instance.ExternalVisible = propertyValue;
		} else {
		DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "externalVisible", typeof(Boolean), strValue);
		}
		}
		}
		if (!serializationContext.Result.Failed)
		{
		string strValue;
		strValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "internalRecordId");
		if (strValue != null)
		{
		Byte propertyValue;
		// The target is a Byte, so only 0 to 255 is accepted; for example "300" fails conversion
		// and InternalRecordId keeps its current value.
		if (SerializationUtilities.TryGetValue<Byte>(serializationContext, strValue, out propertyValue))
		{
		instance.InternalRecordId = propertyValue;
		} else {
		DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "internalRecordId", typeof(Byte), strValue);
		}
		}
		}
		}
		/// <summary>
		/// Returns null without error when the reader is not on an element, a failure is already
		/// recorded, or the tag belongs to neither FunctionReturn nor any registered descendant,
		/// leaving the caller to decide what an unmatched tag means.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
		Debug.Assert(serializationContext != null);
		if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
		Debug.Assert(reader != null);
		if (reader == null) throw new System.ArgumentNullException("reader");
		Debug.Assert(partition != null);
		if (partition == null) throw new System.ArgumentNullException("partition");
		ModelElement element = null;
		if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
		{
		string elementName = reader.LocalName;
		// An exact match on "functionReturn" creates the base type here; any other tag may still
		// name a derived class.
		if (string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
		{
		element = this.CreateInstance(serializationContext, reader, partition);
		} else {
		// The table is built once and then reused for every later call until Reset.
		if (this.derivedClasses == null) this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
		Debug.Assert(this.derivedClasses != null);
		DomainClassInfo derivedClassInfo;
		if (this.derivedClasses.TryGetValue(elementName, out derivedClassInfo) && derivedClassInfo != null)
		{
		// Creation is handed to the descendant's own serializer so the element gets the derived
		// class, which requires that serializer to derive from FunctionReturnSerializer.
		FunctionReturnSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as FunctionReturnSerializer;
		Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
		element = derivedSerializer.CreateInstance(serializationContext, reader, partition);
		}
		}
		}
		return element;
}
		/// <summary>
		/// Builds the element with the Id taken from the file so monikers written with that Id can
		/// be resolved to it; returns null if the Id text is malformed.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition) {
		ModelElement element = null;
		string idStr = reader.GetAttribute("Id");
		Guid idValue;
		try
		{
		// A missing or empty Id does not stop loading: a fresh Guid is made and MissingId is
		// reported, so references that used the lost Id will not resolve to this element.
		if (string.IsNullOrEmpty(idStr))
		{
		idValue = Guid.NewGuid();
		DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, idValue);
		} else {
		// The Guid constructor throws FormatException or OverflowException on malformed text; the
		// catch blocks turn these into an InvalidPropertyValue message and a null result.
		idValue = new Guid(idStr);
		}
		// Assigning the Id at construction through PropertyAssignment means the element is created
		// with the file's Id rather than a new one.
		element = new FunctionReturn(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, idValue));
		}
		catch(ArgumentNullException)
		{
		DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
		element = null;
		}
		catch(FormatException)
		{
		DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
		element = null;
		}
		catch(OverflowException)
		{
		DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idStr);
		element = null;
		}
		return element;
		}
		/// <summary>
		/// Registers each non-abstract descendant that has a serializer with a non-empty tag;
		/// abstract ones are left out because no instance of them can be created.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
		Debug.Assert(this.derivedClasses == null);
		this.derivedClasses = new Dictionary<string,DomainClassInfo>(StringComparer.CurrentCulture);
		DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(FunctionReturn.DomainClassId);
		Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
		if (classInfo.AllDescendants != null)
		{
		foreach(DomainClassInfo descendantInfo in classInfo.AllDescendants)
		{
		Type descendantType = descendantInfo.ImplementationClass;
		if (!descendantType.IsAbstract)
		{
		DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendantInfo.Id);
		if (descendantSerializer != null)
		{
		string descendantTagName = descendantSerializer.XmlTagName;
		if (!string.IsNullOrEmpty(descendantTagName))
		{
		// A duplicate tag is only asserted in debug builds; Dictionary.Add still throws
		// ArgumentException on it in any build.
		Debug.Assert(!this.derivedClasses.ContainsKey(descendantTagName));
		this.derivedClasses.Add(descendantTagName, descendantInfo);
		}
		}
		}
		}
		}
}
		/// <summary>
		/// Mirrors TryCreateInstance for references: an exact "functionReturnMoniker" tag is
		/// handled here, other tags go through the moniker table, and an unknown tag yields null.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
		Debug.Assert(serializationContext != null);
		if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
		Debug.Assert(reader != null);
		if (reader == null) throw new System.ArgumentNullException("reader");
		Debug.Assert(sourceRolePlayer != null);
		if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
		Debug.Assert(partition != null);
		if (partition == null) throw new System.ArgumentNullException("partition");
		Moniker moniker = null;
		if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
		{
		string elementName = reader.LocalName;
		if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
		{
		moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		} else {
		// Built lazily and cached like derivedClasses, and cleared by the same Reset.
		if (this.derivedClassMonikers == null) this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
		Debug.Assert(this.derivedClassMonikers != null);
		DomainClassInfo derivedClassInfo;
		if (this.derivedClassMonikers.TryGetValue(elementName, out derivedClassInfo) && derivedClassInfo != null)
		{
		FunctionReturnSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as FunctionReturnSerializer;
		Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
		moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
		}
		}
		}
		return moniker;
}
		/// <summary>
		/// Returns null, after reporting, when the Id attribute is missing or not a valid Guid;
		/// otherwise an unresolved moniker that the store resolves later.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition) {
		// The attribute is read in the context of sourceRolePlayer, the element that holds the
		// reference, not the referenced element.
		string idStr = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
		if (string.IsNullOrEmpty(idStr))
		{
		DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
		return null;
		}
		try
		{
		Guid idValue = new Guid(idStr);
		// Normalising the Guid text makes references match regardless of how they were written;
		// for example 32 hex digits without hyphens become the hyphenated 8-4-4-4-12 form that
		// CalculateQualifiedName produces.
		idStr = idValue.ToString("D", CultureInfo.CurrentCulture);
		Moniker moniker = new Moniker(new MonikerKey(idStr, relDomainClassId, FunctionReturn.DomainClassId, partition.Store), partition.Store);
		moniker.Location = serializationContext.Location;
		// When the reader exposes line information the moniker carries the position of the
		// reference in the file.
		IXmlLineInfo info = reader as IXmlLineInfo;
		if (info != null)
		{
		moniker.Line = info.LineNumber;
		moniker.Column = info.LinePosition;
		}
		return moniker;
		}
		catch(FormatException)
		{
		DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idStr);
		return null;
		}
		catch(OverflowException)
		{
		DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), idStr);
		return null;
		}
		}
		/// <summary>
		/// Unlike ConstructDerivedClassesLookupTable there is no abstract check here, so abstract
		/// descendants with a serializer and moniker tag are registered too.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory) {
		Debug.Assert(this.derivedClassMonikers == null);
		this.derivedClassMonikers = new Dictionary<string,DomainClassInfo>(StringComparer.CurrentCulture);
		DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(FunctionReturn.DomainClassId);
		Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
		if (classInfo.AllDescendants != null)
		{
		foreach(DomainClassInfo descendantInfo in classInfo.AllDescendants)
		{
		DomainClassXmlSerializer descendantSerializer = serializationContext.Directory.GetSerializer(descendantInfo.Id);
		if (descendantSerializer != null)
		{
		string descendantMonikerTagName = descendantSerializer.MonikerTagName;
		if (!string.IsNullOrEmpty(descendantMonikerTagName))
		{
		Debug.Assert(!this.derivedClassMonikers.ContainsKey(descendantMonikerTagName));
		this.derivedClassMonikers.Add(descendantMonikerTagName, descendantInfo);
		}
		}
		}
		}
		}
		/// <summary>
		/// Writes an empty reference element, for example functionReturnMoniker with an Id
		/// attribute holding the element Guid; sourceRolePlayer and relSerializer are only
		/// null-checked.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer) {
		Debug.Assert(serializationContext != null);
		if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
		Debug.Assert(element != null);
		if (element == null) throw new System.ArgumentNullException("element");
		Debug.Assert(writer != null);
		if (writer == null) throw new System.ArgumentNullException("writer");
		Debug.Assert(sourceRolePlayer != null);
		if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
		Debug.Assert(relSerializer != null);
		if (relSerializer == null) throw new System.ArgumentNullException("relSerializer");
		// This is the same "D" Guid text that Write puts in the element's Id attribute, which is
		// what lets the reference be matched on load.
		string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
		Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
		writer.WriteStartElement(this.MonikerTagName);
		DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
		writer.WriteEndElement();
}
		/// <summary>
		/// Writes the element as a start tag, the Id and property attributes, optional extensions
		/// and child elements, then the end tag, which is emitted even after a failure so the XML
		/// stays balanced.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings) {
		Debug.Assert(serializationContext != null);
		if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
		Debug.Assert(element != null);
		if (element == null) throw new System.ArgumentNullException("element");
		Debug.Assert(writer != null);
		if (writer == null) throw new System.ArgumentNullException("writer");
		// Only settings with a non-empty SchemaTargetNamespace make this a root element that
		// declares the schema and domain model namespaces; settings with an empty namespace still
		// allow dslVersion and extensions below.
		bool rootElement = (rootElementSettings != null) && (!string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace));
		if (rootElement)
		{
		string schemaNamespace = rootElementSettings.SchemaTargetNamespace;
		writer.WriteStartElement(this.XmlTagName, schemaNamespace);
		SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, schemaNamespace);
		} else {
		writer.WriteStartElement(this.XmlTagName);
		}
		// ToString(4) writes all four version components, for example 1.0.0.0.
		if (rootElementSettings != null && rootElementSettings.Version != null) writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
		// The Id is written directly rather than through the helper, so it appears even if
		// extension or property writing fails later.
		writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
		this.WritePropertiesAsAttributes(serializationContext, element, writer);
		// Extensions are written only when rootElementSettings is supplied, matching the
		// ReadExtensions call on the read side.
		if (rootElementSettings != null && !serializationContext.Result.Failed)
		{
		DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
		}
		if (!serializationContext.Result.Failed) {
		// Child elements are skipped once a failure is recorded, but the end tag below is still
		// written.
		base.WriteElements(serializationContext, element, writer);
		}
		writer.WriteEndElement();
}
		/// <summary>
		/// Both attributes are always written, with no default-value omission; each is skipped only
		/// if a failure is already recorded or occurs while converting its value to text.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer) {
		base.WritePropertiesAsAttributes(serializationContext, element, writer);
		FunctionReturn instance = element as FunctionReturn;
		Debug.Assert(instance != null, "Expecting an instance of FunctionReturn");
		if (!serializationContext.Result.Failed)
		{
		bool propValue = instance.ExternalVisible;
		// The bool goes through SerializationUtilities rather than ToString so the read side's
		// TryGetValue<Boolean> can parse it back.
		string propValueStr = SerializationUtilities.GetString<bool>(serializationContext, propValue);
		if (!serializationContext.Result.Failed)
		{
		DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "externalVisible", propValueStr);
		}
		}
		if (!serializationContext.Result.Failed)
		{
		byte propValue = instance.InternalRecordId;
		// A byte always converts, giving text from 0 to 255 that round-trips through
		// TryGetValue<Byte> on load.
		string propValueStr = SerializationUtilities.GetString<byte>(serializationContext, propValue);
		if (!serializationContext.Result.Failed)
		{
		DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "internalRecordId", propValueStr);
		}
		}
		}
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element) {
		Debug.Assert(directory != null);
		if (directory == null) throw new System.ArgumentNullException("directory");
		Debug.Assert(element != null);
		if (element == null) throw new System.ArgumentNullException("element");
		string name = null;
		FunctionReturn instance = element as FunctionReturn;
		Debug.Assert(instance != null, "Expecting an instance of FunctionReturn!");
		// The qualified name is just the element Id in "D" form, so it does not change if other
		// properties of the element change.
		name = instance.Id.ToString("D", CultureInfo.CurrentCulture);
		return name;
		}
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element) {
		Debug.Assert(directory != null);
		if (directory == null) throw new System.ArgumentNullException("directory");
		Debug.Assert(element != null);
		if (element == null) throw new System.ArgumentNullException("element");
		// An empty qualifier means the Id alone identifies the element in a moniker, with nothing
		// prefixed.
		return string.Empty;
		}
	}
}

#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	#region DefinitionBaseSerializer

	/// <summary>
	/// Serializer DefinitionBaseSerializer for element DefinitionBase.
	/// </summary>
	/// <remarks>
	/// Represents abstract business entity containing custom logic and data.
	/// </remarks>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class is compatible with Domain Specific Language (DSL) Tools")]
	public class DefinitionBaseSerializer : FlowElementSerializer
	{
		/// <summary>
		/// Maps a concrete subclass's XML tag to its domain class. It is built on first use by
		/// TryCreateInstance and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a subclass's moniker tag to its domain class. It is built on first use by
		/// TryCreateMonikerInstance and cleared by Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region DefinitionBaseSerializer() Constructor

		/// <summary>
		/// DefinitionBaseSerializer Constructor
		/// </summary>
		public DefinitionBaseSerializer()
			: base()
		{
		}

		#endregion

		#region void Reset()

		/// <summary>
		/// Reset the state of the serializer
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainXmlSerializer.Reset"/>
		/// </remarks>
		public override void Reset()
		{
			// Call base class Reset method
			base.Reset();

			// Clearing both tables forces a rebuild against the serializer directory of the next
			// context that uses this serializer.
			this.derivedClasses = null; // this.derivedClasses is built lazily in TryCreateInstance
			this.derivedClassMonikers = null; // this.derivedClassMonikers is built lazily in TryCreateMonikerInstance
		}

		#endregion

		#region string XmlTagName

		/// <summary>
		/// Return the XML tag for the serializer
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainClassXmlSerializer.XmlTagName"/>
		/// </remarks>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The empty tag keeps this abstract class out of every derived-class lookup table,
				// because those tables skip empty tag names. Elements are always read and written
				// under a concrete subclass's tag.
				return string.Empty;
			}
		}

		#endregion

		#region string MonikerTagName

		/// <summary>
		/// Return the name of the moniker element
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainClassXmlSerializer.MonikerTagName"/>
		/// </remarks>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Empty for the same reason as XmlTagName: no moniker element is ever named after
				// this abstract class.
				return string.Empty;
			}
		}

		#endregion

		#region string MonikerAttributeName

		/// <summary>
		/// ReturnAttributeName for referencing monikers
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainClassXmlSerializer.MonikerAttributeName"/>
		/// </remarks>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Empty because elements of this class are never referenced by moniker; see
				// WriteMoniker.
				return string.Empty;
			}
		}

		#endregion

		#region void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)

		/// <summary>
		/// Read the element
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainXmlSerializer.Read"/>
		/// </remarks>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Reading goes through the concrete subclass's serializer. This class only contributes
			// ReadPropertiesFromAttributes.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Read properties from attributes
		/// </summary>
		/// <remarks>
		/// Overridden from <see cref="DomainClassXmlSerializer.ReadPropertiesFromAttributes"/>
		/// </remarks>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Let base class handle its properties
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// The cast yields null for any element that is not a DefinitionBase. The property
			// assignments below would then throw in release builds.
			DefinitionBase definitionBaseInstance = element as DefinitionBase;
			global::System.Diagnostics.Debug.Assert(definitionBaseInstance != null, "Expecting an instance of DefinitionBase");

			// Each attribute is read only while the context has not failed. Once one step fails,
			// the remaining attributes are left unread.
			if (!serializationContext.Result.Failed)
			{
				// Attribute Name
				string nameAttributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				// A missing attribute leaves the property at whatever value the element already
				// holds.
				if (nameAttributeValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, nameAttributeValue, out value))
					{
						definitionBaseInstance.@Name = value;
					}
					else
					{
						// A value that cannot be converted is reported as ignored, and the
						// property keeps its current value. Loading continues.
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), nameAttributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Attribute Description
				string descriptionAttributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (descriptionAttributeValue != null)
				{
					string value;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, descriptionAttributeValue, out value))
					{
						definitionBaseInstance.@Description = value;
					}
					else
					{
						// A description that cannot be converted is reported and skipped, the same
						// as for name.
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), descriptionAttributeValue);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Attribute Guid
				string guidAttributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "guid");
				if (guidAttributeValue != null)
				{
					global::System.Guid value;
					// Text that does not convert to a Guid is reported below, and the element
					// keeps its existing Guid.
					if (SerializationUtilities.TryGetValue<global::System.Guid>(serializationContext, guidAttributeValue, out value))
					{
						definitionBaseInstance.@Guid = value;
					}
					else
					{
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "guid", typeof(global::System.Guid), guidAttributeValue);
					}
				}
			}
		}

		/// <summary>
		/// Try creating an element instance of some sub-class that joins to the current class
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainClassXmlSerializer.TryCreateInstance"/>
		/// </remarks>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.ModelElement newElement = null;
			// Returns null without touching the reader when an earlier step has failed, the reader
			// is at end of input, or it is not positioned on an element start.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Retrieve the XML tag name from reader
				string tagName = reader.LocalName;

				// Lazily populate the lookup table before using it
				if (this.derivedClasses == null)
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);

				// Consults the lookup table to find the derived class matching the XML tag name
				Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
				// An unknown tag, or one mapped to null, leaves newElement null rather than
				// raising an error. The caller then sees that this serializer does not handle the
				// element.
				if (this.derivedClasses.TryGetValue(tagName, out domainClassInfo) && (domainClassInfo != null))
				{
					// Delegate to the serializer for the derived class if there is a match
					DefinitionBaseSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DefinitionBaseSerializer;
					global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");

					// Call CreateInstance for the derived class
					newElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return newElement;
		}

		/// <summary>
		/// Create an instance of the element
		/// </summary>
		/// <remarks>
		/// Overriden from <see cref="DomainClassXmlSerializer.CreateInstance"/>.
		/// <para>Should never be called in the case of <see cref="DefinitionBaseSerializer"/> since it has no corresponding domain class.</para>
		/// </remarks>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Only reached if a caller bypasses TryCreateInstance, because the lookup table never
			// maps a tag to this abstract class.
			throw new global::System.NotSupportedException();
		}

		#region TryCreateInstance/CreateInstance Helpers for dealing with Domain Class Hierarchies

		/// <summary>
		/// Construct a lookup table for XML tag name and the corresponding derived class domain info
		/// </summary>
		/// <param name="serializationContext">Serialization Directory</param>
		/// <param name="domainDataDirectory">Domain data directory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Construct a table of all the direct and indirect derived classes of the base class
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Tags are matched with a case-sensitive, culture-aware comparer, so "Foo" and "foo"
			// are different keys.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(DefinitionBase.DomainClassId);
			global::System.Diagnostics.Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> domainClasses = baseClassInfo.AllDescendants;
			if (domainClasses != null)
			{
				foreach (DomainClassInfo domainClassInfo in domainClasses)
				{
					Type domainClassType = domainClassInfo.ImplementationClass;
					// Abstract subclasses are left out because no element can be built from them.
					// A tag that names only an abstract class is therefore never matched here.
					if (!domainClassType.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
						if (derivedClassSerializer != null)
						{
							string tagName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two concrete subclasses with the same XML tag trip this assert
								// in debug builds. Dictionary.Add then throws ArgumentException in
								// any build, so each concrete subclass needs a distinct tag.
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, domainClassInfo);
							}
						}
					}
					else
					{
						// Skip derived classes that are abstract
					}
				}
			}
		}

		#endregion // TryCreateInstance/CreateInstance Helpers

		#region TryCreateMonikerInstance/CreateMonikerInstance Helpers for dealing with Domain Class Hierarchies

		/// <summary>
		/// Try creating a moniker instance of some sub-class that joins to the current class
		/// </summary>
		/// <remarks>
		/// Overridden from <see cref="DomainClassXmlSerializer.TryCreateMonikerInstance"/>
		/// </remarks>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");

			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null)
				throw new global::System.ArgumentNullException("reader");

			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");

			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null)
				throw new global::System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.Moniker newMoniker = null;
			// Same guard as TryCreateInstance: a failed context, end of input or a non-element
			// node yields a null moniker.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Retrieve the XML tag name from reader
				string tagName = reader.LocalName;

				// Lazily populate the lookup table before using it
				if (this.derivedClassMonikers == null)
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);

				// Consults the lookup table to find the derived class that matches the XML tag name
				Microsoft.VisualStudio.Modeling.DomainClassInfo domainClassInfo = null;
				// A moniker tag with no matching subclass yields null, not an error.
				if (this.derivedClassMonikers.TryGetValue(tagName, out domainClassInfo) && (domainClassInfo != null))
				{
					// Delegate to the serializer for the derived class if there is a match
					DefinitionBaseSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as DefinitionBaseSerializer;
					global::System.Diagnostics.Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");

					// Call CreateMonikerInstance for the derived class
					newMoniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return newMoniker;
		}

		/// <summary>
		/// Create an instance of the moniker
		/// </summary>
		/// <remarks>
		/// Overriden from <see cref="DomainClassXmlSerializer.CreateMonikerInstance"/>.
		/// <para>Should never be called in the case of <see cref="DefinitionBaseSerializer"/> since it has no corresponding moniker type.</para>
		/// </remarks>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Only reached if a caller bypasses TryCreateMonikerInstance. Monikers are created by
			// the matching subclass serializer.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Construct a lookup table for XML tag name and the corresponding derived class moniker domain info
		/// </summary>
		/// <param name="serializationContext">Serialization Directory</param>
		/// <param name="domainDataDirectory">Domain data directory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			// Construct a table of all the direct and indirect derived classes of the base class
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(DefinitionBase.DomainClassId);
			global::System.Diagnostics.Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> domainClasses = baseClassInfo.AllDescendants;
			if (domainClasses != null)
			{
				foreach (DomainClassInfo domainClassInfo in domainClasses)
				{
					// Unlike the element table, this table does not skip abstract subclasses. Any
					// descendant whose serializer reports a non-empty moniker tag gets an entry.
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
					if (derivedClassSerializer != null)
					{
						string monikerTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, domainClassInfo);
						}
					}
				}
			}
		}

		#endregion // TryCreateMonikerInstance/CreateMonikerInstance Helpers

		#endregion // void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)

		#region void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)

		/// <summary>
		/// Write a moniker of the element
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainClassXmlSerializer.WriteMoniker"/>
		/// </remarks>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			// This class has no moniker form, so a reference to it is reported through the context
			// instead of being written.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "DefinitionBase");
		}

		#endregion

		#region void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)

		/// <summary>
		/// Write the element
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainXmlSerializer.Write"/>
		/// </remarks>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			// Writing goes through the concrete subclass's serializer, which calls
			// WritePropertiesAsAttributes here for the shared attributes.
			throw new global::System.NotSupportedException();
		}

		/// <summary>
		/// Write properties as attributes
		/// </summary>
		/// <remarks>
		/// Overridden from <see cref="DomainClassXmlSerializer.WritePropertiesAsAttributes"/>
		/// </remarks>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Let base class handle its properties
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// As in reading, a non-DefinitionBase element makes the property reads below throw in
			// release builds.
			DefinitionBase definitionBaseInstance = element as DefinitionBase;
			global::System.Diagnostics.Debug.Assert(definitionBaseInstance != null, "Expecting an instance of DefinitionBase");

			string nameAttributeValue;
			if (!serializationContext.Result.Failed)
			{
				// Attribute Name
				nameAttributeValue = definitionBaseInstance.@Name;
				if (!serializationContext.Result.Failed)
				{
					// Null and empty names are not written. On reading, the absent attribute
					// leaves the property untouched, so neither value is stored in the file.
					if (!string.IsNullOrEmpty(nameAttributeValue))
					DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", nameAttributeValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Attribute Description
				nameAttributeValue = definitionBaseInstance.@Description;
				if (!serializationContext.Result.Failed)
				{
					// Null and empty descriptions are likewise omitted from the file.
					if (!string.IsNullOrEmpty(nameAttributeValue))
					DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", nameAttributeValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Attribute Guid
				global::System.Guid id = definitionBaseInstance.@Guid;
				// Conversion can fail and mark the context failed. The check below then keeps a
				// bad string out of the output.
				string stringRepresentation = SerializationUtilities.GetString<global::System.Guid>(serializationContext, id);
				if (!serializationContext.Result.Failed)
				{
					// The guid attribute is written whenever conversion succeeds, including for
					// Guid.Empty, unlike name and description.
					DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "guid", stringRepresentation);
				}
			}
		}

		#endregion

		#region QualifiedName/Moniker Qualifier

		/// <summary>
		/// Calculate the qualified name of this element
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainClassXmlSerializer.CalculateQualifiedName"/>
		/// </remarks>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			// Downcast the element to the required type
			DefinitionBase definitionBaseInstance = element as DefinitionBase;
			global::System.Diagnostics.Debug.Assert(definitionBaseInstance != null, "Expecting an instance of DefinitionBase!");

			// Get the qualified name of the scoping element
			ModelElement scopingElement = definitionBaseInstance.FlowBase;

			// The qualified name is the one of the owning FlowBase. An element with no FlowBase
			// gets the empty string.
			if (scopingElement != null)
			{
				DomainClassXmlSerializer scopingElementSerializer = directory.GetSerializer(scopingElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(scopingElementSerializer != null, "Cannot find serializer for " + scopingElement.GetDomainClass().Name + "!");
				// This recurses up the ownership chain. The result is whatever the topmost scoping
				// serializer computes.
				return scopingElementSerializer.CalculateQualifiedName(directory, scopingElement);
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Return the qualifier of the moniker element
		/// </summary>
		/// <remarks>
		/// Implementation of <see cref="DomainClassXmlSerializer.GetMonikerQualifier"/>
		/// </remarks>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null)
				throw new global::System.ArgumentNullException("directory");

			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null)
				throw new global::System.ArgumentNullException("element");

			// Downcast the element to the required type
			DefinitionBase definitionBaseInstance = element as DefinitionBase;
			global::System.Diagnostics.Debug.Assert(definitionBaseInstance != null, "Expecting an instance of DefinitionBase!");

			// Get the moniker qualifier of the scoping element
			ModelElement scopingElement = definitionBaseInstance.FlowBase;

			// The moniker qualifier likewise comes from the owning FlowBase, and is empty when
			// there is none.
			if (scopingElement != null)
			{
				DomainClassXmlSerializer scopingElementSerializer = directory.GetSerializer(scopingElement.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(scopingElementSerializer != null, "Cannot find serializer for " + scopingElement.GetDomainClass().Name + "!");
				return scopingElementSerializer.GetMonikerQualifier(directory, scopingElement);
			}
			else
			{
				return string.Empty;
			}
		}

		#endregion

	}
	#endregion // DefinitionBaseSerializer
}

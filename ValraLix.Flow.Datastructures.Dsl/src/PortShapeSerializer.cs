using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Xml;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// XML serializer for classes derived from the abstract domain class PortShape.
	/// </summary>
	public class PortShapeSerializer : CompartmentShapeSerializer
	{
		#region Fields

		/// <summary>
		/// Maps the element tag of each non-abstract descendant of PortShape to its domain class.
		/// PortShape itself has no tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps the moniker tag of each PortShape descendant to its domain class.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion
		#region Constructors

		/// <summary>
		/// Constructor for PortShapeSerializer.
		/// </summary>
		public PortShapeSerializer()
		{
		}

		#endregion
		#region Methods

		/// <summary>
		/// Resets the serializer state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Clearing the tables here forces them to be rebuilt against the directory used by the
			// next read.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		#endregion
		#region Reading

		#region Properties

		/// <summary>
		/// Gets the tag name for this element; empty because the class is abstract.
		/// </summary>
		/// <value>String</value>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is empty, so no element is ever matched to PortShape itself. Only
				// derived tags resolve.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the moniker tag name; empty because the class is abstract.
		/// </summary>
		/// <value>String</value>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the moniker attribute name; empty because the class is abstract.
		/// </summary>
		/// <value>String</value>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		#endregion

		#region Read(SerializationContext, ModelElement, XmlReader)

		/// <summary>
		/// Reading is not supported for the abstract class.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="element">Element being read</param>
		/// <param name="reader">Xml Reader</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// A PortShape is never read directly. Each derived serializer reads its own kind.
			throw new System.NotSupportedException();
		}

		#endregion
		#region TryCreateInstance(SerializationContext, XmlReader, partition)

		/// <summary>
		/// Called to try and create a derived element based on the XmlReader input.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>ModelElement, null if not recognized.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			ModelElement modelElement = null;

			// Check for failure and invalid parameters.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// There is no own-tag check here, because the tag is always resolved through the
				// derived-class table.
				string tag = reader.LocalName;

				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClasses != null);

				DomainClassInfo domainClass;
				if (derivedClasses.TryGetValue(tag, out domainClass) && domainClass != null)
				{
					// Derived serializers must subclass PortShapeSerializer, or the cast yields
					// null and the assert fires.
					PortShapeSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as PortShapeSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
					modelElement = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return modelElement;
		}

		#endregion
		#region CreateInstance(SerializationContext, XmlReader partition)

		/// <summary>
		/// Creating an instance is not supported for the abstract class.
		/// </summary>
		/// <param name="serializationContext">Serialization Context</param>
		/// <param name="reader">Xml Reader</param>
		/// <param name="partition">The partition to create the element in.</param>
		/// <returns>ModelElement</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Instances are only created through derived serializers, which are reached by
			// TryCreateInstance.
			throw new System.NotSupportedException();
		}

		#endregion
		#region ConstructDerivedClassesLookupTable(SerializationContext, DomainDataDirectory)

		/// <summary>
		/// Constructs a dictionary to map from tag name onto domain class, for all classes derived from PortShape
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use to resolve domain names.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PortShape.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> domainSubclasses = domainClass.AllDescendants;

			if (domainSubclasses != null)
			{
				foreach (DomainClassInfo childDomainClass in domainSubclasses)
				{
					Type type = childDomainClass.ImplementationClass;
					// Abstract descendants are skipped because their serializers cannot create
					// instances.
					if (type.IsAbstract)
						continue;

					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childDomainClass.Id);
					if (serializer != null)
					{
						string xmlTagName = serializer.XmlTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							// A duplicate tag makes Add throw. The assert catches this first in
							// debug builds.
							Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
							derivedClasses.Add(xmlTagName, childDomainClass);
						}
					}
				}
			}
		}

		#endregion
		#region TryCreateMonikerInstance(SerializationContext, XmlReader, ModelElement, Guid, Partition)

		/// <summary>
		/// Called to try and create a moniker of a derived class based on the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader containing the serialized moniker.</param>
		/// <param name="sourceRolePlayer">Source role player of relationship or owner of the element</param>
		/// <param name="relDomainClassId">Domain class we were serialized in if we are a relationship.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Moniker instance, null if not recognized.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new System.ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null)
				throw new System.ArgumentNullException("reader");

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
				throw new System.ArgumentNullException("sourceRolePlayer");

			Debug.Assert(partition != null);
			if (partition == null)
				throw new System.ArgumentNullException("partition");

			Moniker moniker = null;

			// Check for failure and invalid parameters.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tag = reader.LocalName;

				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClassMonikers != null);

				DomainClassInfo domainClass;
				if (derivedClassMonikers.TryGetValue(tag, out domainClass) && domainClass != null)
				{
					PortShapeSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as PortShapeSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + domainClass.Name + "!");
					moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return moniker;
		}

		#endregion
		#region CreateMonikerInstance(SerializationContext, XmlReader, ModelElement, Guid, Partition)

		/// <summary>
		/// Creates a moniker instance from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to use to read the moniker.</param>
		/// <param name="sourceRolePlayer">Source element.</param>
		/// <param name="relDomainClassId">Domain class this moniker was serialized in.</param>
		/// <param name="partition">Partition.</param>
		/// <returns>Moniker instance, may be null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Read key for PortShape.
			string idMonikerAsString = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);

			// Check we read the key.
			if (string.IsNullOrEmpty(idMonikerAsString))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// Any accepted Guid spelling is normalized to the "D" form, so it matches the form
			// CalculateQualifiedName writes.
			try
			{
				// Convert key to create a moniker instance.
				Guid guid = new Guid(idMonikerAsString);
				idMonikerAsString = guid.ToString("D", CultureInfo.CurrentCulture);
				// The moniker is keyed to PortShape.DomainClassId, so derived port kinds resolve
				// by Guid under the base class.
				Moniker moniker = new Moniker(new MonikerKey(idMonikerAsString, relDomainClassId, PortShape.DomainClassId, partition.Store), partition.Store);

				// Remember the location we read the moniker from.
				moniker.Location = serializationContext.Location;

				// Remember the line and column information if present.
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				// Position is recorded only when the reader supplies IXmlLineInfo.
				if (lineInfo != null)
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}

				return moniker;
			}
			catch (System.FormatException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idMonikerAsString);
				return null;
			}
			catch (System.OverflowException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), idMonikerAsString);
				return null;
			}
		}

		#endregion
		#region ConstructDerivedClassMonikersLookupTable(SerializationContext, DomainDataDirectory)

		/// <summary>
		/// Constructs a dictionary to map from moniker tag name onto domain class, for all classes derived from PortShape
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory to use to resolve domain names.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Unlike the element table, abstract descendants are not excluded here. They are only
			// left out when their moniker tag is empty.
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(PortShape.DomainClassId);
			System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> domainSubclasses = domainClass.AllDescendants;
			if (domainSubclasses != null)
			{
				foreach (DomainClassInfo childDomainClass in domainSubclasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childDomainClass.Id);
					if (serializer != null)
					{
						string monikerTagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, childDomainClass);
						}
					}
				}
			}
		}

		#endregion
		#endregion
		#region Writing

		#region WriteMoniker(SerializationContext, ModelElement, XmlWriter, ModelElement, DomainRelationshipXmlSerializer)

		/// <summary>
		/// Reports that elements of this class cannot be written as monikers.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">Xml output stream.</param>
		/// <param name="sourceRolePlayer">Source role player of relationship or element owner.</param>
		/// <param name="relSerializer">Serializer to write out property information.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Port shapes cannot be referenced by moniker. A message is reported and nothing is
			// written.
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PortShape");
		}

		#endregion
		#region Write(SerializationContext, ModelElement, XmlWriter, RootElementSettings)

		/// <summary>
		/// Writing is not supported for the abstract class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">Xml output stream.</param>
		/// <param name="rootElementSettings">RootElementSettings.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Only derived serializers write port shapes, each under its own tag.
			throw new System.NotSupportedException();
		}

		#endregion
		#region CalculateQualifiedName(DomainXmlSerializationDirectory, ModelElement)

		/// <summary>
		/// Serialize the Guid.
		/// </summary>
		/// <param name="directory">DomainXmlSerialzationDirectory.</param>
		/// <param name="element">Element to serialize.</param>
		/// <returns>Serialized Guid.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			// The name is the element Guid in "D" form, for example
			// "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx".
			PortShape localElement = element as PortShape;
			Debug.Assert(localElement != null, "Expecting an instance of PortShape!");

			// Use element guid.
			return localElement.Id.ToString("D", CultureInfo.CurrentCulture);
		}

		#endregion
		#region GetMonikerQualifier(DomainXmlSerializationDirectory, ModelElement)

		/// <summary>
		/// Returns an empty moniker qualifier.
		/// </summary>
		/// <param name="directory">DomainXmlSerialzationDirectory.</param>
		/// <param name="element">Element to serialize.</param>
		/// <returns>Empty string.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new System.ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new System.ArgumentNullException("element");

			return string.Empty;
		}

		#endregion
		#endregion
	}
}

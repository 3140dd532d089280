#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	#region FieldedDefinitionBaseSerializer

	/// <summary>
	/// Serializer FieldedDefinitionBaseSerializer for element FieldedDefinitionBase.
	/// </summary>
	/// <remarks>
	/// Abstract class: it reads and writes the fields of every FieldedDefinitionBase, as a
	/// "fields" child element, for the serializers of the concrete classes.
	/// </remarks>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class is compatible with Domain Specific Language (DSL) Tools")]
	public class FieldedDefinitionBaseSerializer : DefinitionBaseSerializer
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

		#region FieldedDefinitionBaseSerializer() Constructor

		/// <summary>
		/// FieldedDefinitionBaseSerializer Constructor
		/// </summary>
		public FieldedDefinitionBaseSerializer()
			: base()
		{
		}

		#endregion

		#region void Reset()

		/// <summary>
		/// Reset the state of the serializer
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#endregion

		#region Tag names

		/// <summary>
		/// Empty: this abstract class has no element of its own.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Empty: this abstract class has no moniker of its own.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Empty: this abstract class has no moniker of its own.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		#endregion

		#region Read

		/// <summary>
		/// Reading goes through the concrete subclass's serializer.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads the child elements of the base classes, then the "fields" list.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			FieldedDefinitionBase instance = element as FieldedDefinitionBase;
			Debug.Assert(instance != null, "Expecting an instance of FieldedDefinitionBase!");

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);
		}

		private static void ReadChildElements(SerializationContext serializationContext, FieldedDefinitionBase element, XmlReader reader)
		{
			// A "fields" element that appears twice adds its fields to the same list. Any other tag
			// is left for the caller, which reads its own children or reports it.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				if (string.Compare(reader.LocalName, "fields", StringComparison.CurrentCulture) != 0)
					return;

				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					ReadFieldedDefinitionBaseHasFieldsInstances(serializationContext, element, reader);
					// Skips past the end tag of the list wrapper after its items are read.
					SerializationUtilities.Skip(reader);
				}
				else
					SerializationUtilities.Skip(reader);
			}
		}

		private static void ReadFieldedDefinitionBaseHasFieldsInstances(SerializationContext serializationContext, FieldedDefinitionBase element, XmlReader reader)
		{
			DomainClassXmlSerializer serializer;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Each child element is first tried as a field, the short form, in which the field
				// itself stands for the link.
				serializer = serializationContext.Directory.GetSerializer(Field.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Field!");
				Field childInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Field;
				if (childInstance != null)
				{
					element.Fields.Add(childInstance);
					// The field's own class may be derived (optional fields); its serializer reads
					// the rest.
					serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, childInstance, reader);
				}
				else
				{
					Type validRelType = typeof(FieldedDefinitionBaseHasFields);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(FieldedDefinitionBaseHasFields.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for FieldedDefinitionBaseHasFields!");
					// If the element is not a field, it is tried as a long-form link. Anything that
					// is neither is skipped, so one bad entry does not stop the list.
					FieldedDefinitionBaseHasFields childLinkInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as FieldedDefinitionBaseHasFields;
					if (childLinkInstance != null)
					{
						// A link of exactly the base type should have been written in the short
						// form; it is still read, with a warning.
						if (childLinkInstance.GetType() == validRelType)
						{
							DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(FieldedDefinitionBaseHasFields));
						}
						DomainRoleInfo.SetRolePlayer(childLinkInstance, FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(childLinkInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + childLinkInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, childLinkInstance, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		#endregion

		#region TryCreateInstance / CreateInstance

		/// <summary>
		/// Creates an element of the concrete subclass whose tag the reader is on, or returns null.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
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

			ModelElement newElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				if (this.derivedClasses == null)
					this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClasses != null);

				DomainClassInfo domainClassInfo = null;
				// An unknown tag leaves newElement null, so the caller can offer the element to
				// another serializer.
				if (this.derivedClasses.TryGetValue(tagName, out domainClassInfo) && (domainClassInfo != null))
				{
					FieldedDefinitionBaseSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as FieldedDefinitionBaseSerializer;
					Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
					newElement = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return newElement;
		}

		/// <summary>
		/// Never called: the lookup table never maps a tag to this abstract class.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(FieldedDefinitionBase.DomainClassId);
			Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for FieldedDefinitionBase!");
			ReadOnlyCollection<DomainClassInfo> domainClasses = baseClassInfo.AllDescendants;
			if (domainClasses != null)
			{
				foreach (DomainClassInfo domainClassInfo in domainClasses)
				{
					// Abstract subclasses are left out because no element can be built from them.
					if (!domainClassInfo.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
						if (derivedClassSerializer != null)
						{
							string tagName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, domainClassInfo);
							}
						}
					}
				}
			}
		}

		#endregion

		#region TryCreateMonikerInstance / CreateMonikerInstance

		/// <summary>
		/// Creates a moniker through the serializer of the subclass whose moniker tag the reader is
		/// on, or returns null.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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

			Moniker newMoniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string tagName = reader.LocalName;

				if (this.derivedClassMonikers == null)
					this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(this.derivedClassMonikers != null);

				DomainClassInfo domainClassInfo = null;
				if (this.derivedClassMonikers.TryGetValue(tagName, out domainClassInfo) && (domainClassInfo != null))
				{
					FieldedDefinitionBaseSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as FieldedDefinitionBaseSerializer;
					Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
					newMoniker = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return newMoniker;
		}

		/// <summary>
		/// Never called: monikers are created by the matching subclass serializer.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClassInfo = domainDataDirectory.GetDomainClass(FieldedDefinitionBase.DomainClassId);
			Debug.Assert(baseClassInfo != null, "Cannot find DomainClassInfo for FieldedDefinitionBase!");
			ReadOnlyCollection<DomainClassInfo> domainClasses = baseClassInfo.AllDescendants;
			if (domainClasses != null)
			{
				// Abstract subclasses are kept here; a reference may name any class with a moniker
				// tag.
				foreach (DomainClassInfo domainClassInfo in domainClasses)
				{
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id);
					if (derivedClassSerializer != null)
					{
						string monikerTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, domainClassInfo);
						}
					}
				}
			}
		}

		#endregion

		#region Write

		/// <summary>
		/// This class has no moniker form; a reference to it is reported instead of written.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FieldedDefinitionBase");
		}

		/// <summary>
		/// Writing goes through the concrete subclass's serializer.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes the child elements of the base classes, then the "fields" list.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			FieldedDefinitionBase instance = element as FieldedDefinitionBase;
			Debug.Assert(instance != null, "Expecting an instance of FieldedDefinitionBase!");

			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);
		}

		private static void WriteChildElements(SerializationContext serializationContext, FieldedDefinitionBase element, XmlWriter writer)
		{
			// Written in link order, so the order of the fields survives a save and reload. An
			// empty list writes no "fields" wrapper; reading treats both the same.
			ReadOnlyCollection<FieldedDefinitionBaseHasFields> links = FieldedDefinitionBaseHasFields.GetLinksToFields(element);
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				DomainClassXmlSerializer serializer;
				ModelElement child;
				Type fieldedDefinitionBaseHasFieldsType = typeof(FieldedDefinitionBaseHasFields);
				writer.WriteStartElement("fields");
				foreach (FieldedDefinitionBaseHasFields relInstance in links)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Links of the exact base type are written in the short form, the field alone;
					// links of derived types go through their own serializer in the long form.
					if (relInstance.GetType() != fieldedDefinitionBaseHasFieldsType)
					{
						serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, relInstance, writer);
					}
					else
					{
						child = relInstance.Field;
						serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, child, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		#endregion
	}
	#endregion // FieldedDefinitionBaseSerializer
}

using System;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Serializer for FieldedDefinitionBaseHasFields
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
	public class FieldedDefinitionBaseHasFieldsSerializer : DomainRelationshipXmlSerializer
	{
		#region Constructor, Reset
		/// <summary>
		/// Maps each concrete derived link's XML tag name to its domain class. It is built lazily
		/// on the first tag that is not this serializer's own tag, and it stays null until then.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps each derived link's moniker tag name to its domain class. It is filled lazily the
		/// same way, and only from serializers whose moniker tag name is non-empty.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// FieldedDefinitionBaseHasFields XML Serializer default constructor
		/// </summary>
		public FieldedDefinitionBaseHasFieldsSerializer()
			: base()
		{
		}

		/// <summary>
		/// Resets this object to default state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables forces them to be rebuilt from the domain data directory on
			// next use. They must not be kept across a reset because they depend on the
			// serializers registered in the context directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns "fieldedDefinitionBaseHasFields".
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "fieldedDefinitionBaseHasFields";
			}
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// The moniker tag name is empty because this link is never written as a reference.
				// In TryCreateMonikerInstance a tag can only match it when the local name is also
				// empty, so in practice every lookup falls through to the derived-moniker table.
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns an empty string.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}
		#endregion

		/// <summary>
		/// Read
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize to.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <see langword="null" />.</exception>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Generated code.")]
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(element != null);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}

			Debug.Assert(reader != null);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			// Attributes are read before any child content. A failure there skips all element
			// reading, and the final Skip still moves the reader past this element.
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (false == serializationContext.Result.Failed)
			{
				// An empty element cannot hold the field it points to. It is therefore reported as
				// a dangling link instead of being read.
				if (!reader.IsEmptyElement)
				{
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read before the target role player, so any extension content
					// is expected to come first among the children.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// The field must be read and attached to the link before ReadElements runs.
					// The loop after this reads whatever elements remain once the field has been
					// consumed.
					ReadTargetRolePlayer(serializationContext, element, reader);
					// Each pass calls ReadElements once. Any element it leaves behind is reported
					// and skipped, so the loop always moves forward and ends at the closing tag or
					// on failure.
					while (false == serializationContext.Result.Failed)
					{
						if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							ReadElements(serializationContext, element, reader);

							if (false == serializationContext.Result.Failed)
							{
								if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
								{
									DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
									SerializationUtilities.Skip(reader);
								}
							}
						}
						else
						{
							break;
						}
					}
				}
				else
				{
					DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FieldedDefinitionBaseHasFields");
				}
			}
			// This runs on every path, including failure and empty elements. It leaves the reader
			// after this link's element, so the caller's loop can continue with the next sibling.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads the target role player.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize to.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <see langword="null" />.</exception>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Generated code.")]
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(element != null);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}

			Debug.Assert(reader != null);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			ModelElement field = null;
			// Candidate child elements are matched against the Field serializer. Through its
			// TryCreateInstance, this also accepts tags of classes derived from Field.
			DomainClassXmlSerializer fieldSerializer = serializationContext.Directory.GetSerializer(Field.DomainClassId);
			Debug.Assert(fieldSerializer != null, "Cannot find serializer for Field!");
			// Unrecognised elements before the field are reported and skipped one at a time. Only
			// the first element that creates a field is used, and the loop stops right after
			// reading it.
			while (false == serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				field = fieldSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (field != null)
				{
					// The field is attached as the target role player before its own content is
					// read. This replaces the placeholder role assignment made in CreateInstance.
					DomainRoleInfo.SetRolePlayer(element as ElementLink, FieldedDefinitionBaseHasFields.FieldDomainRoleId, field);
					// The serializer is looked up again for the field's actual domain class, which
					// may be derived from Field, so that subclass content is read by the matching
					// serializer.
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(field.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + field.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, field, reader);
					break;
				}
				else
				{
					DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}
			// When no child element produced a field, the link keeps its placeholder target. It is
			// reported as dangling rather than failing the load.
			if (null == field)
			{
				DataFlowSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "FieldedDefinitionBaseHasFields");
			}
		}

		/// <summary>
		/// Reads properties from XmlAttributes.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize to.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Generated code.")]
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		/// <summary>
		/// Reads elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize to.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Generated code.")]
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		/// <summary>
		/// Create instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <param name="partition">Partition where the element will belongs to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="partition" /> is <see langword="null" />.</exception>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(reader != null);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(partition != null);
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		/// <summary>
		/// Create instance
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <param name="partition">Partition where the element will belongs to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serializationContext" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="reader" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="partition" /> is <see langword="null" />.</exception>
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(reader != null);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(partition != null);
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}

		/// <summary>
		/// Try create instance helper.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <param name="partition">Partition where the element will belongs to.</param>
		/// <param name="derivedTypesOnly">True if only attempt to create the instance for derived types, otherwise false.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement modelElement = null;
			if (false == serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string xmlTagName = reader.LocalName;
					// With derivedTypesOnly set, an exact match on this class's own tag is
					// ignored. Only tags listed in the derived-class table can create an instance
					// then.
					if (false == derivedTypesOnly && 0 == string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture))
					{
						modelElement = CreateInstance(serializationContext, reader, partition);
					}
					else
					{
						// First time, construct the look-up table for derived class.
						if (null == this.derivedClasses)
						{
							this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
						}
						Debug.Assert(null != this.derivedClasses);

						DomainClassInfo derivedClass = null;
						// An unknown tag returns null rather than reporting an error. The caller
						// decides whether that element is unexpected.
						if (this.derivedClasses.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
						{
							// The derived class's own serializer creates the instance, so the link
							// gets that subclass type. Here the Debug.Assert message expects that
							// serializer to derive from this one.
							FieldedDefinitionBaseHasFieldsSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FieldedDefinitionBaseHasFieldsSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							modelElement = serializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}
			return modelElement;
		}

		/// <summary>
		/// Helper method to create an instance of FieldedDefinitionBaseHasFields.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <param name="partition">The partition to create the instance in.</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both ends start as placeholders. The source end is set by the caller that owns this
			// link, and the target end is set in ReadTargetRolePlayer.
			return new FieldedDefinitionBaseHasFields(
				partition,
				RoleAssignment.CreatePlaceholderRoleAssignment(FieldedDefinitionBaseHasFields.FieldedDefinitionBaseDomainRoleId),
				RoleAssignment.CreatePlaceholderRoleAssignment(FieldedDefinitionBaseHasFields.FieldDomainRoleId)
				);
		}

		/// <summary>
		/// Construct lookup table from descendant model element class's XmlTagName to the domain class info that is the descendant.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Generated code.")]
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClasses);
			// Keys are compared with the current culture, matching the comparison used against
			// reader.LocalName in InternalTryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(FieldedDefinitionBaseHasFields.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (null != allDescendants)
			{
				foreach (DomainClassInfo derivedDomainClass in allDescendants)
				{
					Type implementationClassType = derivedDomainClass.ImplementationClass;

					// Serialization does not handle abstract classes.
					if (!implementationClassType.IsAbstract)
					{
						// Note: Here we ignore classes that do not have an XML serializer, e.g.
						// concrete classes that are not handled by serialization.
						// This is different from the check during writing which will fail when
						// an element to be serialized has no serializer.
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if (derivedClassSerializer != null)
						{
							string xmlTagName = derivedClassSerializer.XmlTagName;
							// Serializers with an empty tag name are left out. This means a lookup
							// for an empty local name can never match this table.
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two derived classes must not share an XML tag name. Add throws
								// on a duplicate key, which makes such a clash a hard error in
								// release builds too.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Create moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Domain class id of the first predecessor instance being serialized.</param>
		/// <param name="partition">Partition where the source role player belongs to.</param>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (null == serializationContext)
			{
				throw new ArgumentNullException("serializationContext");
			}

			Debug.Assert(reader != null);
			if (null == reader)
			{
				throw new ArgumentNullException("reader");
			}

			Debug.Assert(sourceRolePlayer != null);
			if (null == sourceRolePlayer)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}

			Debug.Assert(partition != null);
			if (null == partition)
			{
				throw new ArgumentNullException("partition");
			}

			Moniker moniker = null;
			if (false == serializationContext.Result.Failed)
			{
				if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				{
					string xmlTagName = reader.LocalName;
					// MonikerTagName is empty here, so this branch is reached only for an element
					// with an empty local name. It leads to CreateMonikerInstance, which throws
					// NotSupportedException.
					if (0 == string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture))
					{
						moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					else
					{
						// First time, construct the look-up table.
						if (null == this.derivedClassMonikers)
						{
							this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
						}
						Debug.Assert(null != this.derivedClassMonikers);

						DomainClassInfo derivedClass = null;
						if (this.derivedClassMonikers.TryGetValue(xmlTagName, out derivedClass) && derivedClass != null)
						{
							FieldedDefinitionBaseHasFieldsSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FieldedDefinitionBaseHasFieldsSerializer;
							Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Create moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">XmlReader to serialize from.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relDomainClassId">Domain class id of the first predecessor instance being serialized.</param>
		/// <param name="partition">Partition where the source role player belongs to.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// This link has no moniker form. Writing a moniker reports CannotMonikerizeElement,
			// and a direct call here throws.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Construct lookup table from descendant model element class's XmlMonikerTagName to the domain class info that is the descendant.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain data directory.</param>
		[SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "Generated code.")]
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == this.derivedClassMonikers);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(FieldedDefinitionBaseHasFields.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");

			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if (null != allDescendants)
			{
				foreach (DomainClassInfo derivedDomainClass in allDescendants)
				{
					// Unlike the tag-name table, abstract derived classes are not filtered out
					// here, because only serializers with a non-empty moniker tag name are added.
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if (derivedClassSerializer != null)
					{
						string xmlMonikerTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlMonikerTagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(xmlMonikerTagName));
							this.derivedClassMonikers.Add(xmlMonikerTagName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write the moniker out. Relationship instances cannot be monikerized, so an error is reported instead.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize from.</param>
		/// <param name="writer">The writer to serialize the element to.</param>
		/// <param name="sourceRolePlayer">Source role player.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Generated code.")]
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Instead of writing anything, this records an error in the serialization context, so
			// a save that tries to reference this link reports a failure.
			DataFlowSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "FieldedDefinitionBaseHasFields");
		}

		/// <summary>
		/// Writing this relationship as a top-level element is not supported.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize from.</param>
		/// <param name="writer">The writer to serialize the element to.</param>
		/// <param name="rootElementSettings">Current root element settings.</param>
		/// <exception cref="NotSupportedException">This is not a top-level element.</exception>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// The link is written only as part of its source element's content, never as a
			// top-level element.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Write properties as attributes
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize from.</param>
		/// <param name="writer">The writer to serialize the element to.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Generated code.")]
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		/// <summary>
		/// Write elements.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to serialize from.</param>
		/// <param name="writer">The writer to serialize the element to.</param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		/// <summary>
		/// This method calculates the qualified name of the model element.
		/// We override it to offload the calculation to predecessors, in the case of child elements automatically
		/// offloading to siblings as well.
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">Element to serialize from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="directory" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element" /> is <see langword="null" />.</exception>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}

			FieldedDefinitionBaseHasFields relInstance = element as FieldedDefinitionBaseHasFields;
			Debug.Assert(null != relInstance, "Expecting an instance of FieldedDefinitionBaseHasFields!");

			// A link has no qualified name of its own. It borrows its source definition's name,
			// and when the source is null the result is empty.
			ModelElement sourceRolePlayer = relInstance.FieldedDefinitionBase;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		/// <summary>
		/// If this element serializer serializes an instance for the pointed element, returns its
		/// qualifier string. If the pointed element should never be serialized, returns empty string.
		/// </summary>
		/// <param name="directory">XmlSerializerDirectory.</param>
		/// <param name="element">Element to serialize from.</param>
		/// <exception cref="ArgumentNullException"><paramref name="directory" /> is <see langword="null" />.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="element" /> is <see langword="null" />.</exception>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (null == directory)
			{
				throw new ArgumentNullException("directory");
			}

			Debug.Assert(element != null);
			if (null == element)
			{
				throw new ArgumentNullException("element");
			}

			FieldedDefinitionBaseHasFields relInstance = element as FieldedDefinitionBaseHasFields;
			Debug.Assert(null != relInstance, "Expecting an instance of FieldedDefinitionBaseHasFields!");

			// The moniker qualifier is taken from the source definition in the same way. It is
			// empty when no source role player is attached.
			ModelElement sourceRolePlayer = relInstance.FieldedDefinitionBase;
			if (sourceRolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(sourceRolePlayer.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceRolePlayer.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, sourceRolePlayer);
			}
			return string.Empty;
		}

		#region Custom Code
		/// <summary>
		/// Gets a value indicating whether instances of the serialized class have an Id that can be serialized/deserialized.
		/// </summary>
		public override bool SerializesId
		{
			get
			{
				// Links carry no serialized Id, so nothing can refer to one by Id in the file.
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the complete XmlQualifiedName for the serialized instance must be written.
		/// </summary>
		public override bool UsesFullForm
		{
			get
			{
				return false;
			}
		}
		#endregion
	}
}

using System;
using System.Diagnostics;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.ExtensionEnablement;
using System.Globalization;
namespace ValraLix.Flow.DataFlow
{
	#region FunctionReturnShapeSerializerBase
	/// <summary>
	/// SerializationBehavior for FunctionReturnShape.
	/// </summary>
	public abstract class FunctionReturnShapeSerializerBase : BaseCompartmentShapeSerializer
	{
		#region Constructor
			
		/// <summary>
		/// FunctionReturnShapeSerializer Constructor.
		/// </summary>
		protected FunctionReturnShapeSerializerBase()
		{
		}
		#endregion

		#region Reset

		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		private System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <see cref="DomainXmlSerializer.Reset"/>
		public override void Reset()
		{
			// The derived-class tables depend on the domain data directory of the store being
			// read, so they are dropped on Reset and rebuilt lazily on the next lookup.
			base.Reset();
			// Clear out our precalced dictionary of derived classes
			derivedClasses = null;
			derivedClassMonikers = null;
		}
		#endregion

		#region XmlTagName
		/// <summary>
		/// Provides the name that's used when writing an instance of FunctionReturnShape class. 
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "functionReturnShape"; }
		}
		#endregion
		#region MonikerTagName

		/// <summary>
		/// Provides the XML tag name that's used when writing a moniker to an instance of FunctionReturnShape class. 
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "functionReturnShapeMoniker"; }
		}
		#endregion

		#region MonikerAttributeName
		/// <summary>
		/// Provides the name that will be used for an attribute for the moniker of an instance of FunctionReturnShape class.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		#endregion

		#region Read from Xml

		#region Public Read
		/// <see cref="DomainXmlSerializer.Read"/>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// Attributes are read before any child so that a failure there stops the child loop
			// below.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Positions the reader on the first child; extensions are read first because
					// they are written first by Write.
					SerializationUtilities.SkipToFirstChild(reader);

					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// Stops as soon as the reader leaves element content, which is normally the
					// end tag of this shape.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// A DSL author can implement ReadElements and, if so, may have read the reader past all the
							// contained elements, stopping at a new element. Nothing should, or could, be read from
							// the stream at that point, so not only should we not read, we will skip.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Always called, even after a failure, so the reader ends just past this element and
			// the parent can continue with its siblings.
			SerializationUtilities.Skip(reader);
		}
		#endregion

		#region ReadElements

		/// <summary>
		/// Reads elements in the DSL file that are identified as forming part of the FunctionReturnShape definition.
		/// </summary>
		/// <param name="serializationContext">Serialization context. If errors are encountered during read, the implementation
		/// will add messages to context.Result, which determines whether the read is aborted and/or affects subsequent actions.</param>
		/// <param name="element">Instance of element read in from the XML file.</param> 
		/// <param name="reader">Xml reader that is streaming to the .dsl file.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		#endregion

		#region TryCreateInstance
		/// <see cref="DomainXmlSerializer.TryCreateInstance"/>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement myElement = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// We can support the following incoming cases:
				//  - either XmlTagName is FunctionReturnShape that we can directly instantiate	
				//  - or the XmlTagName is that of a derived domain class that extends FunctionReturnShape,
				//    in which case we need to create an instance of the specified derived class.

				String currentTagName = reader.LocalName;
				// Tag matching is ordinal within the current culture; a tag that differs from
				// XmlTagName only in case falls through to the derived-class lookup instead of
				// creating this class.
				if (String.Compare(currentTagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					myElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// the tag does not match for this class. See if it corresponds to a derived class. If so,
					// create an instance of that class

					// construct the lookup tables, if required
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					// look up the class with this name

					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedClass = null;

					// A tag that names neither this class nor a concrete derived class leaves the
					// result null, so the caller decides how to treat an unknown element; no
					// message is added here.
					if (derivedClasses.TryGetValue(currentTagName, out derivedClass))
					{
						if (derivedClass != null)
						{
							// instantiate it via its own serializer
							FunctionReturnShapeSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FunctionReturnShapeSerializerBase;
							Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							myElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
						}
					}
				}
			}

			return myElement;
		}
		#endregion

		#region CreateInstance
		/// <summary>
		/// Creates an instance of FunctionReturnShape in the specified partition.
		/// </summary>
		/// <param name="serializationContext">Serialization context. If errors are encountered during read, the implementation
		/// will add messages to context.Result, which determines whether the read is aborted and/or affects subsequent actions.</param>
		/// <param name="reader">Xml reader that is streaming to the .dsl file.</param>
		/// <param name="partition">Partition into which the element is being loaded.</param>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			string idAsString = reader.GetAttribute("Id");

			Guid modelElementId;
			try
			{
				// A missing Id is not fatal: a fresh Guid is generated and a warning recorded, so
				// the shape loads but any moniker that pointed at it will not resolve.
				if (string.IsNullOrEmpty(idAsString))
				{
					modelElementId = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, modelElementId);
				}
				else
				{
					modelElementId = new Guid(idAsString);
				}

				return new FunctionReturnShape(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, modelElementId)
);
			}
			catch (ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAsString);
			}
			catch (FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAsString);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idAsString);
			}

			return null;
		}
		#endregion
		#region ConstructDerivedClassesLookupTable
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Filled once per serializer and reused until Reset; the key is the derived
			// serializer's XmlTagName, compared with the same culture rules as the tag test in
			// TryCreateInstance.
			derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// get the domain class info for this class, so we can enumerate the derived classes

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FunctionReturnShape.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerived = domainClassInfo.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDerived)
				{
					// Check it's not abstract
					System.Type derivedType = derivedClassInfo.ImplementationClass;
					// Abstract descendants are left out because an element tag must resolve to a
					// class that can be instantiated.
					if (!derivedType.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (derivedClassSerializer != null)
						{
							string xmlTagName = derivedClassSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								// Two derived serializers claiming the same tag would make Add
								// throw, so every concrete descendant needs a distinct XmlTagName.
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion

		#region TryCreateMonikerInstance
		/// <see cref="DomainXmlSerializer.TryCreateMonikerInstance"/>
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

			Moniker myMoniker = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// We can only support the following incoming cases:
				//  - either XmlTagName is FunctionReturnShape in which case we will directly create the FunctionReturnShape instance		
				//  - or the XmlTagName is that of a derived domain class that extends FunctionReturnShape,
				//    in which case we need to create an instance of the specified derived class.

				String currentTagName = reader.LocalName;
				if (String.Compare(currentTagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					myMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// the tag does not match for this class. See if it corresponds to a derived class. If so,
					// create an instance of that class

					// construct the lookup tables, if required
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					// look up the class with this name

					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedClass = null;

					if (derivedClassMonikers.TryGetValue(currentTagName, out derivedClass))
					{
						if (derivedClass != null)
						{
							// instantiate it via its own serializer
							FunctionReturnShapeSerializerBase derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as FunctionReturnShapeSerializerBase;
							Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
							myMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
						}
					}
				}
			}

			return myMoniker;
		}
		#endregion
		#region CreateMonikerInstance
		/// <summary>
		/// Create a new instance of FunctionReturnShape moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context. If errors are encountered during read, the implementation
		/// will add messages to context.Result, which determines whether the read is aborted and/or affects subsequent actions.</param>
		/// <param name="reader">XmlReader in monikerTag node</param>
		/// <param name="sourceRolePlayer">Source point of the relationship which will contain this moniker.</param>
		/// <param name="relDomainClassId">Dsl domain class id of the relationship which will contain this moniker.</param>
		/// <param name="partition">Partition whose store will hold the moniker.</param>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string id = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty attribute cannot name any element, so it is reported as a missing
			// moniker rather than an invalid Guid.
			if (string.IsNullOrEmpty(id))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				Guid idValue = new Guid(id);

				// Normalising to the "D" form (32 hex digits in hyphenated groups, no braces)
				// makes "{...}", "(...)" and plain 32-digit inputs for the same Guid produce one
				// moniker key, matching what CalculateQualifiedName writes.
				id = idValue.ToString("D", CultureInfo.CurrentCulture);

				// The key pairs the Id with the relationship and the FunctionReturnShape class Id,
				// so the moniker resolves only to an element of this class, even when it was read
				// from a derived moniker tag.
				Moniker myMoniker = new Moniker(new MonikerKey(id, relDomainClassId, FunctionReturnShape.DomainClassId, partition.Store), partition.Store);
				myMoniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader supports line info, so later
				// resolution errors can point back into the file.
				IXmlLineInfo monikerLineInfo = reader as IXmlLineInfo;
				if (monikerLineInfo != null)
				{
					myMoniker.Line = monikerLineInfo.LineNumber;
					myMoniker.Column = monikerLineInfo.LinePosition;
				}

				return myMoniker;
			}
			catch (FormatException)
			{
				// A malformed Id is reported and null returned, so one bad reference does not
				// abort the whole read by itself.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
			}
			catch (OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), id);
			}

			return null;
		}
		#endregion
		#region ConstructDerivedClassMonikersLookupTable
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// get the domain class info for this class, so we can enumerate the derived classes

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(FunctionReturnShape.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> allDerived = domainClassInfo.AllDescendants;
			if (allDerived != null)
			{
				foreach (DomainClassInfo derivedClassInfo in allDerived)
				{
					// Unlike the element table, abstract descendants are kept here, since a
					// moniker only names an element by Id and never instantiates the class.
					DomainClassXmlSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (derivedClassSerializer != null)
					{
						string xmlTagName = derivedClassSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTagName));
							derivedClassMonikers.Add(xmlTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion
		#endregion



		#region Write to Xml

		#region WriteMoniker
		/// <summary>
		/// When overridden in a derived class, writes the moniker.
		/// </summary>
		/// <param name="serializationContext">Serialization context. If errors are encountered during read, the implementation
		/// will add messages to context.Result, which determines whether the read is aborted and/or affects subsequent actions.</param>
		/// <param name="element">The current element instance.</param>
		/// <param name="writer">The XML writer.</param>
		/// <param name="sourceRolePlayer">Source point of the relationship which will contain this moniker.</param>
		/// <param name="relSerializer">Serializer that can create an instance of the relationship containing this moniker.</param>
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
			// The name is computed before the start tag is written so that an assertion failure
			// leaves no half-written moniker element.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));

			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		#endregion

		#region Write
		/// <see cref="DomainXmlSerializer.Write"/>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");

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
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4)); // major, minor, build, revision
			// Written before the other attributes so CreateInstance can read the Id back; "D"
			// gives the hyphenated 36-character form that monikers use as well.
			writer.WriteAttributeString("Id", ((Guid)element.Id).ToString("D", CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for root elements, yet Read calls ReadExtensions for
			// every element that has children.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}
		#endregion

		#region WriteElements
		/// <summary>
		/// Writes the child elements of an instance of FunctionReturnShape.
		/// </summary>
		/// <param name="serializationContext">Serialization context. If errors are encountered during read, the implementation
		/// will add messages to context.Result, which determines whether the read is aborted and/or affects subsequent actions.</param>
		/// <param name="element">The current element instance.</param>
		/// <param name="writer">The XML writer.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
		#endregion

		#region CalculateQualifiedName
		/// <summary>
		/// Calculate the string value of the qualified name of the element for use in monikers.
		/// </summary>
		/// <param name="directory">XML serializer directory that is being used for serialization.</param>
		/// <param name="element">The current element instance.</param>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			FunctionReturnShape myElement = element as FunctionReturnShape;
			Debug.Assert(myElement != null, "Expecting an instance of FunctionReturnShape!");
			// The moniker text is just the element Id in "D" form, matching the normalised key
			// that CreateMonikerInstance builds.
			return ((Guid)myElement.Id).ToString("D", CultureInfo.CurrentCulture);
		}
		#endregion

		#region GetMonikerQualifier
		/// <summary>
		/// Gets the moniker qualifier attribute value if the serializer provides one.
		/// </summary>
		/// <param name="directory">XML serializer directory that is being used for serialization.</param>
		/// <param name="element">The current element instance.</param>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			// Ids are globally unique, so no qualifier is needed to disambiguate the moniker.
			return string.Empty;
		}
		#endregion


		#endregion
	}
	#endregion

	#region FunctionReturnShapeSerializer
	/// <summary>
	/// SerializationBehavior for FunctionReturnShape.
	/// </summary>
	public class FunctionReturnShapeSerializer : FunctionReturnShapeSerializerBase
	{
	}
	#endregion
}

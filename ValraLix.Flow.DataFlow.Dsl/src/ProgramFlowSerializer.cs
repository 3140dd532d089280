#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Globalization;
	
	/// <summary>
	/// Serializer ProgramFlowSerializer for DomainClass ProgramFlow.
	/// </summary>
	public class ProgramFlowSerializer : FlowBaseSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		
		#region Constructors and overridden methods.
		/// <summary>
		/// ProgramFlowSerializer Constructor.
		/// </summary>
		public ProgramFlowSerializer()
		{
		}
		
		/// <summary>
		/// Reset all members to uninitialized state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			
			// Clearing both tables forces them to be rebuilt from the serializer directory on next
			// use. Without this, a changed directory or domain model would be resolved with stale
			// entries.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the XmlTagName for the current instance.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "programFlow"; }
		}
		
		/// <summary>
		/// Gets the MonikerTagName for the current instance.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "programFlowMoniker"; }
		}
		
		/// <summary>
		/// Gets the MonikerAttributeName for the current instance.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		
		/// <summary>
		/// Read element from Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">In-memory model element to deserialize into.</param>
		/// <param name="reader">Source to deserialize from.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			
			// Attributes are read before any child content. If they fail, the children are never
			// examined, but the element is still skipped at the end.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			
			// We quit if there was any problem with reading attributes.
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// Moves the reader onto the first child node. The extensions must be read
					// here, before the base class consumes the known child elements.
					SerializationUtilities.SkipToFirstChild(reader);
					// Before we call the methods get hold of the extensions.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Loops until a non-element node or end of input, which is normally this
					// element's end tag. Each pass gives the base class a chance to consume child
					// elements; anything it leaves behind is reported and skipped, so one unknown
					// child cannot stall the loop.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						base.ReadElements(serializationContext, element, reader);
						
						// Check to make sure we read something.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Always runs, even after a failure or for an empty element, so the reader leaves this
			// element positioned past it. This holds whether or not the children were read.
			SerializationUtilities.Skip(reader);
		}
		
		/// <summary>
		/// Create the appropriate instance based on the element found.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Source to deserialize from.</param>
		/// <param name="partition">Where to create the new instance.</param>
		/// <returns>Newly created instance.</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			
			ModelElement createdElement = null;
			
			// Only go into this step if reading is proceeding without any error and
			// we are at the expected start of an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					createdElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Create derived class instances based on the XML name in the lookup table.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					
					Debug.Assert(this.derivedClasses != null);
					
					DomainClassInfo classInfo = null;
					// An unknown tag, or a descendant without a serializer or tag name, never
					// enters the table. In that case null is returned and the caller decides how
					// to report it.
					if (this.derivedClasses.TryGetValue(elementName, out classInfo) && classInfo != null)
					{
						// The cast assumes every serializer registered for a descendant class
						// derives from this serializer. If one does not, the cast yields null and
						// only the debug assert catches it before the call throws.
						ProgramFlowSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as ProgramFlowSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						createdElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			
			return createdElement;
		}
		
		/// <summary>
		/// Creates an instance of the class.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Source to deserialize from.</param>
		/// <param name="partition">Where to create the new instance.</param>
		/// <returns>Newly created instance.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Gather all the parameters to create an instance, do error checking.
			
			// Get property value for "id" stored as an attribute of the XML.
			string tempId = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// A missing or empty Id does not stop loading. A fresh Guid is generated and
				// logged as an error, so the element still gets created with a unique identity.
				if (string.IsNullOrEmpty(tempId))
				{
					id = Guid.NewGuid();
					// Log an error for this missing required Guid id.
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Throws FormatException for text that is not a Guid; this is caught below.
					// The element is then not created, and null is returned after the problem is
					// logged.
					id = new Guid(tempId);
				}
				
				// The Id is assigned at construction, so element identity matches the file. This
				// matters because monikers elsewhere refer to the element by this Guid.
				return new ProgramFlow(partition,
					new PropertyAssignment(ElementFactory.IdPropertyAssignment, id)
				);
			}
			catch (ArgumentNullException)
			{
				// Log an error that an invalid  value was specified.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), tempId);
				return null;
			}
			catch (FormatException)
			{
				// Log an error that an invalid  value was specified.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), tempId);
				return null;
			}
			catch (OverflowException)
			{
				// Log an error that an invalid  value was specified.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), tempId);
				return null;
			}
			#endregion
		}
		
		/// <summary>
		/// Construct a lookup table with XML element name as the key and the DomainClassInfo as the value.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data directory for the partition where the class is used.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			
			// Tags are compared with the current culture's rules, matching the string.Compare used
			// when the tag is looked up.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ProgramFlow.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			// Iterate through all descendants of this DomainClass.
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = classInfo.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedDomainClasses)
				{
					Type classType = derivedClassInfo.ImplementationClass;
					// Abstract descendants cannot be instantiated, so they are left out of the
					// element table. The moniker table below keeps them, since a reference may
					// name any class in the hierarchy.
					if (!classType.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							string elementName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(elementName))
							{
								// Two descendants sharing one tag name would make the tag
								// ambiguous. In release builds, Add throws ArgumentException for
								// the duplicate instead of choosing one.
								Debug.Assert(!this.derivedClasses.ContainsKey(elementName));
								this.derivedClasses.Add(elementName, derivedClassInfo);
							}
						}
					} //IGNORE: Abstract domain classes are normal
				}
			}
		}
		
		/// <summary>
		/// Read moniker string from Xml, create appropriate instance and resolve based on that.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Source to deserialize from.</param>
		/// <param name="sourceRolePlayer">Role player from which the moniker has to be resolved.</param>
		/// <param name="relDomainClassId">Id of relationship over which to resolve the moniker.</param>
		/// <param name="partition">Partition in which new ModelElement is going to be created and added.</param>
		/// <returns>Newly created moniker.</returns>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.UnrecognizedXmlElement(Microsoft.VisualStudio.Modeling.SerializationContext,System.Xml.XmlReader,System.String)", Justification = "Exception calculated from generator.")]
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
			
			Moniker createdMoniker = null;
			
			// Only go into this step if reading is proceeding without any error and
			// we are at the expected start of an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				if (string.Compare(elementName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					createdMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Create derived classes based on the MonikerTagName stored in the lookup table.
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					
					Debug.Assert(this.derivedClassMonikers != null);
					
					DomainClassInfo classInfo = null;
					if (this.derivedClassMonikers.TryGetValue(elementName, out classInfo) && classInfo != null)
					{
						ProgramFlowSerializer serializer = serializationContext.Directory.GetSerializer(classInfo.Id) as ProgramFlowSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + classInfo.Name + "!");
						createdMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			
			return createdMoniker;
		}
		
		/// <summary>
		/// Creates a moniker from moniker string read from Xml.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Source to deserialize from.</param>
		/// <param name="sourceRolePlayer">Role player from which the moniker has to be resolved.</param>
		/// <param name="relDomainClassId">Id of relationship over which to resolve the moniker.</param>
		/// <param name="partition">Partition in which new ModelElement is going to be created and added.</param>
		/// <returns>Newly created moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Gather all the parameters to create an instance, do error checking.
			
			// Get property value for "id" stored as an attribute of the XML.
			string tempId = DataFlowSerializationHelper.Instance.ReadAttribute(
				serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A reference without an Id cannot be resolved, so unlike the element itself no Guid
			// is generated. The missing value is logged and null is returned.
			if (string.IsNullOrEmpty(tempId))
			{
				// Log an error for this missing required Guid id.
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
			
			try
			{
				// Normalize the guid to "D" format.
				Guid id = new Guid(tempId);
				// Round-tripping through Guid makes the key independent of how the file spelled
				// the Guid. For example, upper-case or braced input becomes the lower-case
				// hyphenated "D" form, so it matches CalculateQualifiedName.
				tempId = id.ToString("D", CultureInfo.CurrentCulture);

				// The key combines the Id with the relationship and this class's domain id.
				// Resolution therefore looks for a ProgramFlow reached over that relationship.
				Moniker monikerResult = new Moniker(new MonikerKey(tempId, relDomainClassId, ProgramFlow.DomainClassId, partition.Store), partition.Store);
				monikerResult.Location = serializationContext.Location;
			
				// If the XmlReader supports it then set the Line and Column values.
				IXmlLineInfo xmlLineInfo = reader as IXmlLineInfo;
				// Line and column are recorded only when the reader tracks them. This lets an
				// unresolved reference be reported at its position in the file.
				if (xmlLineInfo != null)
				{
					monikerResult.Line = xmlLineInfo.LineNumber;
					monikerResult.Column = xmlLineInfo.LinePosition;
				}
				
				return monikerResult;
			
			}
			catch (FormatException)
			{
				// Log an error that an invalid  value was specified.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), tempId);
				return null;
			}
			catch (OverflowException)
			{
				// Log an error that an invalid  value was specified.
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, this.MonikerAttributeName, typeof(Guid), tempId);
				return null;
			}
			#endregion
		}
		
		/// <summary>
		/// Construct a lookup table with MonikerTagName as the key and DomainClassInfo as the value.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="domainDataDirectory">Domain Data directory for the partition where the moniker is used.</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(ProgramFlow.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			
			// Iterate through all descendants of this Domainclass.
			ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = classInfo.AllDescendants;
			if (derivedDomainClasses != null)
			{
				foreach (DomainClassInfo derivedClassInfo in derivedDomainClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						string monikerElementName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerElementName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerElementName));
							this.derivedClassMonikers.Add(monikerElementName, derivedClassInfo);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Write a moniker tag and its attribute values.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element for which to write moniker.</param>
		/// <param name="writer">Destination to write to.</param>
		/// <param name="sourceRolePlayer">Role player from which the moniker has to be written.</param>
		/// <param name="relSerializer">Relationship serializer.</param>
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
			
			// The qualified name is the element's Guid in "D" form, the same form
			// CreateMonikerInstance normalises to when reading it back.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			
			writer.WriteStartElement(this.MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		
		/// <summary>
		/// Write a start tag with its attribute values.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">Destination to write to.</param>
		/// <param name="rootElementSettings">Root element settings.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", MessageId = "ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.UnknownMetaModelElement(Microsoft.VisualStudio.Modeling.SerializationContext,System.Xml.XmlWriter,System.String)", Justification = "Exception calculated from generator.")]
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			
			// The namespace and the domain model namespace declarations are written only when
			// settings supply a target namespace. Without settings, the root is written with no
			// namespace.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			
			// Written first among the attributes, and always in "D" form, so CreateInstance can
			// parse it back into the same identity.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));
			
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when root settings are given. Writing child elements is
			// skipped once any earlier step has failed, but the end tag is always written to keep
			// the XML well formed.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			if (!serializationContext.Result.Failed)
			{
				base.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculates a qualified name for the domain element.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element to write.</param>
		/// <returns>Qualified name.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			
			ProgramFlow elementAsProgramFlow = element as ProgramFlow;
			// A non-ProgramFlow element only trips the debug assert. The next line would then
			// throw NullReferenceException.
			Debug.Assert(elementAsProgramFlow != null, "Expecting an instance of ProgramFlow!");
			
			return elementAsProgramFlow.Id.ToString("D", CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Get a qualifier for the moniker.
		/// </summary>
		/// <param name="directory">Serializer directory.</param>
		/// <param name="element">Element to write.</param>
		/// <returns>Moniker qualifier.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			
			// Monikers for this class are not qualified by any parent; the Guid alone identifies
			// the element.
			return string.Empty;
		}
		#endregion
	}	
}
#pragma warning restore 1591

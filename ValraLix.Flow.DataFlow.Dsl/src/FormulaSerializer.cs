#pragma warning disable 1591

namespace ValraLix.Flow.DataFlow
{
	#region FormulaSerializer

	/// <summary>
	/// Serializer Formula.
	/// </summary>
	public class FormulaSerializer : TransformationBaseSerializer
	{
		#region Constructor, State

		/// <summary>
		/// Lookup table of derived classes by their xml tag names.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

		/// <summary>
		/// Lookup table of derived classes by their moniker tag names.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// A constructor.
		/// </summary>
		public FormulaSerializer ()
		{
		}
        
		/// <summary>
		/// Reset the serializer
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Clearing both tables makes them rebuild from the domain directory the next time one
			// is needed, in case the set of serializers has changed.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

        #endregion

		#region Helpers

		/// <summary>
		/// Gets the name of the XML element.
		/// </summary>
		/// <value>The name of the XML element.</value>
		public override string XmlTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "formula";
			}
		}

		/// <summary>
		/// Gets the name of the XML element used for monikers.
		/// </summary>
		/// <value>The name of the XML element used for monikers.</value>
		public override string MonikerTagName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "formulaMoniker";
			}
		}

		/// <summary>
		/// Gets the name of the attribute used to store monikers.
		/// </summary>
		/// <value>The name of the attribute used to store monikers.</value>
		public override string MonikerAttributeName
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return "Id";
			}
		}

		/// <summary>
		/// Reads the Xml representation of an instance of Formula and populates data into the existing argument 'element'.
		/// </summary>
		/// <param name="serializationContext">The serialization context to use for reading.</param>
		/// <param name="element">An instance of Formula to populate from the XmlReader's data.</param>
		/// <param name="reader">The XmlReader to read data from.</param>		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");

			// Read Properties
			ReadPropertiesFromAttributes(serializationContext, element, reader);
			// bail fast
			if (!serializationContext.Result.Failed)
			{
				// Read Elements
				if (!reader.IsEmptyElement)
				{
					// Extensions are read before the child elements, matching the order in which
					// Write puts them out.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);

					// Read Extensions
					global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// ReadElements may consume some child elements and stop at one it does not
					// recognise. That element is reported, skipped, and the loop goes on, so one
					// unknown child does not end the read.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
					{
						ReadElements(serializationContext, element, reader);

						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);

							// skip past it
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// The XmlReader is documented to be on the end element, not past it.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Populates model element properties from the reader's attributes.
		/// </summary>
		/// <param name="serializationContext">The serialization context to use for reading.</param>
		/// <param name="element">The element the properties will be set on.</param>
		/// <param name="reader">The XmlReader to read from.</param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader)
		{
			// Read all base element attributes
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			// local variables
			string attributeValue = null;
			global::ValraLix.Flow.DataFlow.Formula _targetElement = element as global::ValraLix.Flow.DataFlow.Formula;
			global::System.Diagnostics.Debug.Assert(_targetElement != null, "Expecting an instance of Formula");

			if (!serializationContext.Result.Failed)
			{
                // Reads the optional formulaText attribute. When it is absent the property keeps
                // whatever value the new element already has.
                attributeValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "formulaText");
				if (attributeValue != null)
				{
					string convertedValue;
					// A value that does not convert is reported as ignored; the property stays
					// unchanged and reading goes on.
					if (global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, attributeValue, out convertedValue))
					{
						_targetElement.FormulaText = convertedValue;
					}
					else
					{
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "formulaText", typeof(string), attributeValue);
					}
				}
			}
		}
		/// <summary>
		/// An instance creator that will construct an instance of a derived class if required.
		/// </summary>
		/// <param name="serializationContext">The context to use for reading.</param>
		/// <param name="reader">The reader to use for constructing.</param>
		/// <param name="partition">The partition the instance must live in (part of how it is identified).</param>		
		/// <returns>An instance of Formula, or null on error.</returns>	
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");

			global::Microsoft.VisualStudio.Modeling.ModelElement retVal  = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact tag match means this class itself; any other tag is looked up among the
				// derived classes. Null is returned when the tag is unknown, so the caller can try
				// another serializer.
				if (string.Compare(localName, XmlTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Only allocate the Dictionary etc. when we need it
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;

					// A tag found in the table is passed to the derived class's own serializer, so
					// the created element has the derived type and not Formula.
					if (this.derivedClasses.TryGetValue(localName, out derivedDomainClass) && derivedDomainClass != null)
					{
						// The derived serializer must itself be a FormulaSerializer, because
						// CreateInstance is protected and can only be reached through this type.
						FormulaSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as FormulaSerializer;
						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
						retVal = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return retVal;
		}
		/// <summary>
		/// Model element instance creator assuming the XmlReader is correctly positioned over an Xml element that matches our XmlTagName.
		/// </summary>
		/// <param name="serializationContext">The context to use for reading.</param>
		/// <param name="reader">The reader to use for constructing.</param>
		/// <param name="partition">The partition the instance must live in (part of how it is identified).</param>
		/// <returns>A new Formula, or null on error.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Get the value of the Id property
			string valueOfId = reader.GetAttribute(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyName);

			global::System.Guid id;
			global::Microsoft.VisualStudio.Modeling.ModelElement newElement;

			try
			{
				// A missing or empty Id does not reject the element. A fresh GUID is generated and
				// the MissingId message records it, so references to the old Id will not resolve.
				if (string.IsNullOrEmpty(valueOfId))
				{
					// Generate a new Id
					id = global::System.Guid.NewGuid();

					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A value that is not a GUID throws FormatException or OverflowException here;
					// both are caught below, reported against the Id attribute, and the element is
					// not created.
					id = new global::System.Guid(valueOfId);
				}

				// Now call factory
				newElement = new global::ValraLix.Flow.DataFlow.Formula(
					partition,
					new global::Microsoft.VisualStudio.Modeling.PropertyAssignment(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id)
					);
			}
			catch (global::System.ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyName, typeof(global::System.Guid), valueOfId);
				return null;
			}
			catch (global::System.FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyName, typeof(global::System.Guid), valueOfId);
				return null;
			}
			catch (global::System.OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyName, typeof(global::System.Guid), valueOfId);
				return null;
			}

			return newElement;
		}
		/// <summary>
		/// Creates a lookup table for derived serializers.
		/// </summary>
		/// <param name="serializationContext">The context to use for reading.</param>
		/// <param name="domainDataDirectory">Data directory to walk domain model structure.</param>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// find myself
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo me	= domainDataDirectory.GetDomainClass(global::ValraLix.Flow.DataFlow.Formula.DomainClassId);
			global::System.Diagnostics.Debug.Assert(me != null, "Cannot find DomainClassInfo for ModelRoot!");

			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> subtypes = me.AllDescendants;
			
			// nothing to do, so just return
			if (subtypes == null)
				return;

			foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo loopvar in subtypes)
			{
				// for every derived class, add the type to the dictionary
				global::System.Type loopType = loopvar.ImplementationClass;

				// can't instance abstract types
				if (loopType.IsAbstract == false)
				{
					// look in the directory to find a serializer for dclass
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer loopserializer = serializationContext.Directory.GetSerializer(loopvar.Id);

					// Descendants with no registered serializer, or with an empty tag, are also
					// left out and resolve to null when read.
					if (loopserializer != null)
					{
						// get the xml name
						string localName = loopserializer.XmlTagName;

						// add type name to the dictionary, pointing to 'loopvar'
						if (!string.IsNullOrEmpty(localName))
						{
							// Every derived class must have its own tag. A duplicate asserts in
							// debug builds, and Dictionary.Add throws on it either way.
							global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(localName));
							this.derivedClasses.Add(localName, loopvar);
						}
					}
				}
			}
		}
		/// <summary>
		/// An instance creator for monikers.
		/// </summary>
		/// <param name="serializationContext">The context to use for reading.</param>
		/// <param name="reader">The reader to use for constructing.</param>
		/// <param name="sourceRolePlayer">The role player that is at the source end of the relationship.</param>
		/// <param name="relDomainClassId">The ID of the relationship that the moniker will be in.</param>
		/// <param name="partition">The partition the instance must live in (part of how it is identified).</param>
		/// <returns>A new moniker, or null on error.</returns>
		/// <remarks>This method can be used to create derived types of monikers.</remarks>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");

			global::Microsoft.VisualStudio.Modeling.Moniker retVal = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				if (string.Compare(localName, MonikerTagName, global::System.StringComparison.CurrentCulture) == 0)
				{
					retVal = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Only allocate the Dictionary etc. when we need it
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo derivedDomainClass = null;

					if (this.derivedClassMonikers.TryGetValue(localName, out derivedDomainClass) && derivedDomainClass != null)
					{
						FormulaSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as FormulaSerializer;
						global::System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
						retVal = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return retVal;
		}
		/// <summary>
		/// Moniker instance creator assuming the XmlReader is correctly positioned over an Xml element that matches our XmlTagName.
		/// </summary>
		/// <param name="serializationContext">The context to use for reading.</param>
		/// <param name="reader">The reader to use for constructing.</param>
		/// <param name="sourceRolePlayer">The role player that is at the source end of the relationship.</param>
		/// <param name="relDomainClassId">The ID of the relationship that the moniker will be in.</param>
		/// <param name="partition">The partition the instance must live in (part of how it is identified).</param>
		/// <returns>A new Moniker, or null on error.</returns>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			string value = global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A null or empty attribute makes no moniker; it is reported as a missing reference
			// and null is returned.
			if (string.IsNullOrEmpty(value))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			try
			{
				global::System.Guid cookedValue = new global::System.Guid(value);
				// Re-formats the parsed GUID in "D" form so that braces, case or other accepted
				// spellings in the file produce the same moniker key as the Id written by
				// CalculateQualifiedName.
				value = cookedValue.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
				global::Microsoft.VisualStudio.Modeling.Moniker retVal = new global::Microsoft.VisualStudio.Modeling.Moniker(
					new global::Microsoft.VisualStudio.Modeling.MonikerKey(value, relDomainClassId, global::ValraLix.Flow.DataFlow.Formula.DomainClassId, partition.Store),
					partition.Store
				);

				// Records the file, line and column so that a reference that later fails to
				// resolve can be reported at its place in the file.
				retVal.Location = serializationContext.Location;
				global::System.Xml.IXmlLineInfo lineInfo = reader as global::System.Xml.IXmlLineInfo;
				if (lineInfo != null)
				{
					retVal.Line = lineInfo.LineNumber;
					retVal.Column = lineInfo.LinePosition;
				}

				return retVal;
			}
			catch (global::System.FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), value);
				return null;
			}
			catch (global::System.OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(global::System.Guid), value);
				return null;
			}
		}
		/// <summary>
		/// Creates a lookup table for derived moniker serializers.
		/// </summary>
		/// <param name="serializationContext">The context to use for reading.</param>
		/// <param name="domainDataDirectory">Data directory to walk domain model structure.</param>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);

			// find myself
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo me = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.DataFlow.Formula.DomainClassId);
			global::System.Diagnostics.Debug.Assert(me != null, "Cannot find DomainClassInfo for ModelRoot!");

						global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> subtypes = me.AllDescendants;
						
						// nothing to do, so just return
			if (subtypes == null)
				return;

			// Unlike the element table, abstract classes are not filtered here. A moniker only
			// names an existing element and never constructs one, so an abstract type can still be
			// referenced.
			foreach (global::Microsoft.VisualStudio.Modeling.DomainClassInfo loopvar in subtypes)
			{
				// look in the directory to find a serializer for dclass
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer loopserializer = serializationContext.Directory.GetSerializer(loopvar.Id);

				if (loopserializer != null)
				{
					// get the xml name
					string localName = loopserializer.MonikerTagName;

					// add type name to the dictionary, pointing to 'loopvar'
					if (!string.IsNullOrEmpty(localName))
					{
						global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(localName));
						this.derivedClassMonikers.Add(localName, loopvar);
					}
				}
			}
		}
		/// <summary>
		/// Serialize a moniker to an XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The context to use for writing.</param>
		/// <param name="element">The element to write out as a Xml.</param>
		/// <param name="writer">The target XmlWriter.</param>
		/// <param name="sourceRolePlayer">The role player that is at the source end of the relationship.</param>
		/// <param name="relSerializer">The serializer that is writing out the relationship holding this moniker.</param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new global::System.ArgumentNullException("relSerializer");

			// calculate moniker string
			string value = CalculateQualifiedName(serializationContext.Directory, element);

			// must have an instance.
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(value));

			// write out moniker
			writer.WriteStartElement(MonikerTagName);
			global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, value);
			writer.WriteEndElement();
		}
/// <summary>
		/// Writes the given model element to the given XmlWriter.
		/// </summary>
		/// <param name="serializationContext">The serialization context to use for writing.</param>
		/// <param name="element">The element to write.</param>
		/// <param name="writer">The XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Setting to use when writing out a root element.</param>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(writer != null);
			if (writer == null) throw new global::System.ArgumentNullException("writer");

			// Write element name and namespace
			if (rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				// Write standard model namespaces from the directory to make it easier to read the schema.
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
				writer.WriteStartElement(XmlTagName);

			// Write files version (this may be different from the schema version)
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// Write element ID
			writer.WriteAttributeString(global::Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyName, element.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture));

			// Write properties as Xml attributes
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Write root element extensions.
			if ((rootElementSettings != null) && !serializationContext.Result.Failed)
			{
				global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write children (and extensions)
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Populates the writer with the attributes of a given ModelElement.
		/// </summary>
		/// <param name="serializationContext">The context to use for writing.</param>
		/// <param name="element">The element to write out as a Xml.</param>
		/// <param name="writer">The target XmlWriter.</param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer)
		{
			// Write all base element attributes
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			string attributeValue = null;
			global::ValraLix.Flow.DataFlow.Formula domainElement = element as global::ValraLix.Flow.DataFlow.Formula;
			global::System.Diagnostics.Debug.Assert(domainElement != null, "Expecting an instance of Formula");
			
			if (!serializationContext.Result.Failed)
			{
				// Serialize FormulaText property
				attributeValue = domainElement.FormulaText;
				if (!serializationContext.Result.Failed)
				{
					// Null or empty formula text writes no attribute at all. Since a missing
					// attribute is skipped on read, empty text and unset text come back the same
					// way.
					if (!string.IsNullOrEmpty(attributeValue))
                        global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "formulaText", attributeValue);
				}
			}

		}

		#endregion

		#region Overrides

		/// <summary>
		/// Calculates the qualified name of the given instance.
		/// </summary>
		/// <param name="directory">The directory to use for indirect name resolution.</param>
		/// <param name="element">The element to calculate the name against.</param>
		/// <returns>The qualified name for the given instance.</returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");

			global::ValraLix.Flow.DataFlow.Formula typedElement = element as global::ValraLix.Flow.DataFlow.Formula;
			global::System.Diagnostics.Debug.Assert(typedElement != null, "Expecting an instance of Formula!");
			
			// In the case of the model element serializer, the unqualified name is simply the Id.
			return typedElement.Id.ToString("D", global::System.Globalization.CultureInfo.CurrentCulture);
		}
		
		/// <summary>
		/// Computes the unqualified contextual portion of a moniker of an element's serialized form.
		/// </summary>
		/// <param name="directory">The serializer directory containing the serializer for the root plus the instance to serialize.</param>
		/// <param name="element">The instance to serialize.</param>
		/// <returns>A value to use as the context qualifier.</returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			global::System.Diagnostics.Debug.Assert(directory != null);
			if (directory == null) throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(element != null);
			if (element == null) throw new global::System.ArgumentNullException("element");

			return string.Empty;
		}
        #endregion
    }
#endregion // FormulaSerializer
}

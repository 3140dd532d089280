using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Provides XML serialization services for instances of HardwareSwimLane and instances of derived types.
	/// </summary>
	public class HardwareSwimLaneSerializer : SwimlaneShapeSerializer
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="HardwareSwimLaneSerializer"/> class.
		/// </summary>
		public HardwareSwimLaneSerializer()
		{
		}
		#endregion


	    #region Overrides
		/// <summary>
		/// Resets the serializer to its initial state. This can be called so that the serializer can be reused to serialize multiple instances.
		/// </summary>
		public override void Reset()
		{
           base.Reset();
           // The lookup tables are built lazily from a DomainDataDirectory; clearing them forces a
           // rebuild the next time they are needed after the serializer is reused.
           derivedClasses = null;
           derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the tag name of the XML element that an instance of the ModelElement is read from and
		/// written to.
		/// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes",
            Justification = "The values in this string array are not modifiable.")]
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "hardwareSwimLane"; }
		}

        /// <summary>
        /// Gets the tag name of the XML element that a Moniker for this domain element is written 
        /// to and read from.
        /// </summary>
        /// <remarks>Return String.Empty to use the same XML tag as <see cref="P:XmlTagName" />. </remarks>
        public override string MonikerTagName
        {
            [DebuggerStepThrough]
            get
            {
                // References to a lane are written under this tag, separate from the lane's own
                // element tag.
                return "hardwareSwimLaneMoniker";
            }
        }

        /// <summary>
        /// Gets the name of the XML attribute that stores the Xml representation of the 
        /// <see cref="P:MonikerElementTypeId" /> property of a cross-model Moniker.
        /// </summary>
        /// <remarks>
        /// Return String.Empty to use the same attribute name as the serializer for the qualified 
        /// name of the referenced domain element.
        /// </remarks>
        public override string MonikerAttributeName
        {
            [DebuggerStepThrough]
            get
            {
                // Monikers use the same attribute name as the element's own Id attribute.
                return "Id";
            }
        }
		/// <summary>
		/// Reads an instance of the model from the specified XmlReader.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance of the model element.</param>
		/// <param name="reader">Source XmlReader.</param>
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

			// Read property-backed attributes.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// If a property attribute could not be read, the child elements are not read at all,
			// but the element is still skipped below.
			if (!serializationContext.Result.Failed)
			{
				// Read child elements.
				if (!reader.IsEmptyElement)
				{
					// Move to the first child element.
					SerializationUtilities.SkipToFirstChild(reader);

					// Read serializer extensions.
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The loop stops at the first non-element node, such as this lane's end tag,
					// or as soon as any step marks the result as failed.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						// Get serializer for element.
						base.ReadElements(serializationContext, element, reader);

						// Check for unknown child element.
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							// Report unexpected element and skip it.
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// The unknown element must be skipped here; otherwise the loop would
							// find the same element again on every pass and never advance.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This skip runs on every path, including a failed attribute read or an empty element,
			// so the reader is always moved past this lane's element before control returns to the
			// caller's loop.
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Attempts to create an instance of the model class associated with the current Xml element.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Source XmlReader.</param>
		/// <param name="partition">Partition to create new element(s) in.</param>
		/// <returns>Instance of the model element, or null if the Xml element did not match the
		/// expected tag name.</returns>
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

			ModelElement element = null;
			// Nothing is created once the result has failed, or if the reader is not on an
			// element.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Tags are compared with the current culture, and a tag that matches neither this
				// serializer nor any descendant yields null.
				string localName = reader.LocalName;

				// Check for match with this serializer.
				if (String.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create instance of HardwareSwimLane.
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// Construct table of model classes derived from the expected domain class that declare serialization tag names.
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);

					// Look for match in table of derived model classes that declare serialization tag names.
					DomainClassInfo derivedClass = null;
					// A tag listed with a null class is treated as no match, and TryCreateInstance
					// then returns null.
					if (this.derivedClasses.TryGetValue(localName, out derivedClass) && (derivedClass != null))
					{
						// Creation is handed to the descendant's own serializer, so that the
						// descendant type is the one created.
						HardwareSwimLaneSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as HardwareSwimLaneSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

						// Forward to higher-level serializer.
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of HardwareSwimLane.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="reader">Source XmlReader.</param>
		/// <param name="partition">Partition to create new element(s) in.</param>
		/// <returns>New instance of HardwareSwimLane, or null if the Xml element cannot be matched with a class in the domain model.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Create instance of HardwareSwimLane.
			string idValue = reader.GetAttribute("Id");
			Guid id;
			try
			{
				// An empty Id attribute is handled the same way as a missing one.
				if (String.IsNullOrEmpty(idValue))
				{
					// Generate an ID for the element.
					id = Guid.NewGuid();
					// A lane with no usable Id attribute gets a fresh identifier, so no moniker
					// written earlier can resolve to it; the message records the identifier that
					// was generated.
					HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Parse ID for the element.
					id = new Guid(idValue);
				}
				// The identifier is assigned when the lane is constructed, so a lane read from a
				// file keeps the identifier written there and monikers that hold that identifier
				// can resolve to it.
				return new HardwareSwimLane(partition, new PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (ArgumentNullException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
			}
			catch (FormatException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
			}
			catch (OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(Guid), idValue);
			}
			// This is reached only after one of the catches above has reported the bad value, so
			// callers get null both for an unmatched tag and for a malformed identifier.
			return null;
		}

		/// <summary>
		/// Constructs the contents of the table 'derivedClasses'.
		/// </summary>
		/// <param name="serializationContext">The current serialization context.</param>
		/// <param name="domainDataDirectory">The DomainDataDirectory for the domain model.</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// The comparer uses the current culture, matching the String.Compare against
			// XmlTagName in TryCreateInstance.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Get the descendants of the expected domain class.
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwareSwimLane.DomainClassId);
			Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> decendents = domainClass.AllDescendants;
			if (decendents != null)
			{
				foreach (DomainClassInfo descendent in decendents)
				{
					Type implementationClass = descendent.ImplementationClass;

					// Abstract descendants are left out of this table because no instance of them
					// can be created from an element.
					if (!implementationClass.IsAbstract)
					{
						// Find the serializer for this domain class.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendent.Id);
						if (serializer != null)
						{
                            string tagName = serializer.XmlTagName;
							// Descendants whose serializer declares no tag name cannot be matched
							// by tag, so they are left out.
							if (!String.IsNullOrEmpty(tagName))
							{
								// Two descendants that declare the same tag trip this assertion in
								// debug builds; in any build, Dictionary.Add throws
								// ArgumentException for the second one.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, descendent);
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Attempts to create an instance of the Moniker class associated with the current XmlElement.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Source XmlReader.</param>
        /// <param name="sourceRolePlayer">The source role player of the relationship.</param>
        /// <param name="relDomainClassId">Id of the relationship.</param>
        /// <param name="partition">Partition to create new Moniker(s) in.</param>
        /// <returns>Moniker element, or null if the Xml element did not match the expected tag name..</returns>
        public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, 
            ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
            // Nothing is created once the result has failed, or if the reader is not on an
            // element.
            if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
            {
                string localName = reader.LocalName;

                // Check for match with this serializer.
                if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
                {
                    // Create instance of HardwareSwimLane.
                    moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
                }
                else
                {
                    // Construct table of model classes derived from the expected domain class that declare serialization tag names.
                    if (this.derivedClassMonikers == null)
                        this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
                    Debug.Assert(this.derivedClassMonikers != null);

                    // Look for match in table of derived model classes that declare serialization tag names.
                    DomainClassInfo derivedClass = null;
                    // A tag listed with a null class is treated as no match, and
                    // TryCreateMonikerInstance then returns null.
                    if (this.derivedClassMonikers.TryGetValue(localName, out derivedClass) && (derivedClass != null))
                    {
                        HardwareSwimLaneSerializer serializer = 
                            serializationContext.Directory.GetSerializer(derivedClass.Id) 
                              as HardwareSwimLaneSerializer;
                        Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");

                        // Forward to higher-level serializer.
                        moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer,
                          relDomainClassId, partition);
                    }
                }
            }
            return moniker;
        }

        /// <summary>
        /// Creates an instance of HardwareSwimLane.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="reader">Source XmlReader.</param>
        /// <param name="sourceRolePlayer">The source role player of the relationship.</param>
        /// <param name="relDomainClassId">Id of the relationship.</param>
        /// <param name="partition">Partition to create new Moniker(s) in.</param>
        /// <returns>Moniker element, or null if the Xml element cannot be matched with a class in the domain model.</returns>
        protected override Moniker
        CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, 
          Guid relDomainClassId, Partition partition)
        {
            string monikerAttributeValue =
                HardwareDescriptionSerializationHelper.Instance.ReadAttribute(
                    serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
            // A missing or empty reference attribute is reported, and no moniker is created for
            // it.
            if (string.IsNullOrEmpty(monikerAttributeValue))
            {
                HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
                return null;
            }
            
            try
            {
                // Convert string to Guid and back to ensure it is correct
                Guid guidVal = new Guid(monikerAttributeValue);
                // Round-tripping through Guid makes the key take the "D" layout that
                // CalculateQualifiedName writes. For example, 32 bare hex digits or a braced form
                // become five hyphenated groups of 8-4-4-4-12 digits, 36 characters in all, so
                // references written in different forms produce the same key.
                monikerAttributeValue = guidVal.ToString("D",System.Globalization.CultureInfo.CurrentCulture);
                // Moniker is cross-model.
                Moniker moniker = new Moniker(new MonikerKey(monikerAttributeValue, relDomainClassId, HardwareSwimLane.DomainClassId, partition.Store), partition.Store);
                // The file location, line and column are kept on the moniker so that a reference
                // that later fails to resolve can be reported at the place where it appears.
                moniker.Location = serializationContext.Location;
                IXmlLineInfo lineInfo = reader as IXmlLineInfo;
                if (lineInfo != null)
                {
                    moniker.Line = lineInfo.LineNumber;
                    moniker.Column = lineInfo.LinePosition;
                }
                return moniker;
            }
            catch(FormatException)
            {
                // The value reported here is the original attribute text, because the reassignment
                // above happens only after parsing succeeds.
                HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
                return null;
            }
            catch(OverflowException)
            {
                HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerAttributeValue);
                return null;
            }
        }

        /// <summary>
        /// Constructs the contents of the table 'derivedClassMonikers'.
        /// </summary>
        /// <param name="serializationContext">The current serialization context.</param>
        /// <param name="domainDataDirectory">The DomainDataDirectory for the domain model.</param>
        private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
        {
            Debug.Assert(this.derivedClassMonikers == null);
            // The comparer uses the current culture, matching the String.Compare against
            // MonikerTagName in TryCreateMonikerInstance.
            this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

            // Get the descendants of the expected domain class.
            DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(HardwareSwimLane.DomainClassId);
            Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
            ReadOnlyCollection<DomainClassInfo> decendents = domainClass.AllDescendants;
            if (decendents != null)
            {
                // Unlike the element table, this loop does not filter out abstract descendants.
                foreach (DomainClassInfo descendent in decendents)
                {
                    // Find the serializer for this domain class.
                    DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(descendent.Id);
                    if (serializer != null)
                    {
                        string tagName = serializer.MonikerTagName;
                        if (!string.IsNullOrEmpty(tagName))
                        {
                            // A duplicate moniker tag trips this assertion in debug builds;
                            // Dictionary.Add throws ArgumentException for it in any build.
                            Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
                            this.derivedClassMonikers.Add(
                              tagName, descendent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add moniker for the source role player.
        /// </summary>
        /// <param name="serializationContext">Serialization context.</param>
        /// <param name="element">Instance of the model element.</param>
        /// <param name="writer">Destination XmlWriter.</param>
        /// <param name="sourceRolePlayer">The source role player of the relationship.</param>
        /// <param name="relSerializer">Serializer for the relationship.</param>
        public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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

            // The qualified name is the lane's Id alone, because GetMonikerQualifier adds no
            // qualifier.
            string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
            Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
            writer.WriteStartElement(this.MonikerTagName);
            // The reference is written as the "D" form of the lane's Id, under the same attribute
            // name that CreateMonikerInstance reads back.
            HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
            writer.WriteEndElement();
        }

		/// <summary>
		/// Writes the current instance of the model to the specified XmlWriter.
		/// </summary>
		/// <param name="serializationContext">Serialization context.</param>
		/// <param name="element">Instance of the model element.</param>
		/// <param name="writer">Destination XmlWriter.</param>
        /// <param name="rootElementSettings">The settings of the Xml root 
		///   element, or null if this is not a root element.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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

			// Start element for this instance.
            if (rootElementSettings != null
              && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
            {
                // The target namespace and the domain model namespaces are written only when this
                // lane is the root element of the document.
                writer.WriteStartElement(this.XmlTagName, 
                  rootElementSettings.SchemaTargetNamespace);
                SerializationUtilities.WriteDomainModelNamespaces(
                  serializationContext.Directory, writer, 
                  rootElementSettings.SchemaTargetNamespace);
            }
            else
            {
                writer.WriteStartElement(this.XmlTagName);
            }
            if (rootElementSettings != null && rootElementSettings.Version != null)
                writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
            // The Id is always written in "D" form; CreateInstance parses it back so the lane
            // keeps the same identifier across a save and load.
            writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));

			// Write attributes for domain properties.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			// Serializer extensions are written only for a root element, and only if writing has
			// not already failed.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				// Write serializer extensions.
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// Write child elements.
			if (!serializationContext.Result.Failed)
			{
				// Child elements are skipped once the result has failed, but the end tag below is
				// still written so the XML stays well formed.
				base.WriteElements(serializationContext, element, writer);
			}

			// Finish element for this instance.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Calculates a fully qualified name for the serialized instance. This name must be unique for the XML namespace.
		/// </summary>
		/// <param name="directory">Serialization context.</param>
		/// <param name="element">Instance of the model element.</param>
		/// <returns>Qualified name for this element.</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
            HardwareSwimLane instance = element as HardwareSwimLane;
			// Release builds skip this check, so an element that is not a HardwareSwimLane would
			// cause a NullReferenceException on the next line.
			Debug.Assert(instance != null, "Expecting an instance of HardwareSwimLane!");
			// The "D" form gives 32 hex digits in hyphenated 8-4-4-4-12 groups, which is the
			// layout that moniker keys are normalized to when read.
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gets the qualifier of the Moniker for the deserialized domain element.
		/// </summary>
		/// <param name="directory">Serialization context.</param>
		/// <param name="element">Instance of the model element.</param>
		/// <returns>Qualifier strings(s) for the Moniker.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			// Return the default value. This is the value specified for the "QualifierAttributes"
			//  element of the serialization section in the model file.
			return string.Empty;
		}
		#endregion

        #region Fields
        /// <summary>
        /// Table of model classes derived form the expected domain class that
        /// declare serialization tag names.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClasses;
        /// <summary>
        /// Table of model classes derived form the expected domain class that
        /// declare serialization tag names for source monikers.
        /// </summary>
        private Dictionary<string, DomainClassInfo> derivedClassMonikers;
        #endregion
    }
}

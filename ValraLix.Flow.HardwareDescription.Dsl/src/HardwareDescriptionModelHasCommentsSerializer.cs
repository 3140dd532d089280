#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription {
    using System;
    using Microsoft.VisualStudio.Modeling.Diagnostics;
    
    
    /// <summary>
    /// Serializer for HardwareDescriptionModelHasComments.
    /// </summary>
    public class HardwareDescriptionModelHasCommentsSerializer : Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer {
        
        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;

        private System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public HardwareDescriptionModelHasCommentsSerializer() {
        }
        
        /// <summary>
        /// See DomainXmlSerializer.
        /// </summary>
        public override void Reset() {
            base.Reset();
            this.derivedClasses = null;
            this.derivedClassMonikers = null;
        }
        
        /// <summary>
        /// See DomainXmlSerializer.
        /// </summary>
        public override string XmlTagName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return "hardwareDescriptionModelHasComments";
            }
        }

        /// <summary>
        /// See DomainXmlSerializer.
        /// </summary>
        public override string MonikerTagName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return string.Empty;
            }
        }

        /// <summary>
        /// See DomainXmlSerializer.
        /// </summary>
        public override string MonikerAttributeName {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return string.Empty;
            }
        }
                
        /// <summary>
        /// See DomainXmlSerializer.Read(serializationContext, element, reader).
        /// </summary>
        public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
			#region Guards
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");
            global::System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new global::System.ArgumentNullException("reader");
			#endregion
            
			// Read in all the attributes that map to properties.
            this.ReadPropertiesFromAttributes(serializationContext, element, reader);
            
            if (!serializationContext.Result.Failed)
            {
                if (!reader.IsEmptyElement)
                {
                    // read to first child
                    Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
                    
					// extensions
                    HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
                    
                    // read in all the roles that can be expressed as nested role instances
                    this.ReadTargetRolePlayer(serializationContext, element, reader);
                    
                    // read in all the custom navigation elements.
                    while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        this.ReadElements(serializationContext, element, reader);
                        if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                        }
                    }
                }
                else
                {
                    HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "HardwareDescriptionModelHasComments");
                }
            }
            
            Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
        }
        
        /// <summary>
        /// Read roleName role in child element.
        /// </summary>
        protected virtual void ReadTargetRolePlayer(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
			#region Guards
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
            if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");
            global::System.Diagnostics.Debug.Assert(reader != null);
            if (reader == null) throw new global::System.ArgumentNullException("reader");
			#endregion
            
			Microsoft.VisualStudio.Modeling.ModelElement child = null;
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer domainSerializer = serializationContext.Directory.GetSerializer(Comment.DomainClassId);
			System.Diagnostics.Debug.Assert(domainSerializer != null, "Cannot find serializer for Comment!");
			
            while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
                child = domainSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
                if (child != null)
                {
                    Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(element as Microsoft.VisualStudio.Modeling.ElementLink, HardwareDescriptionModelHasComments.CommentDomainRoleId, child);
					
					// Now read in the contents of the child element
                    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
				    System.Diagnostics.Debug.Assert(childSerializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
					childSerializer.Read(serializationContext, child, reader);

					break;  // Note: If there are more than 1 element for this role the rest is skipped
                }
                else
                {
                    HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
                    Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
                }
			}

			if (child == null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "HardwareDescriptionModelHasComments");
			}
        }

        /// <summary>
        /// Read local properties as attributes.
        /// </summary>    
        protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
        }
        /// <summary>
        /// Read local properties as element.
        /// </summary>            
        protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader) {
			base.ReadElements(serializationContext, element, reader);

        }
        /// <summary>
        /// See DomainXmlSerializer.TryCreateInstance(serializationContext, reader, partition).
        /// </summary>
        public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition) {
			#region Guards
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			#endregion

			return this.InternalTryCreateInstance(serializationContext, reader, partition, false);
        }

        /// <summary>
        /// See DomainRelationshipXmlSerializer.TryCreateDerivedInstance(serializationContext, reader, partition).
        /// </summary>
        public override Microsoft.VisualStudio.Modeling.ElementLink TryCreateDerivedInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition) {
			#region Guards
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			#endregion

			return this.InternalTryCreateInstance(serializationContext, reader, partition, true) as Microsoft.VisualStudio.Modeling.ElementLink;
		}
        
        /// <summary>
        /// Create a new instance of HardwareDescriptionModelHasComments with a given partition using given attributes.
        /// </summary>            
        private Microsoft.VisualStudio.Modeling.ModelElement InternalTryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition, bool derivedTypesOnly) {
			Microsoft.VisualStudio.Modeling.ModelElement instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				if (!derivedTypesOnly && string.Compare(xmlTagName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = this.CreateInstance(serializationContext, reader, partition);
                }
				else
				{
                    // Construct a lookup table of custom tag names with their companion domain classes from the domain model
					if (this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
 
					global::System.Diagnostics.Debug.Assert(this.derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (this.derivedClasses.TryGetValue(xmlTagName, out domainClass) && domainClass != null)
					{
                        HardwareDescriptionModelHasCommentsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as HardwareDescriptionModelHasCommentsSerializer;
					    System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
                
		    return instance;			
        }
        
        /// <summary>
        /// Create a new instance of HardwareDescriptionModelHasComments with a given partition using given attributes.
        /// </summary>            
        protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition) {
			return new HardwareDescriptionModelHasComments(partition,
				Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(HardwareDescriptionModelHasComments.HardwareDescriptionModelDomainRoleId),
				Microsoft.VisualStudio.Modeling.RoleAssignment.CreatePlaceholderRoleAssignment(HardwareDescriptionModelHasComments.CommentDomainRoleId));
		}
		
        /// <summary>
        /// Constructs a lookup table of XML tag names and their companion domain classes.
        /// Only propagates until it encounters a concrete domain class implementation/instantiation.
        /// </summary>            
        private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
			System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo selfDomainClassInfo = domainDataDirectory.GetDomainClass(HardwareDescriptionModelHasComments.DomainClassId);
			System.Diagnostics.Debug.Assert(selfDomainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = selfDomainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)
				{
					System.Type implementationClass = derivedClass.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
					    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (derivedSerializer != null)
						{
							string xmlTagName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(xmlTagName))
							{
								System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
					else
					{
					    // Nothing can be instantiated from an abstract class
					}
				}
			}
		}

		
        /// <summary>
        /// See DomainXmlSerializer.TryCreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition).
        /// </summary>
        public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition) {
			#region Guards
			global::System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(partition != null);
			if (partition == null) throw new global::System.ArgumentNullException("partition");
			#endregion

			Microsoft.VisualStudio.Modeling.Moniker instance = null;

			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string xmlTagName = reader.LocalName;
				if (string.Compare(xmlTagName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
				    instance = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
                    // Construct a lookup table of custom tag names with their companion domain classes from the domain model
					if (this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					
					global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if (this.derivedClassMonikers.TryGetValue(xmlTagName, out domainClass) && domainClass != null)
					{
					    HardwareDescriptionModelHasCommentsSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as HardwareDescriptionModelHasCommentsSerializer;
						System.Diagnostics.Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + domainClass.Name + "!");
						instance = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return instance;			
        }

        /// <summary>
        /// Create a new moniker instance with a given partition using given attributes.
        /// </summary>
        protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, System.Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition) {
			throw new System.NotSupportedException();
        }
		
        /// <summary>
        /// Constructs a lookup table of XML tag names and their companion domain classes.
        /// Only propagates until it encounters a concrete domain class implementation/instantiation.
        /// </summary>            
        private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
			System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new System.Collections.Generic.Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(System.StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo selfDomainClassInfo = domainDataDirectory.GetDomainClass(HardwareDescriptionModelHasComments.DomainClassId);
			System.Diagnostics.Debug.Assert(selfDomainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
            
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses = selfDomainClassInfo.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass in derivedClasses)
				{
					Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
				
        /// <summary>
        /// Write a moniker for this element in XML format.
        /// </summary>            
        public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer) {
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "HardwareDescriptionModelHasComments");
		}

        /// <summary>
        /// Write the contents of the given XML element.
        /// </summary>
        public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings) {
			throw new System.NotSupportedException();
        }
        
        /// <summary>
        /// Write local properties as attributes.
        /// </summary>    
        protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer) {
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
       }

        /// <summary>
        /// Write local properties as XML elements.
        /// </summary>            
        protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer) {
			base.WriteElements(serializationContext, element, writer);
       }
        
        /// <summary>
        /// See DomainXmlSerializer.CalculateQualifiedName(directory, element).
        /// </summary>
        public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) {
			#region Guards
			global::System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null) throw new global::System.ArgumentNullException("directory");
            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");
			#endregion

            HardwareDescriptionModelHasComments relationship = element as HardwareDescriptionModelHasComments;
            System.Diagnostics.Debug.Assert(relationship != null, "Expecting an instance of HardwareDescriptionModelHasComments!");
			
			Microsoft.VisualStudio.Modeling.ModelElement companion;

            companion = relationship.HardwareDescriptionModel;
            if (companion != null)
            {
			    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(companion.GetDomainClass().Id);
		        System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + companion.GetDomainClass().Name + "!");
			    return serializer.CalculateQualifiedName(directory, companion);
            }
            
            return string.Empty;
        }
        
        /// <summary>
        /// See DomainXmlSerializer.GetMonikerQualifier(directory, element).
        /// </summary>
        public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element) {
			#region Guards
			global::System.Diagnostics.Debug.Assert(directory != null);
            if (directory == null) throw new global::System.ArgumentNullException("directory");
            global::System.Diagnostics.Debug.Assert(element != null);
            if (element == null) throw new global::System.ArgumentNullException("element");
			#endregion

            HardwareDescriptionModelHasComments relationship = element as HardwareDescriptionModelHasComments;
            System.Diagnostics.Debug.Assert(relationship != null, "Expecting an instance of HardwareDescriptionModelHasComments!");
			
			Microsoft.VisualStudio.Modeling.ModelElement companion;

            companion = relationship.HardwareDescriptionModel;
            if (companion != null)
            {
			    Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(companion.GetDomainClass().Id);
		        System.Diagnostics.Debug.Assert(serializer != null, "Cannot find serializer for " + companion.GetDomainClass().Name + "!");
			    return serializer.GetMonikerQualifier(directory, companion);
            }
            
            return string.Empty;
        }

        /// <summary>
        /// See DomainXmlSerializer.SerializesId.
        /// </summary>
        public override bool SerializesId {
            get {
                return false;
            }
        }
        /// <summary>
        /// See DomainXmlSerializer.UsesFullForm.
        /// </summary>
        public override bool UsesFullForm {
            get {
                return false;
            }
        }
    }
}

#pragma warning restore 1591

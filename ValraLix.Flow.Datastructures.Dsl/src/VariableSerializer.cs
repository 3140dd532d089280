namespace ValraLix.Flow.Datastructures {
	/// <summary>Serializes instances of class Variable.</summary>
	public class VariableSerializer : ExternalVisibleDomainClassSerializer {
		/// <summary>
		///   Lookup table mapping an XmlTag to the corresponding DomainClassInfo.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses;
		/// <summary>
		///   Lookup table mapping an XmlTag for a moniker to the corresponding DomainClassInfo.
		/// </summary>
		private global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers;
		/// <summary>Initializes a new instance of the <see cref="VariableSerializer"/> class.</summary>
		public VariableSerializer()
			: base() {
		}

		/// <summary><para>Resets the serializer.</para><para></para></summary>
		public override void Reset() {
			// Dropping both tables makes them rebuild from the domain data directory on next use.
			// Otherwise a reused serializer would keep stale entries.
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary><para>Gets the Xml tag name used to serialize instances of this class.</para><para></para></summary>
		/// <value><para>The Xml tag name used to serialize instances of this class.</para><para></para></value>
		public override string XmlTagName {
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				return "variable";
			}
		}

		/// <summary><para>Gets the Xml tag name used to serialize monikers of this class.</para><para></para></summary>
		/// <value><para>The Xml tag name used to serialize monikers of this class.</para><para></para></value>
		public override string MonikerTagName {
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				return "variableMoniker";
			}
		}

		/// <summary><para>Gets the Xml attribute name used to serialize the Moniker.</para><para></para></summary>
		/// <value><para>The Xml attribute name used to serialize the Moniker.</para><para></para></value>
		public override string MonikerAttributeName {
			[global::System.Diagnostics.DebuggerStepThrough]
			get {
				return "Guid";
			}
		}

		/// <summary>
		///   <para>Reads an element from an Xml reader and stores it in the provided<paramref name="element" />.</para><para></para>
		/// </summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="element"><para>The element to populate with serialized data.</para><para></para></param>
		/// <param name="reader"><para>The Xml reader to read serialized data from.</para><para></para></param>
		public override void Read(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader) {
			global::System.Diagnostics.Debug.Assert(!((object) serializationContext == null));
			if((object) serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!((object) element == null));
			if((object) element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(!(reader == null));
			if(reader == null)
				throw new global::System.ArgumentNullException("reader");
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Child elements are read only when the attributes were read without failure. Line 85
			// still runs either way, so the reader always ends up past this element.
			if(!serializationContext.Result.Failed) {
				if(!reader.IsEmptyElement) {
					// Moves the reader onto the first child node, so that extension data and the
					// child elements are read in document order.
					global::Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// The loop stops at the first failure, at end of file, or at the first node
					// that is not an element, such as the parent's end tag.
					while(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
						// The base reader consumes whatever child elements it recognises. Anything
						// still sitting on an element afterwards was not understood.
						base.ReadElements(serializationContext, element, reader);
						if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
							// An unknown child element is reported and then skipped rather than
							// failing the load. Without the skip, the loop would meet the same
							// element again and never end.
							global::ValraLix.Flow.Datastructures.DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// This runs on success, on failure and for empty elements. It moves the reader past
			// the whole variable element, so the caller can carry on with the next sibling.
			// Removing it would leave the reader inside or on this element.
			global::Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}

		/// <summary>
		///   <para>Reads the properties from Xml attributes and stores them in the provided<paramref name="element" />.</para><para></para>
		/// </summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="element"><para>The element to populate with the serialized data.</para><para></para></param>
		/// <param name="reader"><para>The Xml reader to read the serialized data from.</para><para></para></param>
		protected override void ReadPropertiesFromAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlReader reader) {
			// Base attributes are read first, so a failure there stops the three Variable
			// attributes below from being read at all.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			global::ValraLix.Flow.Datastructures.Variable targetElement = element as global::ValraLix.Flow.Datastructures.Variable;
			global::System.Diagnostics.Debug.Assert(!(targetElement == null), "Expecting an instance of Variable");
			if(!serializationContext.Result.Failed) {
				// A missing attribute comes back as null and leaves the property at whatever value
				// the new element already holds. A value that cannot be converted is reported and
				// ignored, and the load carries on.
				string val = global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "externalWritable");
				if(val != null) {
					bool convertedValue;
					if(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, val, out convertedValue)) {
						targetElement.ExternalWritable = convertedValue;
					}
					else {global::ValraLix.Flow.Datastructures.DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "externalWritable", typeof(bool), val);}
				}
			}

			// Each attribute is read only while no earlier step has failed. Once one fails, the
			// ones after it are left unread.
			if(!serializationContext.Result.Failed) {
				string val = global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "type");
				if(val != null) {
					global::ValraLix.Flow.DataTypes.DataTypeString convertedValue;
					if(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, val, out convertedValue)) {
						targetElement.Type = convertedValue;
					}
					else {global::ValraLix.Flow.Datastructures.DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "type", typeof(global::ValraLix.Flow.DataTypes.DataTypeString), val);}
				}
			}

			if(!serializationContext.Result.Failed) {
				// The initial value is kept as a string. No conversion to the variable's declared
				// type happens here.
				string val = global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "initialValue");
				if(val != null) {
					string convertedValue;
					if(global::Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, val, out convertedValue)) {
						targetElement.InitialValue = convertedValue;
					}
					else {global::ValraLix.Flow.Datastructures.DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "initialValue", typeof(string), val);}
				}
			}
		}

		/// <summary>
		///   <para>Tries to create an instance of the correct type of element based on the<paramref name="reader" />.</para><para>Any <see cref="global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer" /> can service requests for any member of the inheritance tree rooted at the <see cref="global::Microsoft.VisualStudio.Modeling.DomainClass" /> that the serializer can serialize.  As such, we need to try to create an instance of the correct element, which could be a base, derived or possibly unrelated class.</para><para></para>
		/// </summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="reader"><para>The Xml reader to query to details of the element.</para><para></para></param>
		/// <param name="partition"><para>The partition to create the element within.</para><para></para></param>
		/// <returns><para>A newly created instance of a <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement" /> if possible. Otherwise, it returns <see langword="null" />.</para><para></para></returns>
		public override global::Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			global::System.Diagnostics.Debug.Assert(!((object) serializationContext == null));
			if((object) serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!(reader == null));
			if(reader == null)
				throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(!((object) partition == null));
			if((object) partition == null)
				throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.ModelElement newElement = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
				string tagName = reader.LocalName;
				// An exact match on "variable" creates a plain Variable. Any other tag is looked
				// up among the serializers of the concrete descendants.
				if(string.Compare(tagName, this.XmlTagName, global::System.StringComparison.CurrentCulture) == 0) {
					newElement = this.CreateInstance(serializationContext, reader, partition);
				}
				else {
					// The table is built lazily on first use and kept until Reset clears it. That
					// way the descendant serializers are only queried once per serializer
					// lifetime.
					if(this.derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					global::System.Diagnostics.Debug.Assert(!(this.derivedClasses == null));
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					// A tag that matches neither this class nor any descendant yields null, so the
					// caller can try another serializer.
					if(this.derivedClasses.TryGetValue(tagName, out domainClass) && domainClass != null) {
						global::ValraLix.Flow.Datastructures.VariableSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as global::ValraLix.Flow.Datastructures.VariableSerializer;
						global::System.Diagnostics.Debug.Assert(!(derivedSerializer == null), "Cannot find serializer for " + domainClass.Name + "!");
						// Creation is handed to the descendant's own serializer, so the created
						// element has the descendant's type rather than Variable.
						newElement = derivedSerializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			// Null when the context has already failed, the reader is at end of file, or it is not
			// positioned on an element.
			return newElement;
		}

		/// <summary>
		///   <para>Creates an instance of the correct type of element based on the<paramref name="reader" />.</para><para>Any <see cref="global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer" /> can service requests for any member of the inheritance tree rooted at the <see cref="global::Microsoft.VisualStudio.Modeling.DomainClass" /> that the serializer can serialize.  As such, we need to try to create an instance of the correct element, which could be a base, derived or possibly unrelated class.</para><para></para>
		/// </summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="reader"><para>The Xml reader to query to details of the element.</para><para></para></param>
		/// <param name="partition"><para>The partition to create the element within.</para><para></para></param>
		/// <returns>
		///   <para>A newly created instance of a <see cref="ValraLix.Flow.Datastructures.Variable" /> for <see cref="ValraLix.Flow.Datastructures.VariableSerializer.XmlTagName" />; otherwise, an instance of a class derived from <see cref="global::ValraLix.Flow.Datastructures.Variable" />.</para><para></para>
		/// </returns>
		protected override global::Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			// Always creates a plain Variable. Descendants are created by their own serializers,
			// as shown in TryCreateInstance.
			return new global::ValraLix.Flow.Datastructures.Variable(partition);
		}

		/// <summary>
		///   <para>Constructs the lookup table for the derived classes of <see cref="global::ValraLix.Flow.Datastructures.VariableSerializer" />.</para><para></para>
		/// </summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="domainDataDirectory"><para>The domain data directory to query.</para><para></para></param>
		private void ConstructDerivedClassesLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
			global::System.Diagnostics.Debug.Assert(this.derivedClasses == null);
			// Tags are compared with the current culture. This is the same rule that
			// TryCreateInstance uses for its own tag.
			this.derivedClasses = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.Datastructures.Variable.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if(allDescendants != null) {
				foreach(global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants) {
					global::System.Type implementationClass = descendant.ImplementationClass;
					// Abstract descendants are left out because no instance of them can be created
					// from a tag.
					if(!implementationClass.IsAbstract) {
						global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
						if(derivedSerializer != null) {
							string derivedTag = derivedSerializer.XmlTagName;
							// Descendants whose serializer has no tag name are left out, so an
							// empty tag can never match.
							if(!string.IsNullOrEmpty(derivedTag)) {
								global::System.Diagnostics.Debug.Assert(!this.derivedClasses.ContainsKey(derivedTag));
								// Dictionary.Add throws if two descendants share a tag name, so a
								// duplicate stops construction of the table.
								this.derivedClasses.Add(derivedTag, descendant);
							}
						}
					}
					else {
						// do not add abstract class.
					}
				}
			}
		}

		/// <summary><para>Tries to create a moniker.</para><para>We need to examine the xml tag name to determine if we are being asked to create a moniker for ourselves of a derived class.</para><para></para></summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="reader"><para>The reader to query.</para><para></para></param>
		/// <param name="sourceRolePlayer"><para>The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement" /> at the directed source end of the relationship.</para><para></para></param>
		/// <param name="relDomainClassId"><para>The relationship DomainClass Id.</para><para></para></param>
		/// <param name="partition"><para>The partition to create the moniker within.</para><para></para></param>
		/// <returns>
		///   <para>A newly created instance of a <see cref="global::Microsoft.VisualStudio.Modeling.Moniker" />; otherwise, <see langword="null" />.</para><para></para>
		/// </returns>
		/// <exception cref="global::System.ArgumentNullException">
		///   <para>If<paramref name="serializationContext" />, <paramref name="reader" />, <paramref name="sourceRolePlayer" />, or<paramref name="partition" /> is<see langword="null" />.</para><para></para>
		/// </exception>
		public override global::Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			global::System.Diagnostics.Debug.Assert(!((object) serializationContext == null));
			if((object) serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!(reader == null));
			if(reader == null)
				throw new global::System.ArgumentNullException("reader");
			global::System.Diagnostics.Debug.Assert(!((object) sourceRolePlayer == null));
			if((object) sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(!((object) partition == null));
			if((object) partition == null)
				throw new global::System.ArgumentNullException("partition");
			global::Microsoft.VisualStudio.Modeling.Moniker newMoniker = null;
			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == global::System.Xml.XmlNodeType.Element) {
				string tagName = reader.LocalName;
				// "variableMoniker" is matched first. Any other tag is looked up among the
				// descendant serializers' moniker tags.
				if(string.Compare(tagName, this.MonikerTagName, global::System.StringComparison.CurrentCulture) == 0) {
					newMoniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else {
					// Built lazily, like the class table, and cleared again by Reset.
					if(this.derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					global::System.Diagnostics.Debug.Assert(!(this.derivedClassMonikers == null));
					global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = null;
					if(this.derivedClassMonikers.TryGetValue(tagName, out domainClass) && domainClass != null) {
						global::ValraLix.Flow.Datastructures.VariableSerializer derivedSerializer = serializationContext.Directory.GetSerializer(domainClass.Id) as global::ValraLix.Flow.Datastructures.VariableSerializer;
						global::System.Diagnostics.Debug.Assert(!(derivedSerializer == null), "Cannot find serializer for " + domainClass.Name + "!");
						newMoniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			// Null for an unknown tag, a failed context, end of file, or a reader that is not on
			// an element.
			return newMoniker;
		}

		/// <summary><para>Creates a moniker.</para><para></para></summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="reader"><para>The reader to query.</para><para></para></param>
		/// <param name="sourceRolePlayer"><para>The <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement" /> at the directed source end of the relationship.</para><para></para></param>
		/// <param name="relDomainClassId"><para>The relationship DomainClass Id.</para><para></para></param>
		/// <param name="partition"><para>The partition to create the moniker within.</para><para></para></param>
		/// <returns>
		///   <para>A newly created instance of a <see cref="global::Microsoft.VisualStudio.Modeling.Moniker" /> for<see cref="global::ValraLix.Flow.Datastructures.VariableSerializer.MonikerTagName" />; otherwise <see langword="null" />.</para><para></para>
		/// </returns>
		/// <exception cref="global::System.ArgumentNullException">
		///   <para>If<paramref name="serializationContext" />, <paramref name="reader" />, <paramref name="sourceRolePlayer" />, or<paramref name="partition" /> is<see langword="null" />.</para><para></para>
		/// </exception>
		protected override global::Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::System.Xml.XmlReader reader, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::System.Guid relDomainClassId, global::Microsoft.VisualStudio.Modeling.Partition partition) {
			// The reference text comes from the "Guid" attribute of the moniker element.
			string monikerText = global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.ReadAttribute(
				serializationContext, sourceRolePlayer, reader, this.MonikerAttributeName);
			// A missing or empty "Guid" attribute is reported as a missing moniker and yields
			// null. No moniker is created in that case.
			if(!string.IsNullOrEmpty(monikerText)) {
				// Note that relationships can have different serializers at different points in the inheritance tree,
				// so we must specify the specific relationship dcid for which we want the serializer.
				global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
				global::System.Diagnostics.Debug.Assert(!(relSerializer == null), "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
				// The moniker is only a reference at this point. It is resolved to a Variable
				// later, by its Variable domain class id, within the partition's store.
				global::Microsoft.VisualStudio.Modeling.Moniker newMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, global::ValraLix.Flow.Datastructures.Variable.DomainClassId, monikerText, partition.Store);
				// Save away the location.  This is used in many cases to issue an error message, and also
				// to help the Diagram Moniker Resolver optimize space.
				newMoniker.Location = serializationContext.Location;
				// See if the reader implements IxmlLineInfo, if so save away the information
				global::System.Xml.IXmlLineInfo lineNumberInfo = reader as global::System.Xml.IXmlLineInfo;
				// Line and column are recorded only when the reader can supply them. Otherwise
				// they keep whatever values the moniker already has.
				if(lineNumberInfo != null) {
					newMoniker.Line = lineNumberInfo.LineNumber;
					newMoniker.Column = lineNumberInfo.LinePosition;
				}
				return newMoniker;
			}
			else {
				global::ValraLix.Flow.Datastructures.DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, this.MonikerAttributeName);
				return null;
			}
		}

		/// <summary>
		///   <para>Constructs the lookup table for the derived moniker classes of the <see cref="global::ValraLix.Flow.Datastructures.VariableSerializer" />.</para><para></para>
		/// </summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="domainDataDirectory"><para>The domain data directory to query.</para><para></para></param>
		private void ConstructDerivedClassMonikersLookupTable(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory) {
			global::System.Diagnostics.Debug.Assert(this.derivedClassMonikers == null);
			// Unlike the class table, this table does not skip abstract descendants. Every
			// descendant whose serializer has a non-empty moniker tag is entered.
			this.derivedClassMonikers = new global::System.Collections.Generic.Dictionary<string, global::Microsoft.VisualStudio.Modeling.DomainClassInfo>(global::System.StringComparer.CurrentCulture);
			global::Microsoft.VisualStudio.Modeling.DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(global::ValraLix.Flow.Datastructures.Variable.DomainClassId);
			global::System.Diagnostics.Debug.Assert(domainClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.DomainClassInfo> allDescendants = domainClass.AllDescendants;
			if(allDescendants != null) {
				foreach(global::Microsoft.VisualStudio.Modeling.DomainClassInfo descendant in allDescendants) {
					global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(descendant.Id);
					if(derivedSerializer != null) {
						string derivedMoniker = derivedSerializer.MonikerTagName;
						if(!string.IsNullOrEmpty(derivedMoniker)) {
							global::System.Diagnostics.Debug.Assert(!this.derivedClassMonikers.ContainsKey(derivedMoniker));
							// Dictionary.Add throws if two descendants share a moniker tag.
							this.derivedClassMonikers.Add(derivedMoniker, descendant);
						}
					}
				}
			}
		}

		/// <summary><para>Writes a reference to the specified <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement" />.</para><para>Includes handling of <see cref="global::ValraLix.Flow.Datastructures.Variable" /> with the specified<paramref name="sourceRolePlayer" /> and <see cref="global::ValraLix.Flow.Datastructures.VariableSerializer.MonikerAttributeName" />.</para><para></para></summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="element"><para>The element to write a reference to.</para><para></para></param>
		/// <param name="writer"><para>The Xml writer to write to.</para><para></para></param>
		/// <param name="sourceRolePlayer"><para>The host <see cref="global::Microsoft.VisualStudio.Modeling.ModelElement" />.</para><para></para></param>
		/// <param name="relSerializer"><para>The DomainRelationshipXmlSerializer used to write out an instance of an implicit embedding relationship.</para><para></para></param>
		public override void WriteMoniker(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, global::Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer) {
			global::System.Diagnostics.Debug.Assert(!((object) serializationContext == null));
			if((object) serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!((object) element == null));
			if((object) element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(!(writer == null));
			if(writer == null)
				throw new global::System.ArgumentNullException("writer");
			global::System.Diagnostics.Debug.Assert(!((object) sourceRolePlayer == null));
			if((object) sourceRolePlayer == null)
				throw new global::System.ArgumentNullException("sourceRolePlayer");
			global::System.Diagnostics.Debug.Assert(!((object) relSerializer == null));
			if((object) relSerializer == null)
				throw new global::System.ArgumentNullException("relSerializer");
			// The relationship serializer decides the reference text. This method only wraps it,
			// producing output of the form <variableMoniker Guid="..."/>.
			string serializeReference = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			global::System.Diagnostics.Debug.Assert(!string.IsNullOrEmpty(serializeReference));
			// The element is written without a namespace, unlike Write when root settings carry a
			// target namespace.
			writer.WriteStartElement(this.MonikerTagName);
			global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, this.MonikerAttributeName, serializeReference);
			writer.WriteEndElement();
		}

		/// <summary><para>Writes an element to the specified Xml with additional settings for rooting.</para><para></para></summary>
		/// <param name="serializationContext"><para>Serialization state and contextual information.</para><para></para></param>
		/// <param name="element"><para>The element to write to Xml.</para><para></para></param>
		/// <param name="writer"><para>The destination Xml writer.</para><para></para></param>
		/// <param name="rootElementSettings"><para>RootElement settings (Version, XmlNamespace) to apply to the element being written.</para><para></para></param>
		public override void Write(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer, global::Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings) {
			global::System.Diagnostics.Debug.Assert(!((object) serializationContext == null));
			if((object) serializationContext == null)
				throw new global::System.ArgumentNullException("serializationContext");
			global::System.Diagnostics.Debug.Assert(!((object) element == null));
			if((object) element == null)
				throw new global::System.ArgumentNullException("element");
			global::System.Diagnostics.Debug.Assert(!(writer == null));
			if(writer == null)
				throw new global::System.ArgumentNullException("writer");
			// The namespace and the domain model namespace declarations are written only when root
			// settings are given with a non-empty target namespace. Otherwise the bare tag is
			// used.
			if((object) rootElementSettings != null && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace)) {
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				global::Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else {
				writer.WriteStartElement(this.XmlTagName);
			}
			// Version.ToString(4) always writes four components, for example 1.0.0.0. It throws if
			// the version has fewer than four components defined.
			if((object) rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			// Attributes have to be written before any child content. The XmlWriter cannot add
			// attributes once child elements have started.
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only for a root write, meaning only when settings are
			// supplied.
			if((object) rootElementSettings != null && !serializationContext.Result.Failed) {
				global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Child elements are skipped after a failure, but the end tag below is still written
			// so that the XML stays well formed.
			if(!serializationContext.Result.Failed) {
				base.WriteElements(serializationContext, element, writer);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		///   <para>Writes the properties as Xml attributes.</para><para></para>
		/// </summary>
		/// <param name="serializationContext"><para>The serialization context.</para><para></para></param>
		/// <param name="element"><para>The element to serialize.</para><para></para></param>
		/// <param name="writer"><para>The Xml writer to write to.</para><para></para></param>
		protected override void WritePropertiesAsAttributes(global::Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, global::Microsoft.VisualStudio.Modeling.ModelElement element, global::System.Xml.XmlWriter writer) {
			// Base attributes come first. A failure there suppresses all three Variable
			// attributes.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			global::ValraLix.Flow.Datastructures.Variable targetElement = element as global::ValraLix.Flow.Datastructures.Variable;
			global::System.Diagnostics.Debug.Assert(!(targetElement == null), "Expecting an instance of Variable");
			if(!serializationContext.Result.Failed) {
				bool externalWritableOptionalValue = targetElement.ExternalWritable;
				string externalWritable = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, externalWritableOptionalValue);
				if(!serializationContext.Result.Failed) {
					// "false" is treated as the default value and left out unless the context asks
					// for default values to be written. On reading, a missing attribute then
					// leaves ExternalWritable at the new element's own value.
					if(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(externalWritable, "false") != 0) {
						global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "externalWritable", externalWritable);
					}
				}
			}

			if(!serializationContext.Result.Failed) {
				global::ValraLix.Flow.DataTypes.DataTypeString typeOptionalValue = targetElement.Type;
				string type = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(serializationContext, typeOptionalValue);
				if(!serializationContext.Result.Failed) {
					// An empty type string is omitted unless default values are requested.
					if(serializationContext.WriteOptionalPropertiesWithDefaultValue || string.CompareOrdinal(type, string.Empty) != 0) {
						global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "type", type);
					}
				}
			}

			if(!serializationContext.Result.Failed) {
				string initialValueOptionalValue = targetElement.InitialValue;
				if(!serializationContext.Result.Failed) {
					// An initial value that is null or empty is never written, even when the
					// context asks for default values. On reading, the attribute is then absent
					// and InitialValue keeps the new element's value.
					if(string.IsNullOrEmpty(initialValueOptionalValue) == false)
						global::ValraLix.Flow.Datastructures.DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "initialValue", initialValueOptionalValue);
				}
			}
		}

		/// <summary>
		///   <para>Calculates the Qualified name of an element based on its<paramref name="directory" /> and <paramref name="element" />.</para><para></para>
		/// </summary>
		/// <param name="directory"><para>The serializer directory.</para><para></para></param>
		/// <param name="element"><para>The element to serialize.</para><para></para></param>
		/// <returns>
		///   <para>A <see langword="string" /> representing the referring element's Qualified name.</para><para></para>
		/// </returns>
		public override string CalculateQualifiedName(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element) {
			global::System.Diagnostics.Debug.Assert(!((object) directory == null));
			if((object) directory == null)
				throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(!((object) element == null));
			if((object) element == null)
				throw new global::System.ArgumentNullException("element");
			global::ValraLix.Flow.Datastructures.Variable targetElement = element as global::ValraLix.Flow.Datastructures.Variable;
			global::System.Diagnostics.Debug.Assert(!(targetElement == null), "Expecting an instance of Variable!");
			// The variable's own part of the name is its Guid rendered as a string.
			string id = global::Microsoft.VisualStudio.Modeling.SerializationUtilities.GetString(targetElement.Guid);
			string parentQualifiedName = null;
			// The owning model supplies the prefix. A variable without an owner gets a root-level
			// name.
			global::Microsoft.VisualStudio.Modeling.ModelElement parent = targetElement.DatastructureModel;
			if(parent != null) {
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(!(serializer == null), "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				parentQualifiedName = serializer.CalculateQualifiedName(directory, parent);
			}
			// For example, with no parent, or a parent whose name is empty, the result is "/"
			// followed by the guid.
			if(string.IsNullOrEmpty(parentQualifiedName)) {
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}", id);
			}
			else if(global::Microsoft.VisualStudio.Modeling.SimpleMonikerResolver.IsFullyQualified(parentQualifiedName)) {
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", parentQualifiedName, id);
			}
			else {
				// Any other parent name gets a leading slash, so a parent named X gives "/X/guid".
				return string.Format(global::System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", parentQualifiedName, id);
			}
		}

		/// <summary>
		///   <para>Calculates the Moniker Qualifier of an element based on its<paramref name="directory" /> and <paramref name="element" />.</para><para></para>
		/// </summary>
		/// <param name="directory"><para>The serializer directory.</para><para></para></param>
		/// <param name="element"><para>The element to serialize.</para><para></para></param>
		/// <returns>
		///   <para>A <see langword="string" /> representing the Moniker Qualifier.</para><para></para>
		/// </returns>
		public override string GetMonikerQualifier(global::Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, global::Microsoft.VisualStudio.Modeling.ModelElement element) {
			global::System.Diagnostics.Debug.Assert(!((object) directory == null));
			if((object) directory == null)
				throw new global::System.ArgumentNullException("directory");
			global::System.Diagnostics.Debug.Assert(!((object) element == null));
			if((object) element == null)
				throw new global::System.ArgumentNullException("element");
			global::ValraLix.Flow.Datastructures.Variable targetElement = element as global::ValraLix.Flow.Datastructures.Variable;
			global::System.Diagnostics.Debug.Assert(!(targetElement == null), "Expecting an instance of Variable!");
			// Variables have no qualifier of their own. The owner's qualifier is used, and a
			// variable without an owner gets the empty string.
			global::Microsoft.VisualStudio.Modeling.ModelElement parent = targetElement.DatastructureModel;
			if(parent != null) {
				global::Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				global::System.Diagnostics.Debug.Assert(!(serializer == null), "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, parent);
			}
			else
				return string.Empty;
		}

	}

}

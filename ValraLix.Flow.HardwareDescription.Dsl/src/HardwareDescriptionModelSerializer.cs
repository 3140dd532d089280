using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Microsoft.VisualStudio.Modeling;
using System.Xml;

namespace ValraLix.Flow.HardwareDescription
{

	/// <summary>
	/// Serializer HardwareDescriptionModelSerializer for domain model HardwareDescriptionModel.
	/// </summary>
	/// <remarks>See the <see cref="DomainClassXmlSerializer"/> topic in the Domain-Specific Language SDK Help.</remarks>
	/// <seealso cref="HardwareDescriptionModel"/>
	public class HardwareDescriptionModelSerializer : DomainClassXmlSerializer
	{
		#region Constructor, overrides
		/// <summary>
		/// HardwareDescriptionModelSerializer Constructor
		/// </summary>
		public HardwareDescriptionModelSerializer() 
			: base()
		{
		}

		/// <summary>
		/// Called by <see cref="DomainXmlSerializerDirectory.InitializeSerializers">InitializeSerializers</see>,
		/// when newly constructed serializer is added to the DomainXmlSerializerDirectory.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Both lookup tables are built lazily from the serializer directory, so clearing them
			// here makes the next lookup rebuild them for the directory this serializer now
			// belongs to.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Abstract Property Implementations
		/// <summary>
		/// Returns XML tag name for the serialized ModelElement without namespace prefix.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// This tag is matched on read by TryCreateInstance and by the
				// "platforms"/"dataTypes"/"comments" siblings' callers, so changing it makes
				// existing files unreadable.
				return "hardwareDescriptionModel";
			}
		}

		/// <summary>
		/// Returns the moniker tag name (XML element representing moniker) without namespace prefix.
		/// </summary>
		public override string MonikerTagName 
		{
			[DebuggerStepThrough]
			get
			{
				return "hardwareDescriptionModelMoniker";
			}
		}

		/// <summary>
		/// Returns the moniker attribute name (XML attribute representing moniker) without namespace prefix. 
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// The same attribute name is written by Write and read back by CreateInstance and
				// CreateMonikerInstance.
				return "Id";
			}

		}

		#endregion

		#region Read Instance

		/// <summary>
		/// Creates a new instance of ModelElement and reads its content.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element to read (to support extensions).</param>
		/// <param name="reader">XmlReader to read from at its current position.</param>
		/// <remarks>Caller advances the reader to the first child node and calls Skip() to advance the reader when this method returns.</remarks>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert( serializationContext != null );
			if( serializationContext == null )
				throw new ArgumentNullException("serializationContext");

			Debug.Assert( element != null );
			if( element == null )
				throw new ArgumentNullException("element");
			Debug.Assert( reader != null );
			if( reader == null )
				throw new ArgumentNullException("reader");

			// Read attributes			
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// An empty element or an attribute failure skips straight to the final Skip, so no
			// child is read and the reader still moves past this element.
			if(!serializationContext.Result.Failed && !reader.IsEmptyElement)
			{
				// The caller leaves the reader on the start tag, so it must be moved onto the
				// first child before the extensions and elements can be matched.
				SerializationUtilities.SkipToFirstChild(reader);

				// Extensions must be deserialized first since later elements might depend on them.
				HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

				// Each pass must either consume an element or report and skip it, otherwise the
				// loop would never end on an unrecognised tag.
				while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element )
				{
					// ReadElements stops at the first tag it does not know and leaves the reader
					// on it, which the check below detects.
					ReadElements(serializationContext, element, reader);

					// If reader hasn't advanced, then encountered unknown element.
					if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
						// Skipping the unknown element guarantees progress, so one stray element
						// yields one message rather than a stalled read.
						SerializationUtilities.Skip(reader);
					}
				}

				
			}

			// Advance reader now we're done reading this element!
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// Reads attributes representing domain properties for this element.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element on which properties are to be set.</param>
		/// <param name="reader">XmlReader to read from at its current position.</param>
		protected override void ReadPropertiesFromAttributes( SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes( serializationContext, element, reader);
			HardwareDescriptionModel instance = element as HardwareDescriptionModel;
			Debug.Assert(instance != null, "Expecting an instance of HardwareDescriptionModel");
			// Once the context has failed, no further attribute is applied, so Version keeps
			// whatever value the new instance had.
			if (serializationContext.Result.Failed)
				return;

			// handling 'global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel' domain class 'Version' domain property
			string attributeValue = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader,"version");
			// A missing "version" attribute is not an error; it is omitted on write when the value
			// is 1, so Version then keeps its initial value.
			if (attributeValue != null)
			{
				int value;
				  // Only a value that parses as int is applied; "3" sets Version to 3, while "abc"
				  // or a number beyond the int range is reported and ignored.
				  if( SerializationUtilities.TryGetValue<int>(serializationContext, attributeValue, out value))
				{
					instance.Version = value;
				}
				else
				{
					HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(int),attributeValue);
				}
			}
			
		}

		/// <summary>
		/// Reads element representing domain properties and roles for an instance of this class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element on which properties are to be set.</param>
		/// <param name="reader">XmlReader to read from at its current position.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			HardwareDescriptionModel instance  = element as HardwareDescriptionModel;
			Debug.Assert(instance != null, "Expecting an instance of HardwareDescriptionModel!");
			// Child elements are not read after a failure, so a partly read model is never
			// extended further.
			if (serializationContext.Result.Failed)
				return;

			// Text, comments or an end tag here mean there are no child elements to read.
			if (!reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);
				
		}

		/// <summary>
		/// Reads element representing navigation properties (roles) for an instance of this class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element on which properties and roles are to be set.</param>
		/// <param name="reader">XmlReader to read from at its current position.</param>
		private static void ReadChildElements(SerializationContext serializationContext, HardwareDescriptionModel element, XmlReader reader)
		{
			// The three collections may appear in any order and more than once; each matching
			// block is consumed and the loop looks at the next sibling.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element )
			{
				switch (reader.LocalName)
				{
					case "platforms":
						
						// An empty element such as <platforms/> has no children, and
						// SkipToFirstChild would step past it into the following content, so it is
						// skipped as a whole.
						if(reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
							break;
						}

						SerializationUtilities.SkipToFirstChild(reader);
						// The reader is now on the first child element of the wrapper; the helper
						// stops at its end tag or at the first element it cannot place.
						ReadHardwareDescriptionModelHasPlatformsInstances(serializationContext, element, reader);
						// This moves past the wrapper's end tag and also past any children the
						// helper left unread.
						SerializationUtilities.Skip(reader);
						break;
					case "dataTypes":
						
						if(reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
							break;
						}

						SerializationUtilities.SkipToFirstChild(reader);
						ReadHardwareDescriptionModelHasDataTypesInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						break;
					case "comments":
						
						if(reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
							break;
						}

						SerializationUtilities.SkipToFirstChild(reader);
						ReadHardwareDescriptionModelHasCommentsInstances(serializationContext, element, reader);
						SerializationUtilities.Skip(reader);
						break;
					// The reader is left on the unknown tag so that Read can report it as
					// unexpected and skip it.
					default:
						// We're done with child elements.
						return;
				}
			}
		}

		/// <summary>
		/// Uses appropriate Serializer(s) to create element(s) for Platforms, create relationship HardwareDescriptionModelHasPlatforms,
		/// and read into created element(s).
		/// </summary>
		private static void ReadHardwareDescriptionModelHasPlatformsInstances(SerializationContext serializationContext, HardwareDescriptionModel element, XmlReader reader)
		{
			// Every iteration consumes at least one element, either by reading it or by skipping
			// it, so the loop always advances.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Lookup embedded instance first.
				DomainClassXmlSerializer elementSerializer;
				Platform embeddedElement = null;
				// No need to check if Platform is ElementGroup Prime or ElementGroup Member, because all ElementGroup Member instances are serialized by the ElementGroup Prime.
				elementSerializer = serializationContext.Directory.GetSerializer(Platform.DomainClassId);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for Platform!");

				// This returns null when the tag names neither Platform nor a concrete class
				// derived from it, which is how the long relationship form is told apart below.
				embeddedElement = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Platform;

				if ( embeddedElement != null)
				{
					// Add the embedded element into model.
					element.Platforms.Add(embeddedElement);

					// The serializer is looked up again by the created instance's own class, so a
					// derived platform is read with its derived serializer.
					elementSerializer = serializationContext.Directory.GetSerializer(embeddedElement.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + embeddedElement.GetDomainClass().Name + "!");

					// Read the element.
					elementSerializer.Read(serializationContext, embeddedElement, reader);
				}
				else
				{
					Type relType = typeof(HardwareDescriptionModelHasPlatforms);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(HardwareDescriptionModelHasPlatforms.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for HardwareDescriptionModelHasPlatforms!");

					// Falling back to the relationship serializer lets a link written in long
					// form, wrapping its target, be read.
					HardwareDescriptionModelHasPlatforms embeddedRelationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as HardwareDescriptionModelHasPlatforms;
					if( embeddedRelationship != null)
					{
						// A link of exactly this base relationship type is always written in short
						// form by WriteChildElements, so finding it in long form is reported while
						// still being read.
						if(embeddedRelationship.GetType() == relType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship( serializationContext, reader, typeof(HardwareDescriptionModelHasPlatforms));
						}

						// Only the parent end is set here; the embedded end is read from the XML
						// by the relationship's own serializer.
						DomainRoleInfo.SetRolePlayer(embeddedRelationship, HardwareDescriptionModelHasPlatforms.HardwareDescriptionModelDomainRoleId, element );
								
						elementSerializer = serializationContext.Directory.GetSerializer(embeddedRelationship.GetDomainClass().Id);
						Debug.Assert(elementSerializer != null, "Cannot find serializer for " + embeddedRelationship.GetDomainClass().Name + "!");

						elementSerializer.Read(serializationContext, embeddedRelationship, reader);
					}
					else
					{
						// Unknown element, skip it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Uses appropriate Serializer(s) to create element(s) for DataTypes, create relationship HardwareDescriptionModelHasDataTypes,
		/// and read into created element(s).
		/// </summary>
		private static void ReadHardwareDescriptionModelHasDataTypesInstances(SerializationContext serializationContext, HardwareDescriptionModel element, XmlReader reader)
		{
			// Every iteration consumes at least one element, so the loop always advances.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Lookup embedded instance first.
				DomainClassXmlSerializer elementSerializer;
				DataType embeddedElement = null;
				// No need to check if DataType is ElementGroup Prime or ElementGroup Member, because all ElementGroup Member instances are serialized by the ElementGroup Prime.
				elementSerializer = serializationContext.Directory.GetSerializer(DataType.DomainClassId);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for DataType!");

				// This returns null when the tag names neither DataType nor a concrete derived
				// class, which selects the long relationship form below.
				embeddedElement = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DataType;

				if ( embeddedElement != null)
				{
					// Add the embedded element into model.
					element.DataTypes.Add(embeddedElement);

					elementSerializer = serializationContext.Directory.GetSerializer(embeddedElement.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + embeddedElement.GetDomainClass().Name + "!");

					// Read the element.
					elementSerializer.Read(serializationContext, embeddedElement, reader);
				}
				else
				{
					Type relType = typeof(HardwareDescriptionModelHasDataTypes);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(HardwareDescriptionModelHasDataTypes.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for HardwareDescriptionModelHasDataTypes!");

					HardwareDescriptionModelHasDataTypes embeddedRelationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as HardwareDescriptionModelHasDataTypes;
					if( embeddedRelationship != null)
					{
						// The base relationship type is always written in short form, so its long
						// form is reported but still accepted.
						if(embeddedRelationship.GetType() == relType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship( serializationContext, reader, typeof(HardwareDescriptionModelHasDataTypes));
						}

						// Only the parent end is set here; the embedded end comes from the XML.
						DomainRoleInfo.SetRolePlayer(embeddedRelationship, HardwareDescriptionModelHasDataTypes.HardwareDescriptionModelDomainRoleId, element );
								
						elementSerializer = serializationContext.Directory.GetSerializer(embeddedRelationship.GetDomainClass().Id);
						Debug.Assert(elementSerializer != null, "Cannot find serializer for " + embeddedRelationship.GetDomainClass().Name + "!");

						elementSerializer.Read(serializationContext, embeddedRelationship, reader);
					}
					else
					{
						// Unknown element, skip it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Uses appropriate Serializer(s) to create element(s) for Comments, create relationship HardwareDescriptionModelHasComments,
		/// and read into created element(s).
		/// </summary>
		private static void ReadHardwareDescriptionModelHasCommentsInstances(SerializationContext serializationContext, HardwareDescriptionModel element, XmlReader reader)
		{
			// Every iteration consumes at least one element, so the loop always advances.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Lookup embedded instance first.
				DomainClassXmlSerializer elementSerializer;
				Comment embeddedElement = null;
				// No need to check if Comment is ElementGroup Prime or ElementGroup Member, because all ElementGroup Member instances are serialized by the ElementGroup Prime.
				elementSerializer = serializationContext.Directory.GetSerializer(Comment.DomainClassId);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for Comment!");

				// This returns null when the tag names neither Comment nor a concrete derived
				// class, which selects the long relationship form below.
				embeddedElement = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Comment;

				if ( embeddedElement != null)
				{
					// Add the embedded element into model.
					element.Comments.Add(embeddedElement);

					elementSerializer = serializationContext.Directory.GetSerializer(embeddedElement.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + embeddedElement.GetDomainClass().Name + "!");

					// Read the element.
					elementSerializer.Read(serializationContext, embeddedElement, reader);
				}
				else
				{
					Type relType = typeof(HardwareDescriptionModelHasComments);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(HardwareDescriptionModelHasComments.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for HardwareDescriptionModelHasComments!");

					HardwareDescriptionModelHasComments embeddedRelationship = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as HardwareDescriptionModelHasComments;
					if( embeddedRelationship != null)
					{
						// The base relationship type is always written in short form, so its long
						// form is reported but still accepted.
						if(embeddedRelationship.GetType() == relType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship( serializationContext, reader, typeof(HardwareDescriptionModelHasComments));
						}

						// Only the parent end is set here; the embedded end comes from the XML.
						DomainRoleInfo.SetRolePlayer(embeddedRelationship, HardwareDescriptionModelHasComments.HardwareDescriptionModelDomainRoleId, element );
								
						elementSerializer = serializationContext.Directory.GetSerializer(embeddedRelationship.GetDomainClass().Id);
						Debug.Assert(elementSerializer != null, "Cannot find serializer for " + embeddedRelationship.GetDomainClass().Name + "!");

						elementSerializer.Read(serializationContext, embeddedRelationship, reader);
					}
					else
					{
						// Unknown element, skip it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		
		/// <summary>
		/// Creates a ModelElement instance for this reader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="reader">XmlReader to read from at its current position.</param>
		/// <param name="partition">Partition to add new element to.</param>
		/// <returns>New ModelElement instance for this reader.</returns>
		public override ModelElement TryCreateInstance( SerializationContext serializationContext, XmlReader reader, Partition partition )
		{
			Debug.Assert( serializationContext != null );
			if( serializationContext == null )
				throw new ArgumentNullException("serializationContext");

			Debug.Assert( reader != null );
			if( reader == null )
				throw new ArgumentNullException("reader");
			Debug.Assert( partition != null );
			if( partition == null )
				throw new ArgumentNullException("partition");

			ModelElement element = null;

			// A null result means "not mine", which callers use to try the relationship form or to
			// skip; it is also returned after an earlier failure.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
		
				// See if we are lucky here so we don't need to use the fancy table lookup.
				string readerTag = reader.LocalName;
				// The comparison uses the current culture so it agrees with the comparer of the
				// derived-class table built below.
				if (string.Compare(readerTag, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// This is a more expensive method to (potentially) find the element requested from this serializer's repertoire.
					if (this.derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClasses != null);
					DomainClassInfo domainClassInfo = null;
					// Only concrete descendants whose serializer has a non-empty tag are in the
					// table, so an unknown tag yields null.
					if (this.derivedClasses.TryGetValue(readerTag, out domainClassInfo) && domainClassInfo != null)
					{
						// A derived class's serializer must itself derive from this serializer,
						// since the protected CreateInstance is called through this type.
						HardwareDescriptionModelSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as HardwareDescriptionModelSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}

		/// <summary>
		/// Creates an instance of HardwareDescriptionModel.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="reader">XmlReader to read from at its current position.</param>
		/// <param name="partition">Partition to add new element to.</param>
		/// <returns>Element created on successful creation, null otherwise.</returns>
		protected override ModelElement CreateInstance( SerializationContext serializationContext, XmlReader reader, Partition partition )
		{
			string id = reader.GetAttribute("Id");
			Guid guid;
			try
			{
				// A missing or empty Id gets a fresh Guid and a warning, so the element still
				// loads but any moniker that pointed at its old Id no longer resolves.
				if(String.IsNullOrEmpty(id))
				{
					guid = Guid.NewGuid();
					HardwareDescriptionSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, guid);
				}
				else
				{
					// Any Guid text form is accepted here, for example with or without braces; a
					// malformed value is reported and the method returns null.
					guid = new Guid(id);
				}

				// Create an element.
				ModelElement element = new HardwareDescriptionModel( partition, new PropertyAssignment( ElementFactory.IdPropertyAssignment, guid ) );
				return element;
			}
			catch (ArgumentNullException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue( serializationContext, reader, "Id", typeof(Guid), id );
			}
			catch (FormatException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue( serializationContext, reader, "Id", typeof(Guid), id );
			}
			catch (OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue( serializationContext, reader, "Id", typeof(Guid), id );
			}
			// Null is returned only after a message has been logged, so callers do not need to
			// report the bad Id again.
			return null;
		}

		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Creates a lookup table from xml tag name to domain class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			// This comparer must match the culture-sensitive comparison used for the fast path.
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo modelRootClass = domainDataDirectory.GetDomainClass(HardwareDescriptionModel.DomainClassId);
			Debug.Assert(modelRootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = modelRootClass.AllDescendants;
			if(derivedClassInfos != null)
			{
				foreach(DomainClassInfo derivedClass in derivedClassInfos)
				{
					Type type = derivedClass.ImplementationClass;
					// Abstract classes are left out because no instance of them can be created
					// from a tag.
					if(!type.IsAbstract)
					{
						DomainClassXmlSerializer derivedClassXmlSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if(derivedClassXmlSerializer != null)
						{
							string xmlTagName = derivedClassXmlSerializer.XmlTagName;
							if(!string.IsNullOrEmpty(xmlTagName))
							{
								// Two classes sharing a tag would make Dictionary.Add throw
								// ArgumentException, so every concrete descendant needs its own
								// tag.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClass);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a moniker instance if XmlTagName isn't MonikerTagName, otherwise searches derived classes monikers for match.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");

			Debug.Assert(sourceRolePlayer != null);
			if(sourceRolePlayer == null)
				throw new ArgumentNullException("sourceRolePlayer");

			Debug.Assert(partition != null);
			if(partition == null)
				throw new ArgumentNullException("partition");

			Moniker moniker = null;

			if(!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// See if we are lucky here so we don't need to use the fancy table lookup.
				string readerTag = reader.LocalName;
				// The comparison uses the current culture so it agrees with the moniker table's
				// comparer.
				if(string.Compare(readerTag, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// This is a more expensive method to (potentially) find the element requested from this serializer's repertoire.
					if(this.derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(this.derivedClassMonikers != null);
					DomainClassInfo domainClassInfo = null;
					if(this.derivedClassMonikers.TryGetValue(readerTag, out domainClassInfo) && domainClassInfo != null)
					{
						HardwareDescriptionModelSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as HardwareDescriptionModelSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		/// <summary>
		/// Creates a Moniker instance.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="reader">XmlReader to read from at its current position.</param>
		/// <param name="relDomainClassId">DomainClassId of containing relationship.</param>
		/// <param name="sourceRolePlayer">Source RolePlayer of the parent element of this moniker.</param>
		/// <param name="partition">Partition in which to add new element.</param>
		/// <returns>Moniker instance or null.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute is read relative to the element that holds the reference, not to the
			// referenced model.
			string monikerString = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty Id produces no moniker, so the reference is dropped and reported
			// rather than bound to a guessed target.
			if( string.IsNullOrEmpty(monikerString) )
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

	        Guid guid;
			try
			{
				guid = new Guid(monikerString);
			}
			catch(FormatException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}
			catch(OverflowException)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(Guid), monikerString);
				return null;
			}

			// Normalising to the hyphenated "D" form makes different spellings match the key
			// written by CalculateQualifiedName; "{0A1B...}" and "0a1b..." both resolve to the
			// same lowercase 36-character form.
			monikerString = guid.ToString("D", CultureInfo.CurrentCulture);

			// The key is scoped to this domain class and the containing relationship, so the same
			// Guid under another relationship is a separate moniker.
			Moniker moniker = new Moniker(new MonikerKey(monikerString, relDomainClassId, HardwareDescriptionModel.DomainClassId, partition.Store), partition.Store);
			moniker.Location = serializationContext.Location;
			// Line and column are recorded only when the reader exposes them, so an unresolved
			// moniker can be reported at its position in the file.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				moniker.Line = lineInfo.LineNumber;
				moniker.Column = lineInfo.LinePosition;
			}
			return moniker;
		} // method: CreateMonikerInstance

		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		/// <summary>
		/// Creates a lookup table from xml tag name to domain class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="domainDataDirectory">DomainDataDirectory</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo modelRootClass = domainDataDirectory.GetDomainClass(HardwareDescriptionModel.DomainClassId);
			Debug.Assert(modelRootClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> derivedClassInfos = modelRootClass.AllDescendants;
			if(derivedClassInfos != null)
			{
				foreach(DomainClassInfo derivedClass in derivedClassInfos)
				{
					// Unlike the instance table, abstract classes are kept here, because a moniker
					// only refers to an element and creates nothing.
					DomainClassXmlSerializer derivedClassXmlSerializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if(derivedClassXmlSerializer != null)
					{
						string monikerTagName = derivedClassXmlSerializer.MonikerTagName;
						if(!string.IsNullOrEmpty(monikerTagName))
						{
							// Two classes sharing a moniker tag would make Dictionary.Add throw
							// ArgumentException.
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(monikerTagName));
							this.derivedClassMonikers.Add(monikerTagName, derivedClass);
						}
					}
				}
			}
		}
		#endregion

		#region WriteInstance
		/// <summary>
		/// Writes a moniker into XML.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">Parent element in containment relationship.</param>
		/// <param name="relSerializer">The (DomainRelationship) serializer for the containment relationship.</param>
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

			// The qualified name is the element Id in "D" form, so it round-trips through
			// CreateMonikerInstance.
			string qualifiedName = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));

			writer.WriteStartElement(MonikerTagName);
			HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Called from serializer for root element to serialize its attributes and child elements.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="rootElementSettings">Settings for writing root element.</param>
		public override void Write( SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings )
		{
			Debug.Assert( serializationContext != null );
			if( serializationContext == null )
				throw new ArgumentNullException( "serializationContext" );

			Debug.Assert( element != null );
			if( element == null )
				throw new ArgumentNullException( "element" );

			Debug.Assert( writer != null );
			if( writer == null )
				throw new ArgumentNullException( "writer" );

			// A target namespace places the root element in that namespace and declares the
			// model's prefixes on it, so child elements do not repeat them.
			if( rootElementSettings != null && !String.IsNullOrEmpty( rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement( XmlTagName, rootElementSettings.SchemaTargetNamespace );

				// Write out namespace prefixes up until the first element with this namespace.
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}

			if( rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// The Id is always written so that CreateInstance can recreate the element with the
			// same identity and monikers to it keep resolving.
			writer.WriteAttributeString("Id", element.Id.ToString("D", CultureInfo.CurrentCulture));

			WritePropertiesAsAttributes(serializationContext, element, writer);

			// Extensions are only written for the root call, which is the only one that passes
			// settings.
			if( rootElementSettings != null && !serializationContext.Result.Failed )
			{
				// Extensions must be serialized first since later elements might depend on them.
				// I.e. merge directives with extensions for special elements.
				HardwareDescriptionSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			
			if (!serializationContext.Result.Failed)
			{
				WriteElements(serializationContext, element, writer);
			}

			// The end tag is written even after a failure, so the output stays well-formed XML.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes attributes for an instance of this class.
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected override void WritePropertiesAsAttributes( SerializationContext serializationContext, ModelElement element, XmlWriter writer )
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			HardwareDescriptionModel instance = element as HardwareDescriptionModel;
			Debug.Assert(instance != null, "Expecting an instance of HardwareDescriptionModel");
			if (serializationContext.Result.Failed)
				return;

			// handling 'global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel' domain class 'Version' domain property
			int version = instance.Version;
			string versionString = SerializationUtilities.GetString(serializationContext, version);
			if (!serializationContext.Result.Failed) 
			{
				// Version 1 is omitted by default, so Version 1 writes no attribute while Version
				// 3 writes version="3"; on read a missing attribute leaves the value unchanged.
				if (serializationContext.WriteOptionalPropertiesWithDefaultValue || String.CompareOrdinal(versionString, "1") != 0 )
				{
					HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer,"version", versionString);
				}
			}
			
		}
		
		/// <summary>
		/// Serializes embedded elements and relationships
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		protected override void WriteElements( SerializationContext serializationContext, ModelElement element, XmlWriter writer )
		{
			base.WriteElements(serializationContext, element, writer);
			HardwareDescriptionModel instance = element as HardwareDescriptionModel;
			Debug.Assert(instance != null, "Expecting an instance of HardwareDescriptionModel!");
			// Children are skipped after a failure; Write still closes the root element.
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);

		}

		/// <summary>
		/// Serializes linked child elements
		/// </summary>
		/// <param name="serializationContext">SerializationContext for error reporting.</param>
		/// <param name="element">Element to write.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		private static void WriteChildElements(SerializationContext serializationContext, HardwareDescriptionModel element, XmlWriter writer)
		{
			ReadOnlyCollection<HardwareDescriptionModelHasPlatforms> embeddedRelationshipsFor_Platforms = HardwareDescriptionModelHasPlatforms.GetLinksToPlatforms(element);
			DomainClassXmlSerializer serializer;
			// An empty collection writes no wrapper element at all, which the reader accepts
			// because each wrapper is optional.
			if (!serializationContext.Result.Failed && embeddedRelationshipsFor_Platforms.Count > 0)
			{
				writer.WriteStartElement("platforms");
				Type regularRelType = typeof(HardwareDescriptionModelHasPlatforms);
				foreach (HardwareDescriptionModelHasPlatforms rel in embeddedRelationshipsFor_Platforms)
				{
					// Writing stops at the first failure, but the wrapper is still closed below.
					if (serializationContext.Result.Failed)
						break;

					// A link of a derived relationship type is written in long form by its own
					// serializer, so its extra data survives; the reader accepts that form through
					// its relationship fallback.
					if (rel.GetType() != regularRelType)
					{
						serializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
						serializer.Write( serializationContext, rel, writer);
					}
					else
					{
						// A link of exactly the base type is written in short form, as the target
						// element alone, which is the form the reader expects.
						ModelElement target = rel.Platform;
						// If writing out the class and not the inheriting relationship, current domain model doesn't allow embedding derived classes.
						serializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, target, writer);
					}
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<HardwareDescriptionModelHasDataTypes> embeddedRelationshipsFor_DataTypes = HardwareDescriptionModelHasDataTypes.GetLinksToDataTypes(element);
			// An empty collection writes no wrapper element.
			if (!serializationContext.Result.Failed && embeddedRelationshipsFor_DataTypes.Count > 0)
			{
				writer.WriteStartElement("dataTypes");
				Type regularRelType = typeof(HardwareDescriptionModelHasDataTypes);
				foreach (HardwareDescriptionModelHasDataTypes rel in embeddedRelationshipsFor_DataTypes)
				{
					if (serializationContext.Result.Failed)
						break;

					// A derived relationship type is written in long form by its own serializer.
					if (rel.GetType() != regularRelType)
					{
						serializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
						serializer.Write( serializationContext, rel, writer);
					}
					else
					{
						// A base-type link is written in short form, as the target element alone.
						ModelElement target = rel.DataType;
						// If writing out the class and not the inheriting relationship, current domain model doesn't allow embedding derived classes.
						serializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, target, writer);
					}
				}
				writer.WriteEndElement();
			}
			ReadOnlyCollection<HardwareDescriptionModelHasComments> embeddedRelationshipsFor_Comments = HardwareDescriptionModelHasComments.GetLinksToComments(element);
			// An empty collection writes no wrapper element.
			if (!serializationContext.Result.Failed && embeddedRelationshipsFor_Comments.Count > 0)
			{
				writer.WriteStartElement("comments");
				Type regularRelType = typeof(HardwareDescriptionModelHasComments);
				foreach (HardwareDescriptionModelHasComments rel in embeddedRelationshipsFor_Comments)
				{
					if (serializationContext.Result.Failed)
						break;

					// A derived relationship type is written in long form by its own serializer.
					if (rel.GetType() != regularRelType)
					{
						serializer = serializationContext.Directory.GetSerializer(rel.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + rel.GetDomainClass().Name + "!");
						serializer.Write( serializationContext, rel, writer);
					}
					else
					{
						// A base-type link is written in short form, as the target element alone.
						ModelElement target = rel.Comment;
						// If writing out the class and not the inheriting relationship, current domain model doesn't allow embedding derived classes.
						serializer = serializationContext.Directory.GetSerializer(target.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + target.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, target, writer);
					}
				}
				writer.WriteEndElement();
			}
		} // method: WriteChildElements

		/// <summary>
		/// Given a ModelElement, calculates a fully qualified name that correctly connects
		/// it with an element inside the same file or a file included by it.
		/// </summary>
		/// <param name="directory">Directory to find serializers</param>
		/// <param name="element">Element to calculate qualified name.</param>
		/// <returns>Calculated qualified name</returns>
		public override string CalculateQualifiedName( DomainXmlSerializerDirectory directory, ModelElement element )
		{
			Debug.Assert(directory != null);
			if(directory == null)
				throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");

			HardwareDescriptionModel instance = element as HardwareDescriptionModel;
			Debug.Assert(instance != null, "Expecting an instance of HardwareDescriptionModel!");

			// The element's id is used as its qualified name.
			return instance.Id.ToString("D",CultureInfo.CurrentCulture);
		} // method: CalculateQualifiedName

		/// <summary>
		/// Scoping moniker generation needs to be done to separate if a model file is
		/// inherited we don't need to create a new model.  Use this
		/// function to return a scope for the moniker generation for the file we are
		/// actually running in.
		/// </summary>
		/// <param name="directory">Directory to get serializers from.</param>
		/// <param name="element">Element to get scope.</param>
		/// <returns>Element to get scope from.</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if(directory == null)
				throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if(element == null)
				throw new ArgumentNullException("element");

			// An empty qualifier means monikers to this class are not scoped by file, so the bare
			// Id alone identifies the target.
			return string.Empty;
		}

		#endregion

	} // class: HardwareDescriptionModelSerializer
}

using System;
using System.Globalization;
using System.Diagnostics;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	public class CommentReferencesBaseDomainClassesSerializer : DomainRelationshipXmlSerializer
	{
		System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClasses;
		System.Collections.Generic.Dictionary<string, DomainClassInfo> derivedClassMonikers;

		public CommentReferencesBaseDomainClassesSerializer()
			: base()
		{
		}

		public override void Reset()
		{
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				return "commentReferencesBaseDomainClasses";
			}
		}

		public override string MonikerTagName				// serializers for relationships do not have moniker tags
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		public override string MonikerAttributeName			// serializers for relationships do not have moniker attribute names
		{
			[DebuggerStepThrough]
			get
			{
				return string.Empty;
			}
		}

		public override void Read(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			// first read in attributes
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Once attribute reading has failed, the body is not parsed, but the closing skip
			// below still runs so the reader stays aligned for the caller.
			if (!serializationContext.Result.Failed)
			{
				// check for an empty element
				if (!reader.IsEmptyElement)
				{
					// skip over the 'CommentReferencesBaseDomainClasses' start element
					SerializationUtilities.SkipToFirstChild(reader);

					// first deserialize the optional extensions
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// next deserialize the required link end
					ReadTargetRolePlayer(serializationContext, element, reader);

					// and then deserialize the optional elements (must already be in order)
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						// read an element...
						ReadElements(serializationContext, element, reader);

						// report error if element was unrecognized
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element) 
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// An empty element cannot hold the required base domain class reference, so it is
					// reported as dangling rather than read.
					DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, typeof(CommentReferencesBaseDomainClasses).Name);
				}
			}

			// close the 'CommentReferencesBaseDomainClasses' end element
			SerializationUtilities.Skip(reader);
		}

		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Moniker monikerTargetRolePlayer = null;

			// get target role player serializer
			DomainClassXmlSerializer classSerializer = serializationContext.Directory.GetSerializer(BaseDomainClass.DomainClassId);
			Debug.Assert(classSerializer != null, "Cannot find serializer for BaseDomainClass!");

			// deserialize the target role player (must be a moniker)
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element) 
			{
				// The moniker is qualified against the comment end of this link, so the comment
				// must already be set on the element before the base domain class end is read.
				monikerTargetRolePlayer = classSerializer.TryCreateMonikerInstance(serializationContext, reader, (ModelElement)(element as CommentReferencesBaseDomainClasses).Comment, CommentReferencesBaseDomainClasses.DomainClassId, element.Partition);
				// A null moniker means the tag was not a recognised moniker; the loop then reports
				// it, skips it and tries the next sibling until one matches or the elements run
				// out.
				if (null != (object)monikerTargetRolePlayer)
				{
					// must be a source or target role player moniker, set the moniker...
					// and the replace the place holder with the actual element later
					DomainRoleInfo.SetRolePlayerMoniker(element as ElementLink, CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId, monikerTargetRolePlayer);

					// close the end tag of the target role player moniker
					SerializationUtilities.Skip(reader);
					// Only the first recognised moniker is taken; any further child elements are
					// left for the optional-element loop in Read.
					break;
				}
				else
				{
					// report an error that we couldn't handle the element we found
					DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
					SerializationUtilities.Skip(reader);
				}
			}

			// report a dangling relationship error if we didn't find a target role player moniker
			if (null == (object)monikerTargetRolePlayer)
			{
				DatastructuresSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, typeof(CommentReferencesBaseDomainClasses).Name);
			}
		}

		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}

		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}

		public override ModelElement TryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, false);
		}

		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			return InternalTryCreateInstance(serializationContext, reader, partition, true) as ElementLink;
		}
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement modelElement = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// create an instance if the tag matches, otherwise try derived classes ...
				string tagName = reader.LocalName;
				// An exact tag match makes this class itself; when only derived types are wanted,
				// or the tag differs, the lookup table of descendant tags is used instead.
				if (!derivedTypesOnly && string.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					modelElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// we haven't already done so, let's build a hash map from tags to derived classes
					if (null == (object)derivedClasses) ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != (object)derivedClasses);

					// check the hash map to see if we can instantiate a derived class
					DomainClassInfo derivedClassInfo = null;
					// An unknown tag yields null instead of an error, letting the caller try other
					// serializers.
					if (derivedClasses.TryGetValue(tagName, out derivedClassInfo) && null != (object)derivedClassInfo)
					{
						// create instance of derived class since there is a match ...
						// node that we need to get the appropriate serializer for the derived class
						CommentReferencesBaseDomainClassesSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as CommentReferencesBaseDomainClassesSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");

						modelElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return modelElement;
		}

		protected override ModelElement CreateInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, Partition partition)
		{
			// relationships don't have id's to read in, but they might legally have a 'dangling' role
			return new CommentReferencesBaseDomainClasses(partition, RoleAssignment.CreatePlaceholderRoleAssignment(CommentReferencesBaseDomainClasses.CommentDomainRoleId), RoleAssignment.CreatePlaceholderRoleAssignment(CommentReferencesBaseDomainClasses.BaseDomainClassDomainRoleId));
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == (object)derivedClasses);
			// Tags are compared with the current culture here and in InternalTryCreateInstance, so
			// both must stay in step.
			derivedClasses = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// get domain class for relationship and enumerate all derived relationships...
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CommentReferencesBaseDomainClasses.DomainClassId);
			Debug.Assert(null != (object)domainClass, "Cannot find DomainClassInfo for ModelRoot!");

			// Use all descendants in the tree as they might be serialized out without the tag of their parent
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (null != (object)derivedDomainClasses)
			{
				Type domainClassType;
				DomainClassXmlSerializer classSerializer;
				string tagName;
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					// only concrete classes can serialized - should be skipping over abstract ones ...
					domainClassType = derivedDomainClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so their tags are never added.
					if (!domainClassType.IsAbstract)
					{
						classSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
						if ((null != (object)classSerializer))
						{
							// cache off dervied classes tags in look-up-table
							tagName = classSerializer.XmlTagName;
							// Serializers with no tag are left out, so an empty tag can never
							// match.
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two descendants sharing one tag would make Add throw, so tags
								// must be unique across the hierarchy.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, derivedDomainClass);
							}
						}
					}
				}
			}
		}

		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string tagName = reader.LocalName;
				// MonikerTagName is empty for this relationship, so a real element tag never
				// matches here; lookups go through the derived table.
				if (string.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// we haven't already done so, let's build a hash map from tags to derived classes
					if (null == (object)derivedClassMonikers) ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(null != (object)derivedClassMonikers);

					// check the hash map to see if we can instantiate a derived class
					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClassInfo) && null != (object)derivedClassInfo)
					{
						// create instance of derived class since there is a match ...
						// node that we need to get the appropriate serializer for the derived class
						CommentReferencesBaseDomainClassesSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as CommentReferencesBaseDomainClassesSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");

						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}

		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Relationships are not referenced by moniker, so this is never meant to be reached
			// directly.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(null == (object)derivedClassMonikers);
			derivedClassMonikers = new System.Collections.Generic.Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// get domain class for root element and enumerate all derived classes looking for the moniker tags ...
			DomainClassInfo domainClass = domainDataDirectory.GetDomainClass(CommentReferencesBaseDomainClasses.DomainClassId);
			Debug.Assert(null != (object)domainClass, "Cannot find DomainClassInfo for ModelRoot!");

			// Use all descendants in the tree as they might be serialized out without the tag of their parent
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedDomainClasses = domainClass.AllDescendants;
			if (null != (object)derivedDomainClasses)
			{
				DomainClassXmlSerializer classSerializer;
				string tagName;
				foreach (DomainClassInfo derivedDomainClass in derivedDomainClasses)
				{
					// all concrete classes can be serialized as a moniker - so we don't need to check if they are abstract ...
					classSerializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id);
					if ((null != (object)classSerializer))
					{
						// cache off derived class moniker tags into look-up-table
						tagName = classSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							// A duplicated moniker tag among descendants would make Add throw.
							Debug.Assert(!derivedClassMonikers.ContainsKey(tagName));
							derivedClassMonikers.Add(tagName, derivedDomainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Reports an error through the serialization messages instead of writing anything.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)			// relationships are never serialized as monikers
		{
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, typeof(CommentReferencesBaseDomainClasses).Name);
		}

		public override void Write(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// this serializer does not accept 'top-level' elements
			throw new NotSupportedException();
		}

		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}

		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}

		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			CommentReferencesBaseDomainClasses relElement = element as CommentReferencesBaseDomainClasses;
			Debug.Assert(relElement != null, "Expecting an instance of CommentReferencesBaseDomainClasses!");

			// get qualified name of target role player
			ModelElement targetRolePlayer = relElement.Comment;
			if (null != (object)targetRolePlayer)
			{
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
				return targetSerializer.CalculateQualifiedName(directory, targetRolePlayer);
			}
			else
			{
				return string.Empty;
			}
		}

		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			CommentReferencesBaseDomainClasses relElement = element as CommentReferencesBaseDomainClasses;
			Debug.Assert(relElement != null, "Expecting an instance of CommentReferencesBaseDomainClasses!");

			// calculate moniker qualifier based on target role player
			ModelElement targetRolePlayer = relElement.Comment;
			if (null != (object)targetRolePlayer)
			{
				DomainClassXmlSerializer targetSerializer = directory.GetSerializer(targetRolePlayer.GetDomainClass().Id);
				Debug.Assert(targetSerializer != null, "Cannot find serializer for " + targetRolePlayer.GetDomainClass().Name + "!");
				return targetSerializer.GetMonikerQualifier(directory, targetRolePlayer);
			}
			else
			{
				return string.Empty;
			}
		}

		public override Moniker MonikerizeReference(SerializationContext serializationContext, ModelElement sourceElement, System.Guid domainClassId, string monikerString, Store store)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(sourceElement != null);
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Comment, "Expecting an instance of Comment!");

			Debug.Assert(!string.IsNullOrEmpty(monikerString));
			// An empty string cannot name an element, so it is rejected like a null.
			if (string.IsNullOrEmpty(monikerString)) throw new ArgumentNullException("monikerString");

			Debug.Assert(store != null);
			if (store == null) throw new ArgumentNullException("store");

			MonikerKey monikerKey;
			// A string that is already fully qualified is used as it stands; prefixing it again
			// would double the qualifier and the key would never match.
			if (SimpleMonikerResolver.IsFullyQualified(monikerString))
			{
				monikerKey = new MonikerKey(monikerString, CommentReferencesBaseDomainClasses.DomainClassId, domainClassId, store);
			}
			else
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string monikerQualifier = serializer.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				// Relative references are rebuilt as "qualifier/name" from the source's own
				// qualifier, the reverse of the trimming in SerializeReference, e.g. qualifier "A"
				// and "B" give "A/B".
				monikerKey = new MonikerKey(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", monikerQualifier, monikerString), CommentReferencesBaseDomainClasses.DomainClassId, domainClassId, store);
			}
			return new Moniker(monikerKey, store);
		}

		public override string SerializeReference(SerializationContext serializationContext, ModelElement sourceElement, ModelElement targetElement)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(sourceElement != null);
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			Debug.Assert(sourceElement is Comment, "Expecting an instance of Comment!");

			Debug.Assert(targetElement != null);
			if (targetElement == null) throw new ArgumentNullException("targetElement");
			Debug.Assert(targetElement is BaseDomainClass, "Expecting an instance of BaseDomainClass!");

			DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
			Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");

			string monikerString = serializer.CalculateQualifiedName(serializationContext.Directory, targetElement);

			// remove qualifier if source and target have the same moniker qualifier
			string monikerQualifierTarget = serializer.GetMonikerQualifier(serializationContext.Directory, targetElement);
			// An empty target qualifier means there is nothing to strip, and the full name is
			// written.
			if (!string.IsNullOrEmpty(monikerQualifierTarget))
			{
				DomainClassXmlSerializer serializerSource = serializationContext.Directory.GetSerializer(sourceElement.GetDomainClass().Id);
				Debug.Assert(serializerSource != null, "Cannot find serializer for " + sourceElement.GetDomainClass().Name + "!");
				string monikerQualifierSource = serializerSource.GetMonikerQualifier(serializationContext.Directory, sourceElement);

				if (string.Compare(monikerQualifierTarget, monikerQualifierSource, StringComparison.CurrentCulture) == 0)
				{
					// When the qualifiers match, the target's qualified name must begin with that
					// qualifier and a slash; the prefix plus the one-character separator is cut
					// off, e.g. qualifier "A" and name "A/B" leave "B".
					Debug.Assert(monikerString.StartsWith(monikerQualifierTarget + "/", StringComparison.CurrentCulture));
					string monikerSerializationValue = monikerString.Substring(monikerQualifierTarget.Length + 1);
					// The short form is kept only if it no longer looks fully qualified, so that
					// MonikerizeReference later takes the qualifier branch and rebuilds the same
					// full name on load.
					if (!SimpleMonikerResolver.IsFullyQualified(monikerSerializationValue))
						monikerString = monikerSerializationValue;
				}
			}

			return monikerString;
		}

		/// <summary>
		/// Links carry no id in the file, so none is written or expected.
		/// </summary>
		public override bool SerializesId
		{
			get { return false; }
		}

		/// <summary>
		/// The short form writes the link without a wrapping element per role.
		/// </summary>
		public override bool UsesFullForm
		{
			get { return false; }
		}
	}		// End Class - CommentReferencesBaseDomainClassesSerializer
}

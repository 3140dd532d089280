/*
 * Reads the XML form of the PlatformHasEvents link, which ties a platform to an event, and creates
 * link instances from XML tags. Read takes the link's attributes and then steps into its children
 * in a fixed order: extensions, then the target Event element, then any other child elements,
 * reporting and skipping anything it does not recognize. Instance creation accepts this class's
 * own tag, or looks the tag up in a table of derived link classes that is built once and cached
 * until Reset. The link has no moniker form and Write throws. Qualified names and moniker
 * qualifiers come from the serializer of the link's Platform role player.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;

namespace ValraLix.Flow.HardwareDescription
{
	public class PlatformHasEventsSerializer : DomainRelationshipXmlSerializer
	{
	#region Fields
		/// <summary>
		/// Cache from the XML tag of each non-abstract descendant link class that has a serializer
		/// and a non-empty tag, to that class's info. It stays null until the first lookup in
		/// InternalTryCreateInstance that does not take this class's own tag, and becomes null
		/// again after Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Same kind of cache keyed by moniker tag names. It is built on the first
		/// TryCreateMonikerInstance call whose tag does not match this class's moniker tag.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
	#endregion
	#region Constructors
		public PlatformHasEventsSerializer()
			: base()
		{
		}
	#endregion
	#region Methods
		/// <summary>
		/// Dropping both caches makes the next lookup rebuild them from whatever serializer
		/// directory and domain data are current then.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			derivedClasses = null;
			derivedClassMonikers = null;
		}
	#endregion
	#region Properties
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// InternalTryCreateInstance compares the reader's local name against this tag,
				// culture-sensitively, to recognize a plain PlatformHasEvents link.
				return "platformHasEvents";
			}
		}
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// An element's local name is never empty, so the match in TryCreateMonikerInstance
				// never succeeds here. The moniker table also skips empty tags, so lookup always
				// falls through to derived classes.
				return String.Empty;
			}
		}
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				return String.Empty;
			}
		}
	#endregion
	#region Read Methods
		/// <summary>
		/// Expects the reader on the link element. The closing Skip runs on every path, including
		/// after a failure, to move the reader on from this element.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// Attributes are read first. If that marks the context failed, the children are not
			// read at all.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				if (!reader.IsEmptyElement)
				{
					// After stepping to the first child, the order matters: extensions come first,
					// then the Event element, and only then the remaining child elements.
					SerializationUtilities.SkipToFirstChild(reader);
					HardwareDescriptionSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					this.ReadTargetRolePlayer(serializationContext, element, reader);
					// Whatever ReadElements leaves positioned on an element is reported as
					// unexpected and skipped. The loop ends at failure, at EOF, or when the reader
					// is no longer on an element, such as on the end tag.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader); SerializationUtilities.Skip(reader);
						}
					}
				}
				else
				{
					// A self-closing link element has no room for an Event child, so the link is
					// reported as dangling.
					HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasEvents");
				}
			}
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Walks sibling elements until the Event serializer's TryCreateInstance recognizes one.
		/// Elements it does not recognize are reported and skipped. The first match is attached to
		/// the link's event role and read in full, and the loop breaks, so at most one Event is
		/// taken per link. If nothing matches before failure, EOF or a non-element node, the link
		/// is reported as dangling.
		/// </summary>
		protected virtual void ReadTargetRolePlayer(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			ModelElement rolePlayer = null;
			DomainClassXmlSerializer rolePlayerSerializer = serializationContext.Directory.GetSerializer(Event.DomainClassId);
			Debug.Assert(rolePlayerSerializer != null, "Cannot find serializer for Event!");
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				rolePlayer = rolePlayerSerializer.TryCreateInstance(serializationContext, reader, element.Partition);
				if (rolePlayer != null)
				{
					// The link was created by CreateInstance with placeholder roles, and this call
					// fills in its event role.
					DomainRoleInfo.SetRolePlayer((element as ElementLink), PlatformHasEvents.EventDomainRoleId, rolePlayer);
					// The serializer is looked up by the created element's own class, because
					// TryCreateInstance may have built a class derived from Event that needs its
					// own reader.
					DomainClassXmlSerializer childRolePlayerSerializer = serializationContext.Directory.GetSerializer(rolePlayer.GetDomainClass().Id);
					Debug.Assert(childRolePlayerSerializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
					childRolePlayerSerializer.Read(serializationContext, rolePlayer, reader);
					break;
				}
				HardwareDescriptionSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader); SerializationUtilities.Skip(reader);
			}
			if (rolePlayer == null)
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.DanglingRelationship(serializationContext, reader, "PlatformHasEvents");
			}
		}
		/// <summary>
		/// Only delegates to the base class. It is kept as the place where attribute reading for
		/// this link can be changed.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
		}
		/// <summary>
		/// Only delegates to the base class. Read's loop treats any element left unconsumed here as
		/// unexpected.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
		}
		/// <summary>
		/// Accepts either this class's own tag or a derived class's tag. TryCreateDerivedInstance
		/// below accepts only derived tags.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			return InternalTryCreateInstance(serializationContext, reader, partition, /*derivedTypesOnly*/false);
		}
		public override ElementLink TryCreateDerivedInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			return (InternalTryCreateInstance(serializationContext, reader, partition, /*derivedTypesOnly*/true) as ElementLink);
		}
		/// <summary>
		/// Returns null when the context has already failed, the reader is at EOF or not on an
		/// element, or the tag is unknown. For example, a "platformHasEvents" element with
		/// derivedTypesOnly false is created right here. With derivedTypesOnly true, the same tag
		/// goes to the table, which holds only descendants' tags.
		/// </summary>
		private ModelElement InternalTryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition, bool derivedTypesOnly)
		{
			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (!derivedTypesOnly &&
					string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on the first lookup that needs it, then reused for
					// later elements.
					if (derivedClasses == null)
					{
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedType = null;
					if (derivedClasses.TryGetValue(localName, out derivedType) && derivedType != null)
					{
						// Creation is handed to the derived class's own serializer. The as-cast
						// yields null if that serializer is not a PlatformHasEventsSerializer, and
						// the assert is there to catch that.
						PlatformHasEventsSerializer serializer = serializationContext.Directory.GetSerializer(derivedType.Id) as PlatformHasEventsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedType.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Both roles start as placeholders so the link can exist before its role players are
			// read. ReadTargetRolePlayer then sets the event role.
			return new PlatformHasEvents(partition,
				new RoleAssignment[]{ 
	RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasEvents.PlatformDomainRoleId),
	RoleAssignment.CreatePlaceholderRoleAssignment(PlatformHasEvents.EventDomainRoleId)});
		}
		/// <summary>
		/// Covers every descendant of PlatformHasEvents, skipping abstract implementation classes,
		/// classes with no serializer, and classes whose serializer gives an empty tag. A duplicate
		/// tag trips the debug assert, and Dictionary.Add then throws ArgumentException.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(PlatformHasEvents.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> subTypes = classInfo.AllDescendants;
			if (subTypes != null)
			{
				Type implementationClass = null;
				DomainClassXmlSerializer serializer = null;
				string localName = null;
				foreach (DomainClassInfo subTypeInfo in subTypes)
				{
					implementationClass = subTypeInfo.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
						serializer = serializationContext.Directory.GetSerializer(subTypeInfo.Id);
						if (serializer != null)
						{
							localName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(localName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(localName));
								derivedClasses.Add(localName, subTypeInfo);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Because MonikerTagName is empty, the first branch is never taken. A moniker is built
		/// only when a derived class registered a moniker tag, and null is returned otherwise.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			Debug.Assert(reader != null);
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}
			Debug.Assert(partition != null);
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			Moniker moniker = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
					{
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					}
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedType = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedType) && derivedType != null)
					{
						PlatformHasEventsSerializer serializer = serializationContext.Directory.GetSerializer(derivedType.Id) as PlatformHasEventsSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedType.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// Throws because this link has no moniker form. TryCreateMonikerInstance calls it only on
		/// serializers it found for derived moniker tags.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Unlike the instance table, this one does not filter out abstract classes. It keeps every
		/// descendant whose serializer gives a non-empty moniker tag.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(PlatformHasEvents.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> subTypes = classInfo.AllDescendants;
			if (subTypes != null)
			{
				DomainClassXmlSerializer serializer = null;
				string localName = null;
				foreach (DomainClassInfo subTypeInfo in subTypes)
				{
					serializer = serializationContext.Directory.GetSerializer(subTypeInfo.Id);
					if (serializer != null)
					{
						localName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(localName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(localName));
							derivedClassMonikers.Add(localName, subTypeInfo);
						}
					}
				}
			}
		}
	#endregion
	#region Write Methods
		/// <summary>
		/// Reports an error into the context instead of writing anything, matching the missing
		/// moniker form.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "PlatformHasEvents");
		}
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
		}
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
		}
	#endregion
	#region Other Methods
		/// <summary>
		/// The link's qualified name is its Platform role player's qualified name, as given by that
		/// player's own serializer. If no Platform is set, the result is an empty string.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			PlatformHasEvents instance = (element as PlatformHasEvents);
			Debug.Assert(instance != null, "Expecting an instance of PlatformHasEvents!");
			ModelElement rolePlayer = instance.Platform;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return serializer.CalculateQualifiedName(directory, rolePlayer);
			}
			return string.Empty;
		}
		/// <summary>
		/// Follows the same delegation to the Platform role player as CalculateQualifiedName, and
		/// also returns an empty string when no Platform is set.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
			{
				throw new ArgumentNullException("directory");
			}
			Debug.Assert(element != null);
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			PlatformHasEvents instance = (element as PlatformHasEvents);
			Debug.Assert(instance != null, "Expecting an instance of PlatformHasEvents!");
			ModelElement rolePlayer = instance.Platform;
			if (rolePlayer != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(rolePlayer.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + rolePlayer.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, rolePlayer);
			}
			return string.Empty;
		}
		/// <summary>
		/// Tells the framework that this link's XML carries no Id of its own.
		/// </summary>
		public override bool SerializesId
		{
			get { return false; }
		}
		public override bool UsesFullForm
		{
			get { return false; }
		}
	#endregion
  }
}

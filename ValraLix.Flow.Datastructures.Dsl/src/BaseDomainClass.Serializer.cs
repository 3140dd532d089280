/*
 * Reads and writes the guid, name and description attributes shared by BaseDomainClass elements,
 * and sends element and moniker creation to the serializer of whichever derived class claims the
 * current XML tag. Its own Read, Write and CreateInstance throw, and its tag names are empty, so
 * it works only through derived serializers that call the base property methods, or through the
 * TryCreate lookups. Two dictionaries, built lazily from the domain data directory and cleared by
 * Reset, map tag names to derived class info. Qualified names for monikers are built from each
 * element's Guid, prefixed with the embedding parent's qualified name, which is computed
 * recursively by the parent's serializer.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.Datastructures
{
	public class BaseDomainClassSerializer : DomainClassXmlSerializer
	{
		#region Constructors
		
		public BaseDomainClassSerializer()
		{
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Drops both cached lookup tables so that the next TryCreateInstance or
		/// TryCreateMonikerInstance call rebuilds them from the directory then in use.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// An empty tag is skipped when the lookup tables are built, so this serializer never
		/// registers itself; only derived serializers that return a non-empty tag can be found.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Each attribute is read only while the context has not failed. An absent attribute leaves
		/// its property unchanged, and a value that cannot be parsed is reported as ignored and
		/// also leaves the property unchanged, after which reading goes on.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			BaseDomainClass instance = element as BaseDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of BaseDomainClass");

			if (!serializationContext.Result.Failed)
			{
				string value = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "guid");
				if (value != null)
				{
					Guid typedValue;
					// For example, guid="abc" fails to parse, so an IgnoredPropertyValue message
					// is logged and the instance keeps its current Guid.
					if (SerializationUtilities.TryGetValue(serializationContext, value, out typedValue))
					{
						instance.Guid = typedValue;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "guid", typeof(Guid), value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (value != null)
				{
					System.String typedValue;
					if (SerializationUtilities.TryGetValue(serializationContext, value, out typedValue))
					{
						instance.Name = typedValue;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(System.String), value);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string value = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (value != null)
				{
					System.String typedValue;
					if (SerializationUtilities.TryGetValue(serializationContext, value, out typedValue))
					{
						instance.Description = typedValue;
					}
					else
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(System.String), value);
					}
				}
			}
		}

		/// <summary>
		/// Returns null if the context has already failed, if the reader is at EOF or not on an
		/// element, or if no derived class claims the element's local name; otherwise the matching
		/// derived serializer creates the instance.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");

			ModelElement instance = null;
			if (!(serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element))
			{
				string localName = reader.LocalName;

				// The table is built once, on first use, and kept until Reset clears it.
				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClasses != null);

				DomainClassInfo domainClassInfo = null;
				if (derivedClasses.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
				{
					// The cast to this class lets the protected CreateInstance be called on
					// another serializer instance, which C# allows only through a reference of
					// this class's type.
					BaseDomainClassSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as BaseDomainClassSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
					instance = serializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return instance;
		}
		
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Maps each XmlTagName to its class info, for every descendant with a non-abstract
		/// implementation class, a registered serializer and a non-empty tag. Keys use
		/// case-sensitive current-culture comparison, and a duplicate tag trips the assert and then
		/// makes Add throw.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(BaseDomainClass.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo childClassInfo in allDerivedClasses)
				{
					Type childType = childClassInfo.ImplementationClass;
					// An abstract implementation class cannot be instantiated, so no tag is mapped
					// to it.
					if (!childType.IsAbstract)
					{
						DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
						if (childSerializer != null)
						{
							string childName = childSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(childName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(childName));
								derivedClasses.Add(childName, childClassInfo);
							}
						}
					}
					else
					{
						// The serializer exists, but who cares...
					}
				}
			}
		}

		/// <summary>
		/// Uses the same guards and dispatch as TryCreateInstance, but matches moniker tag names
		/// and has the derived serializer build a Moniker instead of an element.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");

			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");

			Debug.Assert(sourceRolePlayer != null); // This is not allowed to be null!
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");

			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			
			Moniker instance = null;
			if (!(serializationContext.Result.Failed || reader.EOF || reader.NodeType != XmlNodeType.Element))
			{
				string localName = reader.LocalName;

				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClassMonikers != null);

				DomainClassInfo domainClassInfo = null;
				if (derivedClassMonikers.TryGetValue(localName, out domainClassInfo) && domainClassInfo != null)
				{
					BaseDomainClassSerializer serializer = serializationContext.Directory.GetSerializer(domainClassInfo.Id) as BaseDomainClassSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for " + domainClassInfo.Name + "!");
					instance = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return instance;
		}

		/// <summary>
		/// MonikerAttributeName comes from the derived serializer's override. A missing or empty
		/// attribute is reported as MissingMoniker and yields null; otherwise the relationship's
		/// serializer turns the string into a moniker that targets BaseDomainClass in the store.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string monikerValue = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(monikerValue))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer parentRelSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(parentRelSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			Moniker instance = parentRelSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, BaseDomainClass.DomainClassId, monikerValue, partition.Store);
			instance.Location = serializationContext.Location; //will be used to produce a SerializationMessage

			// Line and column are set only when the reader supplies line info; otherwise they keep
			// their defaults.
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				instance.Line = lineInfo.LineNumber; //will be used to produce a SerializationMessage
				instance.Column = lineInfo.LinePosition; //will be used to produce a SerializationMessage
			}

			return instance;
		}

		/// <summary>
		/// Unlike the element table, abstract descendants are included here whenever their
		/// serializer has a non-empty moniker tag.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(BaseDomainClass.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;
			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo childClassInfo in allDerivedClasses)
				{
					DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childClassInfo.Id);
					if (childSerializer != null)
					{
						string childName = childSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(childName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(childName));
							derivedClassMonikers.Add(childName, childClassInfo);
						}
					}
				}
			}
		}

		/// <summary>
		/// Nothing is written; a CannotMonikerizeElement message is logged in the context instead.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			DatastructuresSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "BaseDomainClass");
		}

		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Writes guid, then name, then description. Name and description are left out when null or
		/// empty, so reading the file back leaves those properties untouched.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			BaseDomainClass instance = element as BaseDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of BaseDomainClass");

			if (!serializationContext.Result.Failed)
			{
				Guid typedValue = (Guid)instance.Guid;
				string value = SerializationUtilities.GetString(serializationContext, typedValue);
				// Checked again after the conversion so that a failure during GetString writes no
				// guid attribute.
				if (!serializationContext.Result.Failed)
				{
					DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "guid", value);
				}
			}
			// Shared by the name and description blocks below.
			string stringValue;
			if (!serializationContext.Result.Failed)
			{
				stringValue = (string)instance.Name;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(stringValue))
						DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", stringValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				stringValue = (string)instance.Description;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(stringValue))
						DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", stringValue);
				}
			}
		}

		/// <summary>
		/// Builds a path of Guid segments up the embedding chain. For example, an element with no
		/// embedding parent gives "/G". A child whose parent yields "/P" gives "/P/G" when the
		/// resolver treats "/P" as fully qualified, and "//P/G" otherwise, since a leading slash is
		/// then added.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			BaseDomainClass instance = element as BaseDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of BaseDomainClass!");

			// The element's own segment is its Guid text, not its Name.
			string myName = SerializationUtilities.GetString(instance.Guid);
			string parentQualifiedName = null;
			
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				// Recursion: the parent's serializer computes the parent's name in the same way,
				// up to the top of the embedding chain.
				parentQualifiedName = parentSerializer.CalculateQualifiedName(directory, parent);
			}

			// A null or empty parent name is treated like having no parent.
			if (string.IsNullOrEmpty(parentQualifiedName))
			{
				//root-level element
				return string.Format(CultureInfo.CurrentCulture, "/{0}", myName);
			}
			else
			{
				if (SimpleMonikerResolver.IsFullyQualified(parentQualifiedName))
				{
					return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", parentQualifiedName, myName);
				}
				else
				{
					return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", parentQualifiedName, myName);
				}
			}
		}

		/// <summary>
		/// Hands the question to the embedding parent's serializer, so the qualifier comes from
		/// higher up the chain; an element with no embedding parent gets an empty qualifier.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");

			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");

			BaseDomainClass instance = element as BaseDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of BaseDomainClass!");
			
			ModelElement parent = DomainClassInfo.FindEmbeddingElement(instance);
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}

			return string.Empty;
		}

		#endregion
		/// <summary>
		/// XmlTagName to class info for derived classes that can be instantiated; null until the
		/// first TryCreateInstance call and reset to null by Reset.
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// MonikerTagName to class info; null until the first TryCreateMonikerInstance call and
		/// reset to null by Reset.
		/// </summary>
		Dictionary<string, DomainClassInfo> derivedClassMonikers;

	}
}

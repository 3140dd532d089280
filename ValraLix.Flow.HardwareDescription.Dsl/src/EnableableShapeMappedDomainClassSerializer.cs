using System;
using Microsoft.VisualStudio.Modeling;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Xml;


namespace ValraLix.Flow.HardwareDescription
{

	/// <summary>
	/// Special serializer for every concrete domain class derived from 'EnableableShapeMappedDomainClass'.
	/// Besides the properties of 'EnableableDomainClass' it reads and writes the outgoing
	/// 'EnableableRelationship' links of an element as the child element "targets".
	/// </summary>
	public class EnableableShapeMappedDomainClassSerializer : EnableableDomainClassSerializer
	{
		#region Construction

		/// <summary>
		/// Constructor of the special serializer for the domain class 'EnableableShapeMappedDomainClass'.
		/// </summary>
		public EnableableShapeMappedDomainClassSerializer()
		{
		}
		#endregion // Construction

		#region Virtual methods
		/// <summary>
		/// Reset (actually reinitialize) the serializer state.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			// Both tables are built from the directory of the context that first needs them, so
			// clearing them makes the next lookup rebuild them for the current directory.
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the XML tag name associated with the domain class owning this serializer. Empty,
		/// so this abstract class never enters the lookup tables and reading always goes to the
		/// serializer of a concrete derived class.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the XML tag associated with monikers for the domain class owning this serializer.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the name of the attribute used to specify a moniker for a domain element.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Not supported: elements of this abstract class are read by the serializer of their
		/// concrete class.
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			throw new NotSupportedException(); // this method is not supposed to get called!
		}

		/// <summary>
		/// Reads the child elements of this class, after those of the base class: the
		/// "targets" element holding the outgoing EnableableRelationship links.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="element">The element being deserialized. Must not be null.</param>
		/// <param name="reader">The XmlReader positioned on a child element.</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);

			EnableableShapeMappedDomainClass instance = element as EnableableShapeMappedDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of EnableableShapeMappedDomainClass!");

			// The derived serializers read their own children after this one, so "targets" is
			// only consumed when it is the element the reader stands on.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);
		}

		/// <summary>
		/// Reads the "targets" element, if the reader stands on one.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, EnableableShapeMappedDomainClass element, XmlReader reader)
		{
			if (string.Compare(reader.LocalName, "targets", StringComparison.CurrentCulture) == 0)
			{
				// An empty <targets/> holds no link and has no end tag, so it is only skipped.
				if (reader.IsEmptyElement)
				{
					SerializationUtilities.Skip(reader);
				}
				else
				{
					// The final Skip consumes the closing "targets" tag once the links are read.
					SerializationUtilities.SkipToFirstChild(reader);
					ReadEnableableRelationshipInstances(serializationContext, element, reader);
					SerializationUtilities.Skip(reader);
				}
			}
		}

		/// <summary>
		/// Reads the EnableableRelationship links inside "targets". Each link is written in full
		/// form, since it carries the SourceEntry and TargetEntry properties; a bare target moniker
		/// is still accepted and reported.
		/// </summary>
		private static void ReadEnableableRelationshipInstances(SerializationContext serializationContext, EnableableShapeMappedDomainClass element, XmlReader reader)
		{
			// Every pass either reads a whole link or skips the element, so the loop always moves
			// on; it ends at the closing "targets" tag.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(EnableableRelationship.DomainClassId);
				Debug.Assert(linkSerializer != null, "Cannot find serializer for EnableableRelationship!");

				EnableableRelationship link = linkSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as EnableableRelationship;
				if (link != null)
				{
					// The source is set before the link is read, so the link serializer can
					// qualify the target moniker against it.
					DomainRoleInfo.SetRolePlayer(link, EnableableRelationship.SourceDomainRoleId, element);

					DomainClassXmlSerializer instanceSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
					Debug.Assert(instanceSerializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
					instanceSerializer.Read(serializationContext, link, reader);
				}
				else
				{
					// Try the moniker-based short form.
					DomainClassXmlSerializer targetSerializer = serializationContext.Directory.GetSerializer(EnableableShapeMappedDomainClass.DomainClassId);
					Debug.Assert(targetSerializer != null, "Cannot find serializer for EnableableShapeMappedDomainClass!");

					Moniker targetMoniker = targetSerializer.TryCreateMonikerInstance(serializationContext, reader, element, EnableableRelationship.DomainClassId, element.Partition);
					if (targetMoniker != null)
					{
						// The link is still created, but the full form was expected.
						HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingFullFormRelationship(serializationContext, reader, typeof(EnableableRelationship));
						new EnableableRelationship(element.Partition,
							new RoleAssignment(EnableableRelationship.SourceDomainRoleId, element),
							new RoleAssignment(EnableableRelationship.TargetDomainRoleId, targetMoniker));
						SerializationUtilities.Skip(reader);
					}
					else
					{
						// Neither a link nor a moniker: skip the unknown element.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance of the concrete derived class named by the current tag.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="reader">The XmlReader being used to deserialize the element.</param>
		/// <param name="partition">The partition to associate the new instance with.</param>
		/// <returns>A new instance of the appropriate element or null.</returns>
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

			ModelElement instance = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

				Debug.Assert(derivedClasses != null);
				DomainClassInfo classInfo = null;
				// An unknown tag gives null, so the caller can try another reading of the element.
				if (derivedClasses.TryGetValue(localName, out classInfo) && classInfo != null)
				{
					EnableableShapeMappedDomainClassSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as EnableableShapeMappedDomainClassSerializer;
					Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
					instance = derivedSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}
			return instance;
		}

		/// <summary>
		/// Not supported: instances are only created by the serializers of concrete classes.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			throw new NotSupportedException(); // this method is not supposed to get called!
		}

		/// <summary>
		/// Construct a lookup table of the XML tags of all concrete derived classes.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnableableShapeMappedDomainClass.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> list = domainClassInfo.AllDescendants;
			if (list != null)
			{
				foreach (DomainClassInfo info in list)
				{
					// Abstract classes cannot be created from a tag, so they get no entry.
					if (!info.ImplementationClass.IsAbstract)
					{
						DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(info.Id);
						if (derivedSerializer != null)
						{
							string localName = derivedSerializer.XmlTagName;
							if (!string.IsNullOrEmpty(localName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(localName));
								derivedClasses.Add(localName, info);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a moniker to an element of the derived class named by the current moniker tag.
		/// The EnableableRelationship serializer reads its target through this method.
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="reader">The XmlReader being used to deserialize the element.</param>
		/// <param name="sourceRolePlayer">The ModelElement that plays the role holding the
		/// moniker.</param>
		/// <param name="relDomainClassId">The Id of the DomainRelationship used to hold the
		/// moniker.</param>
		/// <param name="partition">The partition to associate the new instance with.</param>
		/// <returns>A new Moniker or null.</returns>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

				Debug.Assert(derivedClassMonikers != null);
				DomainClassInfo classInfo = null;
				if (derivedClassMonikers.TryGetValue(localName, out classInfo) && classInfo != null)
				{
					EnableableShapeMappedDomainClassSerializer derivedSerializer = serializationContext.Directory.GetSerializer(classInfo.Id) as EnableableShapeMappedDomainClassSerializer;
					Debug.Assert(derivedSerializer != null, "Cannot find serializer for " + classInfo.Name + "!");
					moniker = derivedSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}
			return moniker;
		}

		/// <summary>
		/// Not supported: monikers are only created by the serializers of concrete classes.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			throw new NotSupportedException(); // this method is not supposed to get called!
		}

		/// <summary>
		/// Construct a lookup table of the moniker tags of all derived classes.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(EnableableShapeMappedDomainClass.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> list = domainClassInfo.AllDescendants;
			if (list != null)
			{
				foreach (DomainClassInfo info in list)
				{
					// A moniker only points at an existing element, so abstract classes stay in.
					DomainClassXmlSerializer derivedSerializer = serializationContext.Directory.GetSerializer(info.Id);
					if (derivedSerializer != null)
					{
						string monikerTagName = derivedSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(monikerTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, info);
						}
					}
				}
			}
		}

		/// <summary>
		/// Elements of this abstract class are not written as monikers; the concrete serializers
		/// write their own. Only a serialization message is reported.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "EnableableShapeMappedDomainClass");
		}

		/// <summary>
		/// Not supported: elements are written by the serializers of concrete classes.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			throw new NotSupportedException(); // this method is not supposed to get called!
		}

		/// <summary>
		/// Writes the child elements of the base class, then the outgoing EnableableRelationship
		/// links as "targets".
		/// </summary>
		/// <param name="serializationContext">A SerializationContext instance identifying the
		/// serialization context.</param>
		/// <param name="element">The element being serialized. Must not be null.</param>
		/// <param name="writer">The XmlWriter being used to serialize the element.</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);

			EnableableShapeMappedDomainClass instance = element as EnableableShapeMappedDomainClass;
			Debug.Assert(instance != null, "Expecting an instance of EnableableShapeMappedDomainClass!");

			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);
		}

		/// <summary>
		/// Writes "targets" with one full-form link each; nothing when the element has no link.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, EnableableShapeMappedDomainClass element, XmlWriter writer)
		{
			ReadOnlyCollection<EnableableRelationship> links = EnableableRelationship.GetLinksToTargets(element);
			if (!serializationContext.Result.Failed && links.Count > 0)
			{
				writer.WriteStartElement("targets");
				foreach (EnableableRelationship link in links)
				{
					// After a failure the rest is dropped, but the end tag is still written.
					if (serializationContext.Result.Failed)
						break;

					DomainClassXmlSerializer linkSerializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
					Debug.Assert(linkSerializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
					linkSerializer.Write(serializationContext, link, writer);
				}
				writer.WriteEndElement();
			}
		}
		#endregion // Virtual methods

		#region Attributes
		/// <summary>
		/// Holds a lookup table of XML element names (keys) to DomainClassInfo instances (values).
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;

		/// <summary>
		/// Holds a lookup table of XML Moniker names (keys) to DomainClassInfo instances (values).
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;
		#endregion // Attributes
	}
}

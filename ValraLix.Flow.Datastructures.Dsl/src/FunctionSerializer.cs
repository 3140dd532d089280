/*
 * Reads and writes Function model elements as XML "function" elements. References to them are
 * written as "functionMoniker" elements that carry a "Guid" attribute. On reading,
 * TryCreateInstance picks a serializer by the element's local name: either this class's own tag or
 * a descendant class's tag found in a lookup table that is built on first need. Read then loads
 * the internalRecordIdForReturn attribute and the "parameters" and "returnValues" groups, creating
 * Parameter and ReturnValue elements or explicit relationship links. Writing mirrors that order.
 * Each child goes to the serializer that the context's directory returns for its domain class.
 * Both lookup tables are cached on the instance until Reset clears them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
	#region FunctionSerializer
	/// <summary>
	/// Instance serializer for Function.
	/// </summary>
	public class FunctionSerializer : ExternalVisibleDomainClassSerializer
	{
		/// <summary>
		/// Maps an XML tag name to a non-abstract descendant class of Function. Only descendants
		/// that have a serializer with a non-empty tag are included. The table stays null until
		/// TryCreateInstance first meets a tag other than "function". Keys are compared with the
		/// current-culture comparer.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag name to a descendant class of Function, built lazily by
		/// TryCreateMonikerInstance. Unlike derivedClasses, abstract descendants are included.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructor
		/// <summary>
		/// FunctionSerializer Constructor.
		/// </summary>
		public FunctionSerializer()
			: base()
		{
		}
		#endregion

		#region Reset
		/// <summary>
		/// Override the Reset method.
		/// </summary>
		public override void Reset()
		{	
			// The base state is reset first; the two lookup tables are then dropped so the next
			// lookup rebuilds them from the directory in use at that time.
			base.Reset();
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Instance hooks
		/// <summary>
		/// XML tag name.
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Matched against reader.LocalName when creating instances and used as the start
				// tag in Write; derived serializers' values for this property become keys of
				// derivedClasses.
				return "function";
			}
		}

		/// <summary>
		/// Moniker tag name.
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get
			{
				// Matched against reader.LocalName in TryCreateMonikerInstance and written as the
				// element name in WriteMoniker.
				return "functionMoniker";
			}
		}

		/// <summary>
		/// Moniker attribute name.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get
			{
				// Names the attribute that holds the reference text, which CreateMonikerInstance
				// reads and WriteMoniker writes.
				return "Guid";
			}
		}

		/// <summary>
		/// Read override.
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

			// Attributes are read while the reader still sits on the start tag. If this step
			// fails, the child content is not read, but the final Skip still runs.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			if (!serializationContext.Result.Failed)
			{
				// A self-closing <function/> has no children to read, so only the final Skip is
				// needed.
				if (!reader.IsEmptyElement)
				{
					// Moves into the content; extension data is read before any of the Function's
					// own groups.
					SerializationUtilities.SkipToFirstChild(reader);
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// ReadElements consumes every group it recognises and returns at the first tag
					// it does not know. The check below reports that tag and skips it, so each
					// pass makes progress instead of looping on the same element.
					while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
					{
						ReadElements(serializationContext, element, reader);
						
						if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// Runs on every path that returns normally, leaving the reader past this element for
			// the caller.
			SerializationUtilities.Skip(reader);
		}

		#region Properties
		/// <summary>
		/// Read properties.
		/// </summary>
		/// <param name="serializationContext"></param>
		/// <param name="element"></param>
		/// <param name="reader"></param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base attributes are read first, and a failure there stops Function's own
			// attribute from being read.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);

			Function function = element as Function;
			Debug.Assert(function != null, "Expecting an instance of Function");
			if (serializationContext.Result.Failed)
			{
				return;
			}

			string attribute;
			byte propertyValue;

			// A missing attribute yields null, and the property then keeps the value it had on
			// creation.
			attribute = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "internalRecordIdForReturn");
			if (attribute != null)
			{
				// The text must parse as a byte, in the range 0 to 255. Anything else is reported
				// through IgnoredPropertyValue as an ignored value rather than failing the load.
				if (SerializationUtilities.TryGetValue<byte>(serializationContext, attribute, out propertyValue))
				{
					function.InternalRecordIdForReturn = propertyValue;
				}
				else
				{
					DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "internalRecordIdForReturn", typeof(byte), attribute);
				}
			}
		}
		#endregion

		#region Child elements

		/// <summary>
		/// Read child elements.
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base class reads its child elements first. Function's groups are then read only
			// if the context has not failed and the reader still points at an element.
			base.ReadElements(serializationContext, element, reader);

			Function function = element as Function;
			Debug.Assert(function != null, "Expecting an instance of Function!");
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
				ReadChildElements(serializationContext, function, reader);
		}

		/// <summary>
		/// Reads the known group elements in whatever order they appear. A repeated group, for
		/// example two "parameters" elements, appends to the same collection. Any other tag ends
		/// the method with the reader left on it for the caller to handle.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, Function element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				string tagName = reader.LocalName;
				switch (tagName)
				{
					case "parameters":
						// An empty group such as <parameters/> contributes nothing and is stepped
						// over whole.
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							// Steps into the group, reads its items, and then skips past the
							// group's end tag.
							SerializationUtilities.SkipToFirstChild(reader);
							ReadFunctionHasParametersInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;

					case "returnValues":
						if (reader.IsEmptyElement)
						{
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadFunctionHasReturnValuesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						break;

					default:
						return;
                }
			}
		}

		/// <summary>
		/// Reads each child of a "parameters" group. A Parameter tag, or the tag of a Parameter
		/// descendant, is the short form: the element is added to Parameters, which links it to
		/// this Function. Otherwise the tag is tried as a full-form FunctionHasParameters link. A
		/// tag that is neither is skipped without a message.
		/// </summary>
		private static void ReadFunctionHasParametersInstances(SerializationContext serializationContext, Function element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				DomainClassXmlSerializer serializer;
				DomainXmlSerializerDirectory directory = serializationContext.Directory;

				serializer = directory.GetSerializer(Parameter.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Parameter!");
				// Returns null when the tag names neither Parameter nor a known descendant, which
				// sends control to the relationship branch.
				Parameter propertyValue = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Parameter;
				if (propertyValue != null)
				{
					element.Parameters.Add(propertyValue);
					// The serializer is looked up again by the created element's actual class, so
					// a descendant's own properties are read by its own serializer.
					serializer = directory.GetSerializer(propertyValue.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + propertyValue.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, propertyValue, reader);
				}
				else
				{
					Type relationshipExpectedType = typeof(FunctionHasParameters);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(FunctionHasParameters.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for FunctionHasParameters!");
					FunctionHasParameters relationshipInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as FunctionHasParameters;
					if (relationshipInstance != null)
					{
						// Only the exact base link type triggers the message, since that type is
						// expected in short form. Derived link types are written in full form and
						// are accepted silently, and both cases are still read.
						if (relationshipInstance.GetType() == relationshipExpectedType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(FunctionHasParameters));
						}
						// The Function role is set before the link's contents are read, so the
						// link is already attached to this owner when its serializer fills in the
						// other side.
						DomainRoleInfo.SetRolePlayer(relationshipInstance, FunctionHasParameters.FunctionDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(relationshipInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relationshipInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relationshipInstance, reader);
					}
					else
					{
        				// unknown child element - skip it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
	
		/// <summary>
		/// Mirrors the parameter reader, using ReturnValue, the ReturnValues collection and the
		/// FunctionHasReturnValues link.
		/// </summary>
		private static void ReadFunctionHasReturnValuesInstances(SerializationContext serializationContext, Function element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				DomainClassXmlSerializer serializer;
				DomainXmlSerializerDirectory directory = serializationContext.Directory;

				serializer = directory.GetSerializer(ReturnValue.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for ReturnValue!");
				ReturnValue propertyValue = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as ReturnValue;
				if (propertyValue != null)
				{
					element.ReturnValues.Add(propertyValue);
					serializer = directory.GetSerializer(propertyValue.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + propertyValue.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, propertyValue, reader);
				}
				else
				{
					Type relationshipExpectedType = typeof(FunctionHasReturnValues);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(FunctionHasReturnValues.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for FunctionHasReturnValues!");
					// Returns null when the tag names neither FunctionHasReturnValues nor a
					// descendant, and the element is then skipped below.
					FunctionHasReturnValues relationshipInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as FunctionHasReturnValues;
					if (relationshipInstance != null)
					{
						// As with parameters, only the exact link type is reported as needing the
						// short form.
						if (relationshipInstance.GetType() == relationshipExpectedType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(FunctionHasReturnValues));
						}
						// The Function end is set before the link's serializer reads the rest of
						// the link.
						DomainRoleInfo.SetRolePlayer(relationshipInstance, FunctionHasReturnValues.FunctionDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(relationshipInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relationshipInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relationshipInstance, reader);
					}
					else
					{
        				// unknown child element - skip it.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		#endregion
		#endregion

		#region Read

		#region Class factory

		/// <summary>
		/// TryCreateInstance implementation which checks the reader from Function specific element names
		/// and compares them to all valid derived elements maintained in the derivedClasses
		/// dictionary. It invokes the specific derived serializer if a match is found.
		/// </summary>
		/// <param name="serializationContext">Context for current serialization.</param>
		/// <param name="reader">XmlReader that points to the element to read.</param>
		/// <param name="partition">Model partition.</param>
		/// <returns>The newly constructed Function.</returns>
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

			ModelElement newElement = null;
			// Returns null when the context has failed, the reader is at end of file or not on an
			// element, or the tag is unknown. Callers take null to mean the element is not a
			// Function.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Retrieve the local name
				string localName = reader.LocalName;

				// Look first at the element's name to avoid unnecessary construction of dictionaries.
				if (string.Compare(localName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// The comparison is case-sensitive, so "Function" does not match "function"
					// and falls through to the derived-class lookup.
					newElement = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first tag that does not match and is reused until
					// Reset.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);

					DomainClassInfo info = null;
					if (derivedClasses.TryGetValue(localName, out info) && info != null)
					{
						// Creation is handed to the derived class's serializer so that the
						// matching subclass is instantiated rather than a plain Function.
						FunctionSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as FunctionSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + info.Name + "!");					
						newElement = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}

			return newElement;
		}

		/// <summary>
		/// Creates the instance corresponding to this element.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Only constructs the element in the partition; its properties and children are filled
			// in by Read.
			return new Function(partition);
		}

		/// <summary>
		/// Fills derivedClasses by walking every descendant of Function in the domain data
		/// directory. Abstract classes, classes without a serializer and serializers with a null or
		/// empty tag are left out. A duplicate tag makes Dictionary.Add throw an ArgumentException,
		/// and the assertion only flags it earlier in debug builds.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo info = domainDataDirectory.GetDomainClass(Function.DomainClassId);
			Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> children = info.AllDescendants;
			if (children != null)
			{
				foreach (DomainClassInfo childInfo in children)
				{
					Type implementationClass = childInfo.ImplementationClass;
					// Abstract classes cannot be instantiated, so no tag may map to one.
					if (implementationClass.IsAbstract) continue;
		
					DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childInfo.Id);
					if (childSerializer != null)
					{
						string key = childSerializer.XmlTagName;
						if (!string.IsNullOrEmpty(key))
						{
							Debug.Assert(!derivedClasses.ContainsKey(key));
							derivedClasses.Add(key, childInfo);
						}
					}
				}
			}
		}
		#endregion 

		#region Monikers

		/// <summary>
	    /// Implementation of the TryCreateMonikerInstance.
	    /// </summary>
	    /// <param name="serializationContext">SerializationContext to use (for diagnostics).</param>
	    /// <param name="reader">XmlReader that points to the element to read.</param>
	    /// <param name="sourceRolePlayer">Other RolePlayer for this Moniker</param>
	    /// <param name="relDomainClassId">Parent rel doman class, determines the source role</param>
	    /// <param name="partition">Partition to be used.</param>
	    /// <returns>Newly Created Moniker.</returns>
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

			Moniker newMoniker = null;		
			// Same selection as TryCreateInstance, but based on moniker tag names. It returns null
			// when nothing matches.
			if (!serializationContext.Result.Failed && !reader.EOF && (reader.NodeType == XmlNodeType.Element))
			{
				// Retrieve the local name
				string localName = reader.LocalName;

				// Look first at the element's name to avoid unnecessary construction of dictionaries.
				if (string.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// An exact match with "functionMoniker" is resolved by this serializer; any
					// other tag goes through the descendant moniker table.
					newMoniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);

					DomainClassInfo info = null;
					if (derivedClassMonikers.TryGetValue(localName, out info) && info != null)
					{
						// The matching descendant's serializer builds the moniker, so the target's
						// class is carried into it.
						FunctionSerializer serializer = serializationContext.Directory.GetSerializer(info.Id) as FunctionSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + info.Name + "!");					
						newMoniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}

			return newMoniker;
		}

		/// <summary>
		/// Creates Moniker instance corresponding to this element.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The attribute is read on behalf of the source role player. A missing or empty value
			// is reported as a missing moniker and produces no moniker.
			string moniker = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			if (string.IsNullOrEmpty(moniker))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			// The relationship identified by relDomainClassId decides how the text is turned into
			// a moniker to be resolved later against Function instances in the store.
			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, string.Concat("Cannot find serializer for DomainRelationship with Id ", relDomainClassId, "!"));
			Moniker newMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Function.DomainClassId, moniker, partition.Store);
			// The location, and line and column when the reader exposes them, are recorded on the
			// moniker so that a failed resolution can point to the right place in the file.
			newMoniker.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				newMoniker.Line = lineInfo.LineNumber;
				newMoniker.Column = lineInfo.LinePosition;
			}
			return newMoniker;
		}

		/// <summary>
		/// Fills derivedClassMonikers in the same way as the element table, except that abstract
		/// descendants are kept. A duplicate moniker tag throws from Dictionary.Add.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo info = domainDataDirectory.GetDomainClass(Function.DomainClassId);
			Debug.Assert(info != null, "Cannot find DomainClassInfo for ModelRoot!");

			ReadOnlyCollection<DomainClassInfo> children = info.AllDescendants;
			if (children != null)
			{
				foreach (DomainClassInfo childInfo in children)
				{
					DomainClassXmlSerializer childSerializer = serializationContext.Directory.GetSerializer(childInfo.Id);
					if (childSerializer != null)
					{
						string key = childSerializer.MonikerTagName;
						if (!string.IsNullOrEmpty(key))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(key));
							derivedClassMonikers.Add(key, childInfo);
						}
					}
				}
			}
		}
		#endregion
		#endregion

		#region Write

		#region Monikers

		/// <summary>
		/// WriteMoniker override. Writes the moniker as an element and moniker as attribute.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use (for diagnostics).</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="sourceRolePlayer">Other RolePlayer, to determine Role</param>
		/// <param name="relSerializer">Parent relationship of the type to be serialized.</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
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

			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null)
			{
				throw new ArgumentNullException("sourceRolePlayer");
			}

			Debug.Assert(relSerializer != null);
			if (relSerializer == null)
			{
				throw new ArgumentNullException("relSerializer");
			}

			// The relationship serializer produces the reference text, and the result is a single
			// empty element of the form <functionMoniker Guid="text"/>.
			string moniker = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!string.IsNullOrEmpty(moniker));

			writer.WriteStartElement(MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, moniker);
			writer.WriteEndElement();
		}
		#endregion

		#region Write implementation
		/// <summary>
		/// Write implementation.
		/// </summary>
		/// <param name="serializationContext">SerializationContext to use (for diagnostics).</param>
		/// <param name="element">Element to be serialized.</param>
		/// <param name="writer">XmlWriter to write to.</param>
		/// <param name="rootElementSettings">RootElementSettings to use. If the value is null, no element tagname and namespace are written.</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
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

			Debug.Assert(writer != null);
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}

			// write out the start tag
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// The namespace is written only when root settings supply a non-empty target
				// namespace, followed by the domain model namespace declarations.
				writer.WriteStartElement(XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(XmlTagName);
			}
			

			// Write version
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// write the attributes of the element
			WritePropertiesAsAttributes(serializationContext, element, writer);

			// write child elements
			if ((rootElementSettings != null) && !serializationContext.Result.Failed)
			{
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			if (!serializationContext.Result.Failed)
			{
				// The end tag below is written even after a failure, so the element is always
				// closed.
				WriteElements(serializationContext, element, writer);
			}

			// write end tag.
			writer.WriteEndElement();
		}

		#region Properties
		/// <summary>
		/// Write properties as xml attributes.
		/// </summary>
		/// <param name="serializationContext">Context for the current serialization.</param>
		/// <param name="element">Element to be serialized: ignored if relationship instance.</param>
		/// <param name="writer">XmlWriter to use.</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// The base attributes come first, and a failure there stops the Function attribute
			// from being written.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			Function function = element as Function;
			Debug.Assert(function != null, "Expecting an instance of Function");
			if (serializationContext.Result.Failed)
			{
				return;
			}

			// The value is written even when it is 0, so a value of 7 appears as
			// internalRecordIdForReturn="7".
			byte propertyValue = function.InternalRecordIdForReturn;
			string stringValue = SerializationUtilities.GetString<byte>(serializationContext, propertyValue);
			if (!serializationContext.Result.Failed)
			{
				DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "internalRecordIdForReturn", stringValue);
			}
		}
		#endregion

		#region Child elements

		/// <summary>
		/// Write Elements.
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// The base class's children are written first, then Function's two groups, in the
			// order the reader accepts them.
			base.WriteElements(serializationContext, element, writer);
			Function function = element as Function;
			Debug.Assert(function != null, "Expecting an instance of Function!");
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, function, writer);
		}

		private static void WriteChildElements(SerializationContext serializationContext, Function element, XmlWriter writer)
		{
			// The "parameters" group is written only when at least one link exists, so an empty
			// collection leaves no element, which the reader also accepts.
			ReadOnlyCollection<FunctionHasParameters> links = FunctionHasParameters.GetLinksToParameters(element);
			if (!serializationContext.Result.Failed && (links.Count > 0))
			{
				writer.WriteStartElement("parameters");
				Type linkType = typeof(FunctionHasParameters);
				foreach (FunctionHasParameters linkInstance in links)
				{
					if (serializationContext.Result.Failed) break;
					// Links of a derived type are written in full form by their own serializer. A
					// link of exactly FunctionHasParameters is written in short form as just the
					// Parameter element, which is the form the reader expects.
					if (linkInstance.GetType() != linkType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + linkInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, linkInstance, writer);
					}
					else
					{
						// In short form only the target element is serialized; on reading, the
						// link is recreated by adding that element to Parameters.
						ModelElement propertyInstance = linkInstance.Parameter;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(propertyInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + propertyInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, propertyInstance, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Same rule for return values, which are written after the parameters group.
			ReadOnlyCollection<FunctionHasReturnValues> links_Function_ReturnValue = FunctionHasReturnValues.GetLinksToReturnValues(element);
			if (!serializationContext.Result.Failed && (links_Function_ReturnValue.Count > 0))
			{
				writer.WriteStartElement("returnValues");
				Type linkType = typeof(FunctionHasReturnValues);
				foreach (FunctionHasReturnValues linkInstance in links_Function_ReturnValue)
				{
					if (serializationContext.Result.Failed) break;
					// A derived FunctionHasReturnValues link is written whole, and the exact type
					// writes only its ReturnValue.
					if (linkInstance.GetType() != linkType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(linkInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + linkInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, linkInstance, writer);
					}
					else
					{
						ModelElement propertyInstance = linkInstance.ReturnValue;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(propertyInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + propertyInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, propertyInstance, writer);
					}
				}
				writer.WriteEndElement();
			}
		}
		#endregion
		#endregion
		#endregion

		#region ResolveMoniker

		/// <summary>
		/// Calculate qualified name for given element.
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

			Function function = element as Function;
			Debug.Assert(function != null, "Expecting an instance of Function!");

			// The Guid is the last path segment. For a Function with Guid g in a model whose
			// qualified name is "m", the result is "/m/g" when "m" is not fully qualified. When
			// the parent name is fully qualified, g is appended to it after a slash, and with no
			// model or an empty parent name the result is "/g".
			string name = SerializationUtilities.GetString<Guid>(function.Guid);
			string ancestorString = null;

			// The qualified name recurses through the owning model's serializer, so each ancestor
			// contributes its own part.
			ModelElement ancestor = function.DatastructureModel;
			if (ancestor != null)
			{
				// Ask serializer for ancestor for its moniker, which we will append to ours.
				DomainClassXmlSerializer serializer = directory.GetSerializer(ancestor.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + ancestor.GetDomainClass().Name + "!");
				ancestorString = serializer.CalculateQualifiedName(directory, ancestor);
			}
			if (string.IsNullOrEmpty(ancestorString))
			{
				//Top level moniker
				return string.Format(CultureInfo.CurrentCulture, "/{0}", name);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(ancestorString))
			{
				// Append to parent
				return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", ancestorString, name);
			}
			else
			{
				return string.Format(CultureInfo.CurrentCulture, "/{0}/{1}", ancestorString, name);
			}
		}

		/// <summary>
		/// Get string appended to current qualified name while resolving.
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

			Function function = element as Function;
			Debug.Assert(function != null, "Expecting an instance of Function!");

			// The qualifier comes entirely from the owning model's serializer. A Function with no
			// model gets an empty qualifier.
			ModelElement parent = function.DatastructureModel;
			if (parent != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return serializer.GetMonikerQualifier(directory, parent);
			}
			else
			{
				return string.Empty;
			}
		}
		#endregion
	}
	#endregion
}

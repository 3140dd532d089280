/*
 * Maps Platform model elements to and from XML in a Visual Studio modeling store, but acts as a
 * dispatcher for derived Platform types rather than for Platform itself: its tag names are empty,
 * and its own Read, Write and CreateInstance throw. TryCreateInstance and TryCreateMonikerInstance
 * look up the incoming tag in lazily built tables of derived classes and pass creation to that
 * class's serializer, which is cast to PlatformSerializer. The attribute and child-element
 * overrides read and write the Platform properties and the variables, inputs, outputs and events
 * collections. The cached tables persist until Reset clears them.
 */
namespace ValraLix.Flow.HardwareDescription
{
	#region Using directives

	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Text;
	using System.Xml;

	using Microsoft.VisualStudio.Modeling;

	#endregion // Using directives

	/// <summary>
	/// Serializer Platform (ValraLix.Flow.HardwareDescription.Platform).
	/// </summary>
	public class PlatformSerializer : DomainClassXmlSerializer
	{
		#region Member Variables

		/// <summary>
		/// Maps an XML tag name to the non-abstract derived Platform class whose serializer uses
		/// that tag. Null until TryCreateInstance first needs it, then built once from that call's
		/// directories and reused until Reset. Lookups are case-sensitive under the current
		/// culture.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClasses;
		/// <summary>
		/// Maps a moniker tag name to a derived Platform class, for TryCreateMonikerInstance.
		/// Unlike derivedClasses, it also holds abstract classes whose serializer has a non-empty
		/// moniker tag. Null until first use or after Reset.
		/// </summary>
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// PlatformSerializer Constructor
		/// </summary>
		public PlatformSerializer()
			: base()
		{
		}

		#endregion // Constructor

		#region Overriden Methods

		/// <summary>
		/// Resets internal fields to their initial state.
		/// </summary>
		public override void Reset()
		{
			// Clearing both caches after the base reset makes the next TryCreateInstance or
			// TryCreateMonikerInstance rebuild them. A reused serializer therefore works from the
			// directory and domain data of its next load, not those of the first call.
			base.Reset ();
			derivedClasses = null;
			derivedClassMonikers = null;
		}

		/// <summary>
		/// Gets the element tag name.
		/// </summary>
		/// <value></value>
		public override string XmlTagName
		{
			// With an empty tag, no element name maps to this serializer, and
			// ConstructDerivedClassesLookupTable skips any serializer whose tag is null or empty.
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the moniker tag name
		/// </summary>
		/// <value></value>
		public override string MonikerTagName
		{
			// Empty, so ConstructDerivedClassMonikersLookupTable adds no entry for a serializer
			// that returns this value.
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the moniker attribute name, if any
		/// </summary>
		/// <remarks>if empty, then the Id is monikerized</remarks>
		/// <value></value>
		public override string MonikerAttributeName
		{
			// CreateMonikerInstance reads the attribute named by this property through virtual
			// dispatch. When it runs on a derived serializer, that serializer's override of the
			// name is the one used.
			[DebuggerStepThrough]
			get { return string.Empty; }
		}

		/// <summary>
		/// Throws System.NotSupportedException 
		/// </summary>
		/// <param name="serializationContext">SerializationContext instance.</param>
		/// <param name="element">Instance of a class having an XmlSerializable attribute.</param>
		/// <param name="reader">XmlReader used to access the information to deserialize.</param>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// Reading goes through a derived type's serializer, chosen by TryCreateInstance;
			// calling Read on this class directly always fails.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Reads properties of the element, serialized as attributes, from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">New ModelElement</param>
		/// <param name="reader">Xml reader positioned at the opening tag of the element</param>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base reads the attributes it handles first. Each block below then checks the
			// shared Result, so once any step has recorded a failure, no further attributes are
			// read or assigned.
			base.ReadPropertiesFromAttributes (serializationContext, element, reader);

			// The caller must pass a Platform; otherwise the cast gives null, which the assert
			// reports only in debug builds.
			Platform modelInstance = element as Platform;

			Debug.Assert(modelInstance != null, "Expecting an instance of Platform");

			if (!serializationContext.Result.Failed)
			{
				// ReadAttribute gives null when the attribute is absent; the property then keeps
				// its current value and no message is recorded.
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					// If the text cannot be converted to the property type, IgnoredPropertyValue
					// records the attribute name, type and rejected text. The property stays
					// unchanged and the next attribute is still read.
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.Name = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "vendorName");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.VendorName = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "vendorName", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "productName");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.ProductName = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "productName", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.Description = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "version");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.Version = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "vendorUrl");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.VendorUrl = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "vendorUrl", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "productUrl");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.ProductUrl = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "productUrl", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Guid is the only property here converted to a non-string type. Text that does
				// not parse as a System.Guid leaves Guid as it was. That value matters beyond this
				// element, because CalculateQualifiedName builds the moniker path from it.
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "guid");
				if (serializedValueOfProperty != null)
				{
					System.Guid valueOfProperty;
					if (SerializationUtilities.TryGetValue<System.Guid>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.Guid = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "guid", typeof(System.Guid), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "userDescription");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.UserDescription = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "userDescription", typeof(string), serializedValueOfProperty);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string serializedValueOfProperty = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "headerFile");
				if (serializedValueOfProperty != null)
				{
					string valueOfProperty;
					if (SerializationUtilities.TryGetValue<string>(serializationContext, serializedValueOfProperty, out valueOfProperty))
					{
						modelInstance.HeaderFile = valueOfProperty;
					}
					else
					{
						HardwareDescriptionSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "headerFile", typeof(string), serializedValueOfProperty);
					}
				}
			}
		}

		/// <summary>
		/// Reads nested elements from the XmlReader.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">New ModelElement</param>
		/// <param name="reader">Xml reader positioned at the opening tag of the element</param>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			// The base reads its own nested content first. Children are read only if the reader
			// then sits on an element; an end tag, end of input or a recorded failure means there
			// are no Platform children to read.
			base.ReadElements(serializationContext, element, reader);

			Platform modelInstance = element as Platform;

			Debug.Assert(modelInstance != null, "Expecting an instance of Platform!");
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
				ReadChildElements(serializationContext, modelInstance, reader);
		}

		/// <summary>
		/// Reads nested elements from the XmlReader, element-centric serialization only.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">New ModelElement</param>
		/// <param name="reader">Xml reader positioned at the opening tag of the element</param>
		private static void ReadChildElements(SerializationContext serializationContext, Platform element, XmlReader reader)
		{
			// Each pass matches one wrapper by name, so wrappers may come in any order and may
			// repeat; a second variables wrapper simply adds more variables. The loop ends at the
			// first non-element node, such as the Platform's end tag.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Only LocalName is compared, so a namespace prefix on a wrapper does not change
				// which case is taken.
				switch (reader.LocalName)
				{
					case "variables":
					{
						// A non-empty wrapper is entered with SkipToFirstChild, and its children
						// are read until the reader stops on a non-element node, normally the
						// wrapper's end tag. Skip then moves past the wrapper. An empty wrapper
						// such as <variables/> has no children, so Skip alone steps over it.
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							// This must leave the reader on the wrapper's end tag, or the
							// following Skip would consume the wrong node.
							ReadPlatformHasVariablesInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					}
					// The inputs, outputs and events wrappers follow the same steps as variables,
					// each with its own instance reader.
					case "inputs":
					{
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadPlatformHasInputsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					}
					case "outputs":
					{
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadPlatformHasOutputsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					}
					case "events":
					{
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							ReadPlatformHasEventsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else
						{
							SerializationUtilities.Skip(reader);
						}
						break;
					}
					// An unknown name ends the loop and leaves the reader on that element, so
					// whatever called ReadElements sees it next instead of it being consumed here.
					default:
					{
						// not a child in the model
						return;
					}
				}
			}
		}

		/// <summary>
		/// Reads each child of a variables wrapper in one of two forms. The short form is a
		/// Variable element, added directly to Platform.Variables. The full form is a
		/// PlatformHasVariables relationship element, whose Platform role is set here before its
		/// own serializer reads it. A child matching neither form is skipped. Every branch must
		/// move the reader past the current element, or the loop would meet the same element again.
		/// </summary>
		private static void ReadPlatformHasVariablesInstances(SerializationContext serializationContext, Platform element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(Variable.DomainClassId);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for Variable!");
				// When the Variable serializer creates nothing for this tag, the element is tried
				// as a relationship in the else branch.
				Variable newElement = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Variable;
				if (newElement != null)
				{
					// The new element is linked into the Platform before its content is read, so
					// it is already part of the model while its own serializer runs.
					element.Variables.Add(newElement);
					// The serializer is fetched again for the created element's actual class,
					// because TryCreateInstance may have made a derived Variable whose serializer
					// reads more than the Variable one does.
					elementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
					elementSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					Type directCastInstanceType = typeof(PlatformHasVariables);
					DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(PlatformHasVariables.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for PlatformHasVariables!");
					PlatformHasVariables newInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as PlatformHasVariables;
					if (newInstance != null)
					{
						// A plain PlatformHasVariables link in full form is still accepted, but a
						// message is recorded because that exact type is expected in short form.
						// WriteChildElements writes exact-type links only in short form.
						if (newInstance.GetType() == directCastInstanceType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PlatformHasVariables));
						}
						// The Platform end of the link is taken from the enclosing element and set
						// before the link's own serializer reads the rest of the relationship.
						DomainRoleInfo.SetRolePlayer(newInstance, PlatformHasVariables.PlatformDomainRoleId, element);
						elementSerializer = serializationContext.Directory.GetSerializer(newInstance.GetDomainClass().Id);
						Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newInstance.GetDomainClass().Name + "!");
						elementSerializer.Read(serializationContext, newInstance, reader);
					}
					else
					{
						// An element that is neither a Variable nor a PlatformHasVariables link is
						// stepped over without a message, which keeps the loop advancing.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Uses the same two-form reading as ReadPlatformHasVariablesInstances, for Input elements
		/// added to Platform.Inputs and for PlatformHasInputs links whose Platform role is set to
		/// this element.
		/// </summary>
		private static void ReadPlatformHasInputsInstances(SerializationContext serializationContext, Platform element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(Input.DomainClassId);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for Input!");
				Input newElement = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Input;
				if (newElement != null)
				{
					element.Inputs.Add(newElement);
					elementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
					elementSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					Type directCastInstanceType = typeof(PlatformHasInputs);
					DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(PlatformHasInputs.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for PlatformHasInputs!");
					PlatformHasInputs newInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as PlatformHasInputs;
					if (newInstance != null)
					{
						if (newInstance.GetType() == directCastInstanceType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PlatformHasInputs));
						}
						DomainRoleInfo.SetRolePlayer(newInstance, PlatformHasInputs.PlatformDomainRoleId, element);
						elementSerializer = serializationContext.Directory.GetSerializer(newInstance.GetDomainClass().Id);
						Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newInstance.GetDomainClass().Name + "!");
						elementSerializer.Read(serializationContext, newInstance, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Uses the same two-form reading for Output elements added to Platform.Outputs and for
		/// PlatformHasOutputs links. A plain link in full form is accepted but reported.
		/// </summary>
		private static void ReadPlatformHasOutputsInstances(SerializationContext serializationContext, Platform element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(Output.DomainClassId);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for Output!");
				Output newElement = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Output;
				if (newElement != null)
				{
					element.Outputs.Add(newElement);
					elementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
					elementSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					Type directCastInstanceType = typeof(PlatformHasOutputs);
					DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(PlatformHasOutputs.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for PlatformHasOutputs!");
					PlatformHasOutputs newInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as PlatformHasOutputs;
					if (newInstance != null)
					{
						if (newInstance.GetType() == directCastInstanceType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PlatformHasOutputs));
						}
						DomainRoleInfo.SetRolePlayer(newInstance, PlatformHasOutputs.PlatformDomainRoleId, element);
						elementSerializer = serializationContext.Directory.GetSerializer(newInstance.GetDomainClass().Id);
						Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newInstance.GetDomainClass().Name + "!");
						elementSerializer.Read(serializationContext, newInstance, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Uses the same two-form reading for Event elements added to Platform.Events and for
		/// PlatformHasEvents links. Unrecognised children are skipped, and a recorded failure ends
		/// the loop.
		/// </summary>
		private static void ReadPlatformHasEventsInstances(SerializationContext serializationContext, Platform element, XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer elementSerializer = serializationContext.Directory.GetSerializer(Event.DomainClassId);
				Debug.Assert(elementSerializer != null, "Cannot find serializer for Event!");
				Event newElement = elementSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as Event;
				if (newElement != null)
				{
					element.Events.Add(newElement);
					elementSerializer = serializationContext.Directory.GetSerializer(newElement.GetDomainClass().Id);
					Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newElement.GetDomainClass().Name + "!");
					elementSerializer.Read(serializationContext, newElement, reader);
				}
				else
				{
					Type directCastInstanceType = typeof(PlatformHasEvents);
					DomainRelationshipXmlSerializer serializer = serializationContext.Directory.GetSerializer(PlatformHasEvents.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(serializer != null, "Cannot find serializer for PlatformHasEvents!");
					PlatformHasEvents newInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as PlatformHasEvents;
					if (newInstance != null)
					{
						if (newInstance.GetType() == directCastInstanceType)
						{
							HardwareDescriptionSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(PlatformHasEvents));
						}
						DomainRoleInfo.SetRolePlayer(newInstance, PlatformHasEvents.PlatformDomainRoleId, element);
						elementSerializer = serializationContext.Directory.GetSerializer(newInstance.GetDomainClass().Id);
						Debug.Assert(elementSerializer != null, "Cannot find serializer for " + newInstance.GetDomainClass().Name + "!");
						elementSerializer.Read(serializationContext, newInstance, reader);
					}
					else
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance of the appropriate derived type based on the xml tag name which is expected to be a class
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">Xml reader positioned at an opening tag</param>
		/// <param name="partition">partition in which the new element is to be created</param>
		/// <returns>a new element instance</returns>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Null arguments throw ArgumentNullException in release builds too; the asserts only
			// add an earlier debug break.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");

			ModelElement result = null;

			// When a failure is already recorded, the input is exhausted, or the reader is not on
			// an element, null is returned and the reader is left where it was.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// The table is built on first use from this call's context and partition, then
				// reused by later calls until Reset.
				if (derivedClasses == null)
					ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClasses != null);

				DomainClassInfo derivedClassInfo = null;
				// A tag missing from the table, or mapped to null, returns null without moving the
				// reader or recording a message.
				if (derivedClasses.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
				{
					// The serializer is cast to PlatformSerializer so that its protected
					// CreateInstance can be called from this class. A serializer of any other type
					// gives null here.
					PlatformSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as PlatformSerializer;
					Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
					result = derivedClassSerializer.CreateInstance(serializationContext, reader, partition);
				}
			}

			return result;
		}

		/// <summary>
		/// Throws System.NotSupportedException 
		/// </summary>
		/// <param name="serializationContext">SerializationContext that contains a list of Exceptions encountered during serialization.</param>
		/// <param name="reader">XmlReader used to access the information to deserialize.</param>
		/// <param name="partition">Partition into which deserialized element should be added.</param>
		/// <returns>New instance of ModelElement.</returns>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// TryCreateInstance calls CreateInstance on the derived class's serializer, never on
			// this one.
			throw new NotSupportedException();
		}

		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);

			// CurrentCulture comparison is case-sensitive, so a tag that differs from the
			// registered one only in letter case finds no entry.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			// Classes are taken from the partition's DomainDataDirectory, so the table reflects
			// the domain model loaded into that store at first use.
			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(Platform.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			// AllDescendants gives the classes below Platform in the domain inheritance tree. Each
			// one with a concrete implementation and a serializer returning a non-empty tag
			// becomes one entry.
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;

			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					Type implementationClass = domainClass.ImplementationClass;
					// Abstract classes cannot be instantiated, so they are left out of this
					// creation table; the moniker table does not apply this filter.
					if (!implementationClass.IsAbstract)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as DomainClassXmlSerializer;

						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// If two derived classes share one tag, Add throws
								// ArgumentException; the assert reports the clash earlier in debug
								// builds.
								Debug.Assert(!derivedClasses.ContainsKey(tagName));
								derivedClasses.Add(tagName, domainClass);
							}
						}
					}
					else
					{
						// nothing to do for abstract classes
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance of the appropriate derived type based on the xml tag name which is expected to be a class
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="reader">Xml reader positioned at an opening tag</param>
		/// <param name="sourceRolePlayer">The source role element</param>
		/// <param name="relDomainClassId">The Id of the DomainClass being monikerized</param>
		/// <param name="partition">partition in which the new element is to be created</param>
		/// <returns>a new Moniker instance</returns>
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
			Moniker result = null;

			// Uses the same guard as TryCreateInstance: a recorded failure, end of input, or a
			// non-element node returns null.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;

				// Built lazily like derivedClasses but keyed by moniker tag names, so a derived
				// class can appear in both tables under different names.
				if (derivedClassMonikers == null)
					ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
				Debug.Assert(derivedClassMonikers != null);

				DomainClassInfo derivedClassInfo = null;
				if (derivedClassMonikers.TryGetValue(localName, out derivedClassInfo) && derivedClassInfo != null)
				{
					PlatformSerializer derivedClassSerializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as PlatformSerializer;
					Debug.Assert(derivedClassSerializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
					// The derived serializer creates the moniker, so the MonikerAttributeName it
					// reads is that serializer's own override.
					result = derivedClassSerializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
			}

			return result;
		}
		/// <summary>
		/// Throws System.NotSupportedException 
		/// </summary>
		/// <param name="serializationContext">SerializationContext that contains a list of Exceptions encountered during serialization.</param>
		/// <param name="reader">XmlReader used to access the information to deserialize.</param>
		/// <param name="sourceRolePlayer">The source role element</param>
		/// <param name="relDomainClassId">The Id of the DomainClass being monikerized</param>
		/// <param name="partition">Partition into which deserialized moniker should be added.</param>
		/// <returns>New instance of Moniker.</returns>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// The reference text comes from the attribute named by MonikerAttributeName, read with
			// sourceRolePlayer as the element argument.
			string typeName = HardwareDescriptionSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// An absent or empty reference records MissingMoniker and returns null, so no moniker
			// is created for that element.
			if (string.IsNullOrEmpty(typeName))
			{
				HardwareDescriptionSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}

			DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
			Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");

			// The relationship serializer builds the moniker from the source role player and the
			// reference text, with Platform as the target class, in the partition's store.
			Moniker monikerInstance = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, Platform.DomainClassId, typeName, partition.Store);

			// Location and, when the reader exposes IXmlLineInfo, the line and column record where
			// the reference was read. A reader without line information leaves those two unset.
			monikerInstance.Location = serializationContext.Location;
			IXmlLineInfo lineInfo = reader as IXmlLineInfo;
			if (lineInfo != null)
			{
				monikerInstance.Line = lineInfo.LineNumber;
				monikerInstance.Column = lineInfo.LinePosition;
			}

			return monikerInstance;
		}

		/// <summary>
		/// Abstract classes are not skipped here, since creating a moniker calls
		/// MonikerizeReference and instantiates no element of the class.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);

			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);

			DomainClassInfo domainClassInfo = domainDataDirectory.GetDomainClass(Platform.DomainClassId);
			Debug.Assert(domainClassInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			ReadOnlyCollection<DomainClassInfo> allDerivedClasses = domainClassInfo.AllDescendants;

			if (allDerivedClasses != null)
			{
				foreach (DomainClassInfo domainClass in allDerivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(domainClass.Id) as DomainClassXmlSerializer;

					if (serializer != null)
					{
						string moniker = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(moniker))
						{
							// If two derived classes share one moniker tag, Add throws
							// ArgumentException; the assert reports it sooner in debug builds.
							Debug.Assert(!derivedClassMonikers.ContainsKey(moniker));
							derivedClassMonikers.Add(moniker, domainClass);
						}
					}
				}
			}
		}

		/// <summary>
		/// Write monikers to derived classes instead of this class
		/// </summary>
		/// <param name="serializationContext">SerializationContext that contains a list of Exceptions encountered during serialization.</param>
		/// <param name="element">ModelElement</param>
		/// <param name="writer">Xml writer instance</param>
		/// <param name="sourceRolePlayer">Source role element of the relationship</param>
		/// <param name="relSerializer">serializer for the parent relationship</param>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			// Nothing is written to the XML. A CannotMonikerizeElement message is recorded in the
			// context instead, so a reference to a Platform cannot be written through this
			// serializer.
			HardwareDescriptionSerializationBehaviorSerializationMessages.CannotMonikerizeElement(serializationContext, "Platform");
		}

		/// <summary>
		/// Throws System.NotSupportedException 
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement instance to serialize</param>
		/// <param name="writer">Xml writer instance</param>
		/// <param name="rootElementSettings">Root element serialization settings</param>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			// Elements are written through the serializer of their own derived class; calling
			// Write on this class always fails.
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Write properties of the element as attributes.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement instance to serialize</param>
		/// <param name="writer">Xml writer instance</param>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// Attributes are written in the same order that ReadPropertiesFromAttributes reads
			// them. Each block is skipped once the shared Result shows a failure.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			Platform modelInstance = element as Platform;

			Debug.Assert(modelInstance != null, "Expecting an instance of Platform");

			string serializedValue;
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.Name;
				if (!serializationContext.Result.Failed)
				{
					// Null or empty strings are omitted. Reading such a file back leaves that
					// property at whatever value the new element already had, rather than setting
					// it to an empty string.
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.VendorName;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "vendorName", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.ProductName;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "productName", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.Description;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.Version;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "version", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.VendorUrl;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "vendorUrl", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.ProductUrl;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "productUrl", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				// Guid is written on every call, even when it equals Guid.Empty, because it is a
				// value type with no empty case to omit. The check after GetString stops the write
				// if that conversion recorded a failure.
				System.Guid valueToSerialize = modelInstance.Guid;
				string serializedValueOfProperty = SerializationUtilities.GetString<System.Guid>(serializationContext, valueToSerialize);
				if (!serializationContext.Result.Failed)
				{
					HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "guid", serializedValueOfProperty);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.UserDescription;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "userDescription", serializedValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				serializedValue = modelInstance.HeaderFile;
				if (!serializationContext.Result.Failed)
				{
					if (!string.IsNullOrEmpty(serializedValue))
						HardwareDescriptionSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "headerFile", serializedValue);
				}
			}
		}

		/// <summary>
		/// Write nested elements
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement instance to serialize</param>
		/// <param name="writer">XmlWriter</param>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			// After the base writes its nested content, the four collections follow in the order
			// variables, inputs, outputs, events. Reading accepts them in any order.
			base.WriteElements(serializationContext, element, writer);

			Platform modelInstance = element as Platform;

			Debug.Assert(modelInstance != null, "Expecting an instance of Platform!");
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, modelInstance, writer);
		}

		/// <summary>
		/// Write nested elements, element-centric serialization only.
		/// </summary>
		/// <param name="serializationContext">SerializationContext</param>
		/// <param name="element">ModelElement instance to serialize</param>
		/// <param name="writer">XmlWriter</param>
		private static void WriteChildElements(SerializationContext serializationContext, Platform element, XmlWriter writer)
		{
			// Links are enumerated, not children, so the exact link type can choose the form. A
			// plain PlatformHasVariables link is written as the Variable element alone (short
			// form). A link of a derived relationship type is written whole by its own serializer,
			// which keeps its extra data.
			ReadOnlyCollection<PlatformHasVariables> hasVariablesLinks = PlatformHasVariables.GetLinksToVariables(element);
			// No wrapper is written for an empty collection; on reading, a missing wrapper is
			// simply never matched.
			if (!serializationContext.Result.Failed && hasVariablesLinks.Count > 0)
			{
				writer.WriteStartElement("variables");
				Type expectedType = typeof(PlatformHasVariables);
				foreach (PlatformHasVariables link in hasVariablesLinks)
				{
					// Breaking out on failure still reaches WriteEndElement, so the wrapper tag is
					// closed and the XML stays well formed.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (link.GetType() != expectedType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						ModelElement childInstance = link.Variable;
						// The serializer is chosen by the child's actual domain class, so a
						// derived Variable writes its own tag and properties.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, childInstance, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Inputs are written the same way under an inputs wrapper: exact PlatformHasInputs
			// links as bare Input elements, and derived links in full.
			ReadOnlyCollection<PlatformHasInputs> hasInputsLinks = PlatformHasInputs.GetLinksToInputs(element);
			if (!serializationContext.Result.Failed && hasInputsLinks.Count > 0)
			{
				writer.WriteStartElement("inputs");
				Type expectedType = typeof(PlatformHasInputs);
				foreach (PlatformHasInputs link in hasInputsLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (link.GetType() != expectedType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						ModelElement childInstance = link.Input;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, childInstance, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Outputs are written the same way under an outputs wrapper, closed even when a
			// failure breaks the loop.
			ReadOnlyCollection<PlatformHasOutputs> hasOutputsLinks = PlatformHasOutputs.GetLinksToOutputs(element);
			if (!serializationContext.Result.Failed && hasOutputsLinks.Count > 0)
			{
				writer.WriteStartElement("outputs");
				Type expectedType = typeof(PlatformHasOutputs);
				foreach (PlatformHasOutputs link in hasOutputsLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (link.GetType() != expectedType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						ModelElement childInstance = link.Output;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, childInstance, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Events are written last under an events wrapper, with the same choice between short
			// and full form.
			ReadOnlyCollection<PlatformHasEvents> hasEventsLinks = PlatformHasEvents.GetLinksToEvents(element);
			if (!serializationContext.Result.Failed && hasEventsLinks.Count > 0)
			{
				writer.WriteStartElement("events");
				Type expectedType = typeof(PlatformHasEvents);
				foreach (PlatformHasEvents link in hasEventsLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (link.GetType() != expectedType)
					{
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(link.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + link.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, link, writer);
					}
					else
					{
						ModelElement childInstance = link.Event;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, childInstance, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Calculates a unique qualified name for an element - used only for creating monikers
		/// </summary>
		/// <param name="directory">serialization directory</param>
		/// <param name="element">model element</param>
		/// <returns>qualified element name</returns>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Platform modelInstance = element as Platform;
			Debug.Assert(modelInstance != null, "Expecting an instance of Platform!");
			// The Guid, not the name, forms the last path segment, so renaming a Platform does not
			// change its qualified name.
			string elementName = SerializationUtilities.GetString<System.Guid>(modelInstance.Guid);
			string ownerMonikerQualifier = null;
			// The owning HardwareDescriptionModel, when set, supplies the prefix through its own
			// serializer's CalculateQualifiedName.
			ModelElement parent = modelInstance.HardwareDescriptionModel as ModelElement;
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				ownerMonikerQualifier = parentSerializer.CalculateQualifiedName(directory, parent);
			}
			// Three shapes follow. No owner, or an empty owner qualifier, gives a slash and the
			// Guid text. An owner qualifier that SimpleMonikerResolver reports as fully qualified
			// is joined to the Guid with one slash. Any other qualifier, for example "model",
			// gives "/model/" followed by the Guid text.
			if (string.IsNullOrEmpty(ownerMonikerQualifier))
			{
				return String.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}", elementName);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(ownerMonikerQualifier))
			{
				return String.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}/{1}", ownerMonikerQualifier, elementName);
			}
			return String.Format(System.Globalization.CultureInfo.CurrentCulture, "/{0}/{1}", ownerMonikerQualifier, elementName);
		}

		/// <summary>
		/// Gets the moniker qualifier to be used for nested monikers
		/// </summary>
		/// <param name="directory">serialization directory</param>
		/// <param name="element">model element</param>
		/// <returns>qualifier</returns>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Platform modelInstance = element as Platform;
			Debug.Assert(modelInstance != null, "Expecting an instance of Platform!");
			// A Platform adds no qualifier of its own: it returns its owner's qualifier, or an
			// empty string when it has no owner.
			ModelElement parent = modelInstance.HardwareDescriptionModel as ModelElement;
			if (parent != null)
			{
				DomainClassXmlSerializer parentSerializer = directory.GetSerializer(parent.GetDomainClass().Id);
				Debug.Assert(parentSerializer != null, "Cannot find serializer for " + parent.GetDomainClass().Name + "!");
				return parentSerializer.GetMonikerQualifier(directory, parent);
			}
			return string.Empty;
		}
		#endregion // Overriden Methods
	}
}

namespace ValraLix.Flow.Datastructures
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Xml;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// DatastructureModelSerializer customizes the XML serializer for DatastructureModelElement.
	/// </summary>
	public class DatastructureModelSerializer : DomainClassXmlSerializer
	{
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		#region Constructors
		/// <summary>
		/// Serializer constructor
		/// </summary>
		public DatastructureModelSerializer()
		{
		}
		#endregion // Constructors

		#region Reset
		public override void Reset()
		{
			base.Reset();
			// Clearing the lookup tables forces them to be rebuilt on next use, so a reset
			// serializer does not keep tag tables built from an earlier directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion // Reset

		#region Overrides
		/// <summary>
		/// XmlTagName - the element is called "datastructureModel"
		/// </summary>
		public override string XmlTagName
		{
			[DebuggerStepThrough]
			get { return "datastructureModel"; }
		}
		/// <summary>
		/// MonikerTagName - the element is called "datastructureModelMoniker"
		/// </summary>
		public override string MonikerTagName
		{
			[DebuggerStepThrough]
			get { return "datastructureModelMoniker"; }
		}
		/// <summary>
		/// MonikerAttributeName - the unique identifier for each ModelRoot instance is stored in the "Id" attribute.
		/// </summary>
		public override string MonikerAttributeName
		{
			[DebuggerStepThrough]
			get { return "Id"; }
		}
		/// <summary>
		/// Reads a ModelRoot element and its rel elements. The caller has positioned the reader on the next element after the closing element
		/// </summary>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			// Read attributes
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// Once the context is marked failed, the children are left unread. The Skip below
			// still moves the reader past the whole element.
			if (!serializationContext.Result.Failed) // We just want to exit if we've failed reading attributes. No need to dig even deeper
			{
				// Now look at whether we have to read anything else deeper inside the element. Note that this may not always
				// be the case. A little later, we can opt to make child element reading optional (with the default being to read
				// what's there
				if (!reader.IsEmptyElement)
				{
					// Look for child elements
					SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read right after the first child is reached and before the
					// known collections, so any extension content must come first inside the
					// element.
					DatastructuresSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);		
					// This loop ends at the closing tag, at EOF, or once reading has failed. Each
					// pass handles what ReadElements accepts and then skips one element it does
					// not know.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						// If ReadElements returns while still on an element, that element was not
						// recognised. Reporting it and skipping it keeps the loop moving; without
						// the Skip the loop would spin forever on the same node.
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							DatastructuresSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// Runs on every path, including a failed attribute read or an empty element, so the
			// reader always ends past this element's closing tag and the caller's loop can go on
			// with the next sibling.
			SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Reads an element's property values from the attributes of the element tag.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			DatastructureModel datastructureModelElement = element as DatastructureModel;
			Debug.Assert(datastructureModelElement != null, "Expecting an instance of DatastructureModel");
			if (!serializationContext.Result.Failed)
			{
				string originalString = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "version");
				if (originalString != null) // We only actually process the attribute if it is present
				{
					int propertyValue;
					// Parse the string
					if (SerializationUtilities.TryGetValue(serializationContext, originalString, out propertyValue))
					{
						// Set the value on the domain model element
						datastructureModelElement.Version = propertyValue;
					}
					else // We could not parse the value, so let the user know that we are ignoring it
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "version", typeof(Int32), originalString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string originalString = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (originalString != null) // We only actually process the attribute if it is present
				{
					string propertyValue;
					// Parse the string
					if (SerializationUtilities.TryGetValue(serializationContext, originalString, out propertyValue))
					{
						// Set the value on the domain model element
						datastructureModelElement.Description = propertyValue;
					}
					else // We could not parse the value, so let the user know that we are ignoring it
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(String), originalString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string originalString = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "guid");
				if (originalString != null) // We only actually process the attribute if it is present
				{
					System.Guid propertyValue;
					// Parse the string
					if (SerializationUtilities.TryGetValue(serializationContext, originalString, out propertyValue))
					{
						// Set the value on the domain model element
						datastructureModelElement.Guid = propertyValue;
					}
					else // We could not parse the value, so let the user know that we are ignoring it
					{
						DatastructuresSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "guid", typeof(System.Guid), originalString);
					}
				}
			}
		}
		/// <summary>
		/// Reads an element's contained elements and attributes from the XmlReader which has been positioned on the starting element.
		/// On exit, the reader must be positioned on the next sibling element (or at EOF if the element does not have any siblings).
		/// </summary>
		protected override void ReadElements(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			base.ReadElements(serializationContext, element, reader);
			DatastructureModel datastructureModelElement = element as DatastructureModel;
			Debug.Assert(datastructureModelElement != null, "Expecting an instance of DatastructureModel!");
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				ReadChildElements(serializationContext, datastructureModelElement, reader);
			}
		}
		/// <summary>
		/// Reads the children elements for element and relationship elements.
		/// </summary>
		private static void ReadChildElements(SerializationContext serializationContext, DatastructureModel element, XmlReader reader)
		{
			// The switch uses continue for each known collection tag and falls to break on any
			// other tag. The method therefore returns on the first unknown element and leaves it
			// for the caller to report.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string elementName = reader.LocalName;
				switch (elementName)
				{
					case "variables":
						// For a self-closing collection tag, SkipToFirstChild would step into
						// whatever follows it. So the empty form is skipped as a whole and only
						// the open form is entered.
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DatastructureModelSerializer.ReadDatastructureModelHasVariablesInstances(serializationContext, element, reader);
							// After the instances loop stops on the collection's closing tag, this
							// Skip moves past it to the next sibling collection.
							SerializationUtilities.Skip(reader);
						}
						else // Skip the whole element if it there's no content
						{
							SerializationUtilities.Skip(reader);
						}
						continue;
					case "outputEvents":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DatastructureModelSerializer.ReadDatastructureModelHasOutputEventsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else // Skip the whole element if it there's no content
						{
							SerializationUtilities.Skip(reader);
						}
						continue;
					case "functions":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DatastructureModelSerializer.ReadDatastructureModelHasFunctionsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else // Skip the whole element if it there's no content
						{
							SerializationUtilities.Skip(reader);
						}
						continue;
					case "records":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DatastructureModelSerializer.ReadDatastructureModelHasRecordsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else // Skip the whole element if it there's no content
						{
							SerializationUtilities.Skip(reader);
						}
						continue;
					case "comments":
						if (!reader.IsEmptyElement)
						{
							SerializationUtilities.SkipToFirstChild(reader);
							DatastructureModelSerializer.ReadDatastructureModelHasCommentsInstances(serializationContext, element, reader);
							SerializationUtilities.Skip(reader);
						}
						else // Skip the whole element if it there's no content
						{
							SerializationUtilities.Skip(reader);
						}
						continue;
				}
				break;
			}
		}
		
		/// <summary>
		/// Reads contained element DatastructureModelHasVariables of type Variable instances
		/// </summary>
		private static void ReadDatastructureModelHasVariablesInstances(SerializationContext serializationContext, DatastructureModel element, XmlReader reader)
		{
			// Each child is first tried as the full element type. If that fails, it is tried as
			// the relationship between the model and the element. If both fail, the child is
			// skipped, so one unknown child never stops the rest.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// The lookup uses the base Variable id. TryCreateInstance on that serializer also
				// accepts derived tags, and then the serializer for the actual domain class does
				// the Read.
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Variable.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Variable!");
				Variable newModelElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Variable;
				if (newModelElement != null)
				{
					// The element joins the Variables collection before its own content is read,
					// so it already has its parent while its serializer reads it.
					element.Variables.Add(newModelElement);
					serializer = serializationContext.Directory.GetSerializer(newModelElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + newModelElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, newModelElement, reader);
				}
				else
				{
					// Creating an instance of the RelElement failed, because either the
					// the element represents a short-form relationship.
					// Try to create a relationship which is not in DomainRelElement format.
					Type domainRelType = typeof(DatastructureModelHasVariables);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DatastructureModelHasVariables.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for DatastructureModelHasVariables!");
					DatastructureModelHasVariables relElement = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DatastructureModelHasVariables;				
					if (relElement != null)
					{
						// A relationship element that has exactly the base link type is reported
						// as being in the wrong form, but it is still read. Link subclasses are
						// accepted without a message.
						if (relElement.GetType() == domainRelType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DatastructureModelHasVariables));
						}
						// The model role is set before the link's own serializer reads the rest.
						// That read only fills in the other end and the link's properties.
						DomainRoleInfo.SetRolePlayer(relElement, DatastructureModelHasVariables.DatastructureModelDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(relElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relElement.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relElement, reader);
					}
					else // Unrecognized domain element
					{
						// Neither the element serializer nor the relationship serializer accepted
						// this tag. It is skipped without a message, unlike the unknown elements
						// handled in Read.
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads contained element DatastructureModelHasOutputEvents of type OutputEvent instances
		/// </summary>
		private static void ReadDatastructureModelHasOutputEventsInstances(SerializationContext serializationContext, DatastructureModel element, XmlReader reader)
		{
			// Same pattern as the Variables reader: try the element, then the relationship form,
			// then skip.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(OutputEvent.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for OutputEvent!");
				OutputEvent newModelElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as OutputEvent;
				if (newModelElement != null)
				{
					element.OutputEvents.Add(newModelElement);
					serializer = serializationContext.Directory.GetSerializer(newModelElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + newModelElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, newModelElement, reader);
				}
				else
				{
					// Creating an instance of the RelElement failed, because either the
					// the element represents a short-form relationship.
					// Try to create a relationship which is not in DomainRelElement format.
					Type domainRelType = typeof(DatastructureModelHasOutputEvents);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DatastructureModelHasOutputEvents.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for DatastructureModelHasOutputEvents!");
					DatastructureModelHasOutputEvents relElement = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DatastructureModelHasOutputEvents;				
					if (relElement != null)
					{
						if (relElement.GetType() == domainRelType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DatastructureModelHasOutputEvents));
						}
						DomainRoleInfo.SetRolePlayer(relElement, DatastructureModelHasOutputEvents.DatastructureModelDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(relElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relElement.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relElement, reader);
					}
					else // Unrecognized domain element
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads contained element DatastructureModelHasFunctions of type Function instances
		/// </summary>
		private static void ReadDatastructureModelHasFunctionsInstances(SerializationContext serializationContext, DatastructureModel element, XmlReader reader)
		{
			// Same pattern as the Variables reader: try the element, then the relationship form,
			// then skip.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Function.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Function!");
				Function newModelElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Function;
				if (newModelElement != null)
				{
					element.Functions.Add(newModelElement);
					serializer = serializationContext.Directory.GetSerializer(newModelElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + newModelElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, newModelElement, reader);
				}
				else
				{
					// Creating an instance of the RelElement failed, because either the
					// the element represents a short-form relationship.
					// Try to create a relationship which is not in DomainRelElement format.
					Type domainRelType = typeof(DatastructureModelHasFunctions);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DatastructureModelHasFunctions.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for DatastructureModelHasFunctions!");
					DatastructureModelHasFunctions relElement = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DatastructureModelHasFunctions;				
					if (relElement != null)
					{
						if (relElement.GetType() == domainRelType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DatastructureModelHasFunctions));
						}
						DomainRoleInfo.SetRolePlayer(relElement, DatastructureModelHasFunctions.DatastructureModelDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(relElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relElement.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relElement, reader);
					}
					else // Unrecognized domain element
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads contained element DatastructureModelHasRecords of type Record instances
		/// </summary>
		private static void ReadDatastructureModelHasRecordsInstances(SerializationContext serializationContext, DatastructureModel element, XmlReader reader)
		{
			// Same pattern as the Variables reader: try the element, then the relationship form,
			// then skip.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Record.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Record!");
				Record newModelElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Record;
				if (newModelElement != null)
				{
					element.Records.Add(newModelElement);
					serializer = serializationContext.Directory.GetSerializer(newModelElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + newModelElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, newModelElement, reader);
				}
				else
				{
					// Creating an instance of the RelElement failed, because either the
					// the element represents a short-form relationship.
					// Try to create a relationship which is not in DomainRelElement format.
					Type domainRelType = typeof(DatastructureModelHasRecords);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DatastructureModelHasRecords.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for DatastructureModelHasRecords!");
					DatastructureModelHasRecords relElement = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DatastructureModelHasRecords;				
					if (relElement != null)
					{
						if (relElement.GetType() == domainRelType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DatastructureModelHasRecords));
						}
						DomainRoleInfo.SetRolePlayer(relElement, DatastructureModelHasRecords.DatastructureModelDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(relElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relElement.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relElement, reader);
					}
					else // Unrecognized domain element
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Reads contained element DatastructureModelHasComments of type Comment instances
		/// </summary>
		private static void ReadDatastructureModelHasCommentsInstances(SerializationContext serializationContext, DatastructureModel element, XmlReader reader)
		{
			// Same pattern as the Variables reader: try the element, then the relationship form,
			// then skip.
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(Comment.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for Comment!");
				Comment newModelElement = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as Comment;
				if (newModelElement != null)
				{
					element.Comments.Add(newModelElement);
					serializer = serializationContext.Directory.GetSerializer(newModelElement.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + newModelElement.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, newModelElement, reader);
				}
				else
				{
					// Creating an instance of the RelElement failed, because either the
					// the element represents a short-form relationship.
					// Try to create a relationship which is not in DomainRelElement format.
					Type domainRelType = typeof(DatastructureModelHasComments);
					DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(DatastructureModelHasComments.DomainClassId) as DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for DatastructureModelHasComments!");
					DatastructureModelHasComments relElement = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as DatastructureModelHasComments;				
					if (relElement != null)
					{
						if (relElement.GetType() == domainRelType)
						{
							DatastructuresSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(DatastructureModelHasComments));
						}
						DomainRoleInfo.SetRolePlayer(relElement, DatastructureModelHasComments.DatastructureModelDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(relElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relElement.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, relElement, reader);
					}
					else // Unrecognized domain element
					{
						SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Creates a model element instance from the xml element the reader is currently positioned on. Return null if the element does not represent
		/// an instance of the correct type. This method may be overridden to handle reading derived types in the meta-model.
		/// </summary>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new ArgumentNullException("partition");
			ModelElement element = null;
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact tag match creates the base type. Any other tag is looked up among the
				// concrete derived classes. A tag matching neither returns null, which tells the
				// caller to try something else.
				if (string.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					element = this.CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built lazily on the first tag that does not match, and then
					// kept until Reset.
					if (derivedClasses == null)
						this.ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					DomainClassInfo derivedDomainClass = null;
					if ((derivedClasses.TryGetValue(localName, out derivedDomainClass)) && (derivedDomainClass != null))
					{
						DatastructureModelSerializer serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as DatastructureModelSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
						// The call goes through the derived serializer so that its own
						// CreateInstance override builds the derived type.
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return element;
		}
		/// <summary>
		/// Creates an instance of the correct type and returns it.
		/// </summary>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			// Get the attribute value of the "Id" attribute
			string originalString = reader.GetAttribute("Id");

			Guid id;
			try
			{
				// Check that the attribute string is not null or empty
				if (string.IsNullOrEmpty(originalString))
				{
					// Generate a new guid id for the element id. The user will get a serialization message in the
					// task list and the error list that there is no forward reference for this moniker (which explains
					// why we have generated a new id for this element). 
					id = Guid.NewGuid();
					// A missing or empty Id never stops the load. A fresh Guid is used and a
					// message is recorded. Any reference in the file to the old Id will then fail
					// to resolve.
					DatastructuresSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// Invalid Guid text throws. The catch blocks below turn that into a
					// serialization message, and the method returns null.
					id = new Guid(originalString);
				}

				return new DatastructureModel(partition, new PropertyAssignment(ElementFactory.IdPropertyAssignment, id));
			}
			// Parsing the guid string can result in exception. Handle these exceptions and log a deserialization error.
			catch (ArgumentNullException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), originalString);
			}
			catch (FormatException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), originalString);
			}
			catch (OverflowException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), originalString);
			}

			// Reached only after one of the catch blocks has logged the bad Id. Returning null
			// makes the caller treat this element as one it does not recognise.
			return null;
		}
		
		/// <summary>
		/// Constructs a look-up table for tag names of all derived classes. 
		/// </summary>
		/// <param name="serializationContext">Context to store intermediate state and common data</param>
		/// <param name="domainDataDirectory">Directory that provides DomainClassInfo instances</param>
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null); // Call this only once
			// The keys use the same culture-sensitive comparison as the base-tag check in
			// TryCreateInstance, so both lookups agree on what counts as a match.
			derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(DatastructureModel.DomainClassId);
			Debug.Assert(baseClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> descendants = baseClass.AllDescendants;
			if (descendants != null)
			{
				foreach (DomainClassInfo derivedClass in descendants)
				{
					Type type = derivedClass.ImplementationClass;
					// Abstract descendants are left out because no instance can be created for
					// their tag.
					if (!type.IsAbstract)
					{
						// No need to go further for checking whether an element represents a concrete entity or relationship or not.
						// Our derived serializers already do that for us in the TryCreateInstance call below.
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
						if (serializer != null)
						{
							string tagName = serializer.XmlTagName;
							if (!string.IsNullOrEmpty(tagName))
							{
								// Two derived serializers with the same tag would make Add throw
								// here. The assertion catches this earlier in debug builds.
								Debug.Assert(!this.derivedClasses.ContainsKey(tagName));
								this.derivedClasses.Add(tagName, derivedClass);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// This static method constructs a moniker from the xml element contained in the reader. The reader should be positioned on
		/// a moniker tag name. If it is not, this method will return null. Note that a moniker cannot be type of itself, so it is not possible to 
		/// use derived serializers here.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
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
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				DatastructureModelSerializer serializer = null; // Cache this if it is a derived serializer
				string localName = reader.LocalName;
				// Moniker tags are matched the same way as element tags: the exact base name
				// first, then the table of derived moniker names.
				if (string.Compare(localName, this.MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = this.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Try to instantiate a serializer we haven't instantiated before
					if (derivedClassMonikers == null)
						this.ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					DomainClassInfo derivedDomainClass = null;
					if ((derivedClassMonikers.TryGetValue(localName, out derivedDomainClass)) && (derivedDomainClass != null))
					{
						serializer = serializationContext.Directory.GetSerializer(derivedDomainClass.Id) as DatastructureModelSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedDomainClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// This static method constructs a moniker from the xml element contained in the reader 
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, System.Xml.XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			string idContents = DatastructuresSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A reference with no Id gets a message and returns null. Unlike an element, it gets
			// no generated Guid, because a new Guid could point to nothing.
			if (string.IsNullOrEmpty(idContents))
			{
				DatastructuresSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			try
			{
				Guid id = new Guid(idContents);
				// Normalize to common format
				idContents = id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
				Moniker moniker = new Moniker(new MonikerKey(idContents, relDomainClassId, DatastructureModel.DomainClassId, partition.Store), partition.Store);
				// The file location, and the line and column when the reader provides them, are
				// stored so that an unresolved reference can be reported where it occurs.
				moniker.Location = serializationContext.Location;
				IXmlLineInfo lineInfo = reader as IXmlLineInfo;
				if ((lineInfo != null))
				{
					moniker.Line = lineInfo.LineNumber;
					moniker.Column = lineInfo.LinePosition;
				}
				return moniker;
			}
			// Parsing the guid string can result in exception. Handle these exceptions and log a deserialization error.
			catch (FormatException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idContents);
				return null;
			}
			catch (OverflowException)
			{
				DatastructuresSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), idContents);
				return null;
			}
		}
		
		/// <summary>
		/// Constructs a look-up table for moniker names of all derived classes. 
		/// </summary>
		/// <param name="serializationContext">Context to store intermediate state and common data</param>
		/// <param name="domainDataDirectory">Directory that provides DomainClassInfo instances</param>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null); // Call this only once
			derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo baseClass = domainDataDirectory.GetDomainClass(DatastructureModel.DomainClassId);
			Debug.Assert(baseClass != null, "Cannot find DomainClassInfo for ModelRoot!");
			// Unlike the element table, this one also includes abstract descendants. A reference
			// can name an abstract type even though no instance can be created from its tag.
			System.Collections.ObjectModel.ReadOnlyCollection<DomainClassInfo> derivedClasses = baseClass.AllDescendants;
			if (derivedClasses != null)
			{
				foreach (DomainClassInfo derivedClass in derivedClasses)
				{
					DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id);
					if (serializer != null)
					{
						string tagName = serializer.MonikerTagName;
						if (!string.IsNullOrEmpty(tagName))
						{
							Debug.Assert(!this.derivedClassMonikers.ContainsKey(tagName));
							this.derivedClassMonikers.Add(tagName, derivedClass);
						}
					}
				}
			}
		}
		/// <summary>
		/// Serialize an element to the current moniker location. Restore the original location on exit.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new ArgumentNullException("relSerializer");
			// The moniker Id is the element's Guid in "D" format, which is the same text
			// CreateMonikerInstance normalises to on read.
			string qualifiedName = this.CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!string.IsNullOrEmpty(qualifiedName));
			writer.WriteStartElement(this.MonikerTagName);
			DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, qualifiedName);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Write an element out to XML.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new ArgumentNullException("writer");
                
			// Start writing out the element
			if ((rootElementSettings != null) && !string.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
	
			if ((rootElementSettings != null) && (rootElementSettings.Version != null))
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
		
			// Write out the ID for the element 
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			
			// Write out other properties
			this.WritePropertiesAsAttributes(serializationContext, element, writer);
			
			// Write out any extensions
			if ((rootElementSettings != null) && !serializationContext.Result.Failed)
			{				
				// Write out any extensions
				DatastructuresSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

		   if (!serializationContext.Result.Failed)
				{
				// The end tag below is written even after a failure, so the output stays well
				// formed.
				this.WriteElements(serializationContext, element, writer);
			}

				writer.WriteEndElement();
		}
		/// <summary>
		///  Serialize the properties on this element as attributes.
		/// </summary>
		protected override void WritePropertiesAsAttributes(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WritePropertiesAsAttributes(serializationContext, element, writer);

			DatastructureModel datastructureModelElement = element as DatastructureModel;
			Debug.Assert(datastructureModelElement != null, "Expecting an instance of DatastructureModel");
			if (!serializationContext.Result.Failed)
			{
				int propertyValue = datastructureModelElement.Version;
				// Convert propertyValue to string
                string propertyString = SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// Version 1 counts as the default and is left out unless the context asks for
					// defaults. On read, a missing attribute leaves the property as it is.
					if (serializationContext.WriteOptionalPropertiesWithDefaultValue ||
						string.CompareOrdinal(propertyString, "1") != 0)
					{
						DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "version", propertyString);
					}
				}
			}
			if (!serializationContext.Result.Failed)
			{
				string propertyValue = datastructureModelElement.Description;
				if (!serializationContext.Result.Failed)
				{
					// A null or empty description writes no attribute, so an empty description
					// reads back as whatever the property holds when the attribute is absent.
					if (!string.IsNullOrEmpty(propertyValue))
					DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", propertyValue);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				System.Guid propertyValue = datastructureModelElement.Guid;
				// Convert propertyValue to string
                string propertyString = SerializationUtilities.GetString(serializationContext, propertyValue);
				if (!serializationContext.Result.Failed)
				{
					// The guid is always written, even when it has a default value.
					DatastructuresSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "guid", propertyString);
				}
			}
		}
		/// <summary>
		/// Writes an element's contained elements 
		/// </summary>
		protected override void WriteElements(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			DatastructureModel datastructureModelElement = element as DatastructureModel;
			Debug.Assert(datastructureModelElement != null, "Expecting an instance of DatastructureModel!");

			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, datastructureModelElement, writer);
		}
		/// <summary>
		/// Write the child elements contained within this element.
		/// </summary>
		private static void WriteChildElements(SerializationContext serializationContext, DatastructureModel element, XmlWriter writer)
		{
			// Write out outgoing embedded relationships
			System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasVariables> variableLinks = DatastructureModelHasVariables.GetLinksToVariables(element);
			// A collection with no links writes no wrapper tag at all. The reader handles a
			// missing wrapper, and it also handles an empty one.
			if (!serializationContext.Result.Failed && variableLinks.Count > 0)
			{
				writer.WriteStartElement("variables");
				Type outgoingType = typeof(DatastructureModelHasVariables);
				foreach (DatastructureModelHasVariables outgoingElement in variableLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// A link of exactly the base type is written in the short form, which is just
					// the target element. A link subclass is written through its own serializer,
					// so its extra properties are kept. On read, the link form is what the
					// relationship fallback accepts.
					if (outgoingElement.GetType() != outgoingType)
					{
						// Find a serializer for links with custom types
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(outgoingElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + outgoingElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, outgoingElement, writer);
					}
					else
					{
						ModelElement targetElement = outgoingElement.Variable;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, targetElement, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Write out outgoing embedded relationships
			System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasOutputEvents> outputEventLinks = DatastructureModelHasOutputEvents.GetLinksToOutputEvents(element);
			// Same short-form and link-subclass choice as for variables.
			if (!serializationContext.Result.Failed && outputEventLinks.Count > 0)
			{
				writer.WriteStartElement("outputEvents");
				Type outgoingType = typeof(DatastructureModelHasOutputEvents);
				foreach (DatastructureModelHasOutputEvents outgoingElement in outputEventLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (outgoingElement.GetType() != outgoingType)
					{
						// Find a serializer for links with custom types
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(outgoingElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + outgoingElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, outgoingElement, writer);
					}
					else
					{
						ModelElement targetElement = outgoingElement.OutputEvent;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, targetElement, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Write out outgoing embedded relationships
			System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasFunctions> functionLinks = DatastructureModelHasFunctions.GetLinksToFunctions(element);
			// Same short-form and link-subclass choice as for variables.
			if (!serializationContext.Result.Failed && functionLinks.Count > 0)
			{
				writer.WriteStartElement("functions");
				Type outgoingType = typeof(DatastructureModelHasFunctions);
				foreach (DatastructureModelHasFunctions outgoingElement in functionLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (outgoingElement.GetType() != outgoingType)
					{
						// Find a serializer for links with custom types
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(outgoingElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + outgoingElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, outgoingElement, writer);
					}
					else
					{
						ModelElement targetElement = outgoingElement.Function;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, targetElement, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Write out outgoing embedded relationships
			System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasRecords> recordLinks = DatastructureModelHasRecords.GetLinksToRecords(element);
			// Same short-form and link-subclass choice as for variables.
			if (!serializationContext.Result.Failed && recordLinks.Count > 0)
			{
				writer.WriteStartElement("records");
				Type outgoingType = typeof(DatastructureModelHasRecords);
				foreach (DatastructureModelHasRecords outgoingElement in recordLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (outgoingElement.GetType() != outgoingType)
					{
						// Find a serializer for links with custom types
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(outgoingElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + outgoingElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, outgoingElement, writer);
					}
					else
					{
						ModelElement targetElement = outgoingElement.Record;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, targetElement, writer);
					}
				}
				writer.WriteEndElement();
			}
			// Write out outgoing embedded relationships
			System.Collections.ObjectModel.ReadOnlyCollection<DatastructureModelHasComments> commentLinks = DatastructureModelHasComments.GetLinksToComments(element);
			// Same short-form and link-subclass choice as for variables.
			if (!serializationContext.Result.Failed && commentLinks.Count > 0)
			{
				writer.WriteStartElement("comments");
				Type outgoingType = typeof(DatastructureModelHasComments);
				foreach (DatastructureModelHasComments outgoingElement in commentLinks)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					if (outgoingElement.GetType() != outgoingType)
					{
						// Find a serializer for links with custom types
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(outgoingElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + outgoingElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, outgoingElement, writer);
					}
					else
					{
						ModelElement targetElement = outgoingElement.Comment;
						DomainClassXmlSerializer serializer = serializationContext.Directory.GetSerializer(targetElement.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + targetElement.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, targetElement, writer);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Each model element needs a unique identifier.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			DatastructureModel datastructureModelElement = element as DatastructureModel;
			Debug.Assert(datastructureModelElement != null, "Expecting an instance of DatastructureModel!");
			// The Guid alone makes the name unique, so GetMonikerQualifier returns an empty
			// string.
			return datastructureModelElement.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}
			
		/// <summary>
		/// No qualifier needed. Qualified names are scoped in the GUID.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new ArgumentNullException("element");
			return string.Empty;
		}
		#endregion // Overrides
	}
}

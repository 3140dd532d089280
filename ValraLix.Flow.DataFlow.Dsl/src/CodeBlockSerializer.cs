/*
 * Reads and writes the XML form of CodeBlock model elements. A block is a "codeBlock" element with
 * Id, name and description attributes and optional "inputs" and "outputs" wrappers, and a
 * reference to a block is a "codeBlockMoniker" element that carries the block's Guid in an Id
 * attribute. When reading, TryCreateInstance picks the class from the tag and creates the element
 * with its Id, then Read fills in attributes, extensions and child fields. Two tag lookup tables
 * for descendant classes are built lazily on first use and cleared by Reset. Nearly every step
 * first checks serializationContext.Result.Failed, so once an error is recorded the remaining work
 * is skipped.
 */
#pragma warning disable 219, 162
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ValraLix.Flow.DataFlow
{
	#region CodeBlockSerializer
	/// <summary>
	/// Serializes and deserializes XML into ModelElements using custom logic.
	/// </summary>
	public partial class CodeBlockSerializer : TransformationBaseSerializer
	{
		#region Construction

		/// <summary>
		/// Creates a new instance of CodeBlockSerializer.
		/// </summary>
		public CodeBlockSerializer()
		{
		}

		#endregion

		#region Lookup table for descendants

		/// <summary>
		/// Maps the XmlTagName of each concrete descendant class of CodeBlock that has a serializer
		/// to its DomainClassInfo. It stays null until TryCreateInstance meets a tag other than
		/// "codeBlock", and it is then built once and reused.
		/// </summary>
		private Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClasses; // See method TryCreateInstance
		/// <summary>
		/// Same idea as derivedClasses but keyed by MonikerTagName. It is built lazily by
		/// TryCreateMonikerInstance and also includes abstract descendants.
		/// </summary>
		private Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo> derivedClassMonikers; // See method TryCreateMonikerInstance

		/// <summary>
		/// Resets the serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			// Clearing both tables makes the next lookup rebuild them from whatever directory and
			// domain data the serializer is used with next.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}
		#endregion

		#region Extensions accessed from TryCreateInstance and TryCreateMonikerInstance
		/// <summary>
		/// Returns the element name used to identify this class in Xml. 
		/// </summary>
		public override string XmlTagName { [DebuggerStepThrough] get { return "codeBlock"; } }
				
		/// <summary>
		/// Returns the element name, used to identify a moniker to instances of this class. 
		/// </summary>
		public override string MonikerTagName { [DebuggerStepThrough] get { return "codeBlockMoniker"; } }

		/// <summary>
		/// Returns the name of the attribute that identifies a moniker to this instance.
		/// If no attribute name is supplied, then the moniker is provided through the DomainId attribute.
		/// </summary>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return "Id"; } }

		#endregion

		#region 'Read' methods
		/// <summary>
		/// Reads an XmlReader and sets the properties, relationships and extensions of the corresponding element using standard serialization.
		/// At the end of Read, the reader is moved to the end tag of the element.
		/// </summary>
		/// <remarks>
		/// Read expects the reader to be on the start tag of an ElementType.
		/// At the beginning of Read, tests that reader is on a start tag.
		/// Reads the attributes.
		/// If the start tag is not also an end tag, tests that the next node is an element, not whitespace or end of file.
		/// If the next node is an element, calls ReadElements (which reads the child nodes).
		/// Calls SerializationContext.ReportErrors at strategic places (which will throw an exception if the user resolves an error as 'stop' or 'restart').
		/// Finally it reads past the EndElement tag.
		/// </remarks>
		public override void Read(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// Each argument is checked twice: the assert stops a debug build at the call site, and
			// the throw still rejects null in release builds.
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");

			// Attributes must be read while the reader is still on the start tag, before any move
			// into the children.
			this.ReadPropertiesFromAttributes(serializationContext, element, reader);
			if (!serializationContext.Result.Failed)
			{
				// An empty element such as <codeBlock Id="..."/> has no children, so control goes
				// straight to the final Skip.
				if (!reader.IsEmptyElement)
				{
					Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
					// Extensions are read before the ordinary child elements, so in the XML they
					// must come first after the start tag.
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);
					// ReadElements consumes the children it recognises and stops at the first one
					// it does not. That element is reported and skipped, and the loop gives
					// ReadElements another try. For children inputs, foo, outputs: inputs is read,
					// foo is reported and skipped, then outputs is read.
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
					{
						this.ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
						{
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
						}
					}
				}
			}
			// The final Skip moves the reader past this element, whether it was empty, fully read
			// or abandoned after a failure, so the caller continues at the next sibling.
			Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
		}
		/// <summary>
		/// Called by the custom serialization logic to set properties from xml attributes.
		/// </summary>
		protected override void ReadPropertiesFromAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base class reads its own attributes first. Then only name and description are
			// handled here.
			base.ReadPropertiesFromAttributes(serializationContext, element, reader);
			// The cast uses as, so an element of the wrong type becomes null and is caught only by
			// the debug assert.
			CodeBlock instance = element as CodeBlock;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of CodeBlock");
		
			#region Read attribute name
			if (!serializationContext.Result.Failed)
			{
				// ReadAttribute gives null when the attribute is absent, and Name then keeps its
				// default value.
				string attValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "name");
				if (attValue != null)
				{	
					string value;
					// A value that fails conversion produces only the IgnoredPropertyValue message
					// and not a hard failure, so the reading of later attributes and children goes
					// on.
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, attValue, out value))
					{
						instance.Name = value;
					}
					else
					{
						// The attribute exists, but the value is not a valid. Log a warning and leave the property with the default value.
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "name", typeof(string), attValue);
					}
				}
			}
			#endregion
		
			#region Read attribute description
			if (!serializationContext.Result.Failed)
			{
				// Follows the same pattern as name. An absent description leaves the default, and
				// an unconvertible one is reported and ignored.
				string attValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, element, reader, "description");
				if (attValue != null)
				{	
					string value;
					if (Microsoft.VisualStudio.Modeling.SerializationUtilities.TryGetValue(serializationContext, attValue, out value))
					{
						instance.Description = value;
					}
					else
					{
						// The attribute exists, but the value is not a valid. Log a warning and leave the property with the default value.
						DataFlowSerializationBehaviorSerializationMessages.IgnoredPropertyValue(serializationContext, reader, "description", typeof(string), attValue);
					}
				}
			}
			#endregion
		}
	
		/// <summary>
		/// Called by the custom serialization logic to read child elements
		/// </summary>
		protected override void ReadElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlReader reader)
		{
			// The base class reads its children first, so any child elements it owns must appear
			// before inputs and outputs in the XML.
			base.ReadElements(serializationContext, element, reader);
			CodeBlock instance = element as CodeBlock;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of CodeBlock!");
			// ReadChildElements is entered only when the reader is positioned on an element. End
			// tags and end of file are left to Read.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
				ReadChildElements(serializationContext, instance, reader);

		}
		/// <summary>
		/// Reads "inputs" and "outputs" wrappers in any order and any number of times. A second
		/// "inputs" wrapper simply adds more fields to the same Inputs collection. It returns on
		/// the first other tag without consuming it, leaving the reader there so Read can report
		/// that element.
		/// </summary>
		private static void ReadChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, CodeBlock element, System.Xml.XmlReader reader)
		{
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				switch (localName)
				{
				case "inputs":
					// An empty <inputs/> holds nothing, so it is just skipped.
					if (!reader.IsEmptyElement)
					{
						// This steps into the wrapper, reads its entries, then skips past the
						// wrapper's end tag so the loop resumes on the next sibling.
						Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadCodeBlockHasInputsInstances(serializationContext, element, reader);
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				case "outputs":
					if (!reader.IsEmptyElement)
					{
						Microsoft.VisualStudio.Modeling.SerializationUtilities.SkipToFirstChild(reader);
						ReadCodeBlockHasOutputsInstances(serializationContext, element, reader);
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
					else
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					break;
				// An unknown tag ends the loop without moving the reader.
				default:
					return;
				}
			}
		}
		/// <summary>
		/// Each child of "inputs" takes one of two forms. The short form is the input field element
		/// itself; the long form is an explicit CodeBlockHasInputs link element. The short form is
		/// tried first, the long form second, and anything else is skipped.
		/// </summary>
		private static void ReadCodeBlockHasInputsInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, CodeBlock element, System.Xml.XmlReader reader)
		{
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				// The serializer for the base field class is used here. Its TryCreateInstance also
				// recognises tags of derived field classes and returns null for any other tag.
				serializer = serializationContext.Directory.GetSerializer(CodeBlockInputField.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for CodeBlockInputField!");
				CodeBlockInputField childInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as CodeBlockInputField;
				if (childInstance != null)
				{
					// The field is added to Inputs before its own Read, so it is already attached
					// to this block while its attributes and children are read.
					element.Inputs.Add(childInstance);
					// The serializer is looked up again by the created instance's actual class,
					// because TryCreateInstance may have returned a derived field type.
					serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, childInstance, reader);
				}
				else
				{
					Type validRelType = typeof(CodeBlockHasInputs);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CodeBlockHasInputs.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for CodeBlockHasInputs!");
					// The long form is tried only after the short form failed to create a field.
					CodeBlockHasInputs childLinkInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CodeBlockHasInputs;
					if (childLinkInstance != null)
					{
						// A link of exactly CodeBlockHasInputs could have been written in short
						// form, so a warning is logged. The link is still read normally. Derived
						// link types pass without a message.
						if (childLinkInstance.GetType() == validRelType)
						{
							// Explicit class inheritance
							DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CodeBlockHasInputs));
						}
						// This block is set as the link's CodeBlock role player before the link's
						// Read runs, so the link is attached to this block while it is read.
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(childLinkInstance, CodeBlockHasInputs.CodeBlockDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(childLinkInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + childLinkInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, childLinkInstance, reader);
					}
					else
					{
						// A child that is neither a field nor a link is skipped here without a
						// message, and the loop moves on to the next child.
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Mirrors ReadCodeBlockHasInputsInstances for the "outputs" wrapper, using
		/// CodeBlockOutputField, the Outputs collection and CodeBlockHasOutputs links.
		/// </summary>
		private static void ReadCodeBlockHasOutputsInstances(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, CodeBlock element, System.Xml.XmlReader reader)
		{
			Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
			while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				serializer = serializationContext.Directory.GetSerializer(CodeBlockOutputField.DomainClassId);
				Debug.Assert(serializer != null, "Cannot find serializer for CodeBlockOutputField!");
				CodeBlockOutputField childInstance = serializer.TryCreateInstance(serializationContext, reader, element.Partition) as CodeBlockOutputField;
				if (childInstance != null)
				{
					// As with inputs, the field joins Outputs before its own Read.
					element.Outputs.Add(childInstance);
					serializer = serializationContext.Directory.GetSerializer(childInstance.GetDomainClass().Id);
					Debug.Assert(serializer != null, "Cannot find serializer for " + childInstance.GetDomainClass().Name + "!");
					serializer.Read(serializationContext, childInstance, reader);
				}
				else
				{
					Type validRelType = typeof(CodeBlockHasOutputs);
					Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(CodeBlockHasOutputs.DomainClassId) as Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer;
					Debug.Assert(relSerializer != null, "Cannot find serializer for CodeBlockHasOutputs!");
					CodeBlockHasOutputs childLinkInstance = relSerializer.TryCreateInstance(serializationContext, reader, element.Partition) as CodeBlockHasOutputs;
					if (childLinkInstance != null)
					{
						// A link of exactly CodeBlockHasOutputs earns the short-form warning;
						// derived link types do not.
						if (childLinkInstance.GetType() == validRelType)
						{
							// Explicit class inheritance
							DataFlowSerializationBehaviorSerializationMessages.ExpectingShortFormRelationship(serializationContext, reader, typeof(CodeBlockHasOutputs));
						}
						Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(childLinkInstance, CodeBlockHasOutputs.CodeBlockDomainRoleId, element);
						serializer = serializationContext.Directory.GetSerializer(childLinkInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + childLinkInstance.GetDomainClass().Name + "!");
						serializer.Read(serializationContext, childLinkInstance, reader);
					}
					else
					{
						// Unrecognised children of "outputs" are skipped silently.
						Microsoft.VisualStudio.Modeling.SerializationUtilities.Skip(reader);
					}
				}
			}
		}
		/// <summary>
		/// Checks the reader and returns a ModelElement or null
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.ModelElement TryCreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");

			Microsoft.VisualStudio.Modeling.ModelElement instance = null;
			// The method returns null when a failure is already recorded, at end of file, or when
			// the reader is not on an element. Callers such as the child readers rely on that null
			// to try the next option.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// The comparison is an exact, culture-sensitive match of the tag name against
				// "codeBlock".
				if (String.Compare(localName, this.XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					instance = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					// The table is built on the first non-matching tag and reused for all later
					// calls until Reset.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClasses != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					// A tag that names no concrete descendant gives null, with no message and
					// without moving the reader.
					if (derivedClasses.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The derived class's serializer must itself derive from
						// CodeBlockSerializer for this cast to succeed. It then creates the
						// instance of the derived type.
						CodeBlockSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CodeBlockSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						instance = serializer.CreateInstance(serializationContext, reader, partition);
					}
				}
			}
			return instance;
		}
		/// <summary>
		/// Creates an instance of a class. Derived serializer must override this method
		/// if the class implementation is not public or has internal constructors.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.ModelElement CreateInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Reads the Id attribute directly from the start tag, without going through the
			// serialization helper.
			string idStr = reader.GetAttribute("Id");
			Guid id;
			Microsoft.VisualStudio.Modeling.ModelElement instance;
			try
			{
				// A missing or empty Id does not stop loading: a fresh Guid is made and a
				// MissingId message is logged. Monikers that referenced the old identity cannot
				// match the new one.
				if (String.IsNullOrEmpty(idStr))
				{
					id = Guid.NewGuid();
					DataFlowSerializationBehaviorSerializationMessages.MissingId(serializationContext, reader, id);
				}
				else
				{
					// A malformed Id such as "abc" makes the Guid constructor throw
					// FormatException. The catch below reports InvalidPropertyValue and returns
					// null.
					id = new Guid(idStr);
				}
				// The Id is applied at construction through PropertyAssignment, so the element
				// keeps the identity from the file that monikers and CalculateQualifiedName use.
				instance = new CodeBlock(partition,
					new Microsoft.VisualStudio.Modeling.PropertyAssignment(Microsoft.VisualStudio.Modeling.ElementFactory.IdPropertyAssignment, id));
			}
			catch (System.ArgumentNullException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr);
				// A null result makes callers treat the element as unrecognised, as in the child
				// readers, which then try the link form or skip it.
				instance = null;
			}
			catch (System.FormatException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr);
				instance = null;
			}
			catch (System.OverflowException)
			{
				DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, "Id", typeof(System.Guid), idStr);
				instance = null;
			}
			return instance;
		}
		/// <summary>
		/// Walks every descendant of CodeBlock and records the tag name for each class that is not
		/// abstract, has a serializer and has a non-empty XmlTagName. Abstract classes are left out
		/// because CreateInstance could not build them.
		/// </summary>
		private void ConstructDerivedClassesLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClasses == null);
			// Uses the same culture-sensitive comparison as the direct tag check in
			// TryCreateInstance.
			derivedClasses = new Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo baseInfo = domainDataDirectory.GetDomainClass(CodeBlock.DomainClassId);
			Debug.Assert(baseInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerived = baseInfo.AllDescendants;
			if (allDerived != null)
			{	
				Type implementationClass;
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
				string xmlTagName;
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedInfo in allDerived)
				{
					implementationClass = derivedInfo.ImplementationClass;
					if (!implementationClass.IsAbstract)
					{
						serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
						if (serializer != null)
						{
							xmlTagName = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(xmlTagName))
							{
								Debug.Assert(!derivedClasses.ContainsKey(xmlTagName));
								// Dictionary.Add throws ArgumentException if two descendants share
								// a tag name; the assert above flags the same case earlier in
								// debug builds.
								derivedClasses.Add(xmlTagName, derivedInfo);
							}
						}
					}
				}
			}
		}
		#endregion
	
		#region 'Monikers' methods
		/// <summary>
		/// Checks the reader and returns a moniker or null
		/// </summary>
		public override Microsoft.VisualStudio.Modeling.Moniker TryCreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null) throw new System.ArgumentNullException("reader");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			Debug.Assert(partition != null);
			if (partition == null) throw new System.ArgumentNullException("partition");
			
			Microsoft.VisualStudio.Modeling.Moniker moniker = null;

			// As with TryCreateInstance, the method returns null on a recorded failure, at end of
			// file, or when the reader is not on an element.
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == System.Xml.XmlNodeType.Element)
			{
				string localName = reader.LocalName;
				// An exact, culture-sensitive match against "codeBlockMoniker".
				if (String.Compare(localName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					// Built lazily once and kept until Reset.
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);
					Debug.Assert(derivedClassMonikers != null);
					Microsoft.VisualStudio.Modeling.DomainClassInfo derivedClass = null;
					if (derivedClassMonikers.TryGetValue(localName, out derivedClass) && derivedClass != null)
					{
						// The derived serializer creates a moniker whose key names its own class,
						// rather than CodeBlock.
						CodeBlockSerializer serializer = serializationContext.Directory.GetSerializer(derivedClass.Id) as CodeBlockSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClass.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
				}
			}
			return moniker;
		}
		/// <summary>
		/// If a ModelElement can be referenced, by identity, in another sub-model, then this method will create the moniker from the information in the Xml.
		/// </summary>
		protected override Microsoft.VisualStudio.Modeling.Moniker CreateMonikerInstance(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, System.Xml.XmlReader reader, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Guid relDomainClassId, Microsoft.VisualStudio.Modeling.Partition partition)
		{
			// Reads the Id attribute through the helper, passing the source role player as the
			// element that owns the reference.
			string monikerAttribValue = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A missing or empty Id yields a MissingMoniker message and no moniker, so this
			// reference is dropped.
			if (String.IsNullOrEmpty(monikerAttribValue))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				try
				{
					// Parsing and re-formatting normalises the text. For example,
					// "{0F8FAD5B-D9CB-469F-A165-70867728950E}" becomes
					// "0f8fad5b-d9cb-469f-a165-70867728950e", the same lowercase hyphenated form
					// CalculateQualifiedName writes. Differently spelled Ids for one Guid
					// therefore give the same key.
					Guid guid = new Guid(monikerAttribValue);
					monikerAttribValue = guid.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
					// The key combines the normalised Id, the relationship class, the CodeBlock
					// class and the store.
					Microsoft.VisualStudio.Modeling.Moniker moniker = new Microsoft.VisualStudio.Modeling.Moniker(new Microsoft.VisualStudio.Modeling.MonikerKey(monikerAttribValue, relDomainClassId, CodeBlock.DomainClassId, partition.Store), partition.Store);
					// The file location and, when the reader supplies it, the line and column are
					// stored on the moniker. This records where in the file the reference was
					// read.
					moniker.Location = serializationContext.Location;
					System.Xml.IXmlLineInfo lineInfo = reader as System.Xml.IXmlLineInfo;
					if (lineInfo != null)
					{
						moniker.Line = lineInfo.LineNumber;
						moniker.Column = lineInfo.LinePosition;
					}
					return moniker;
				}
				catch (System.FormatException)
				{
					// A malformed or out-of-range Guid is reported as an invalid value for the Id
					// attribute, and null is returned.
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttribValue);
					return null;
				}
				catch (System.OverflowException)
				{
					DataFlowSerializationBehaviorSerializationMessages.InvalidPropertyValue(serializationContext, reader, MonikerAttributeName, typeof(System.Guid), monikerAttribValue);
					return null;
				}
			}
		}
		/// <summary>
		/// Builds the moniker tag table from every descendant of CodeBlock that has a serializer
		/// with a non-empty MonikerTagName. Unlike the instance table, abstract classes are not
		/// filtered out, because a moniker is created here without instantiating the element.
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(derivedClassMonikers == null);
			derivedClassMonikers = new Dictionary<string, Microsoft.VisualStudio.Modeling.DomainClassInfo>(StringComparer.CurrentCulture);
			Microsoft.VisualStudio.Modeling.DomainClassInfo baseInfo = domainDataDirectory.GetDomainClass(CodeBlock.DomainClassId);
			Debug.Assert(baseInfo != null, "Cannot find DomainClassInfo for ModelRoot!");
			System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.VisualStudio.Modeling.DomainClassInfo> allDerived = baseInfo.AllDescendants;
			if (allDerived != null)
			{	
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
				string xmlTagName;
				foreach (Microsoft.VisualStudio.Modeling.DomainClassInfo derivedInfo in allDerived)
				{
					serializer = serializationContext.Directory.GetSerializer(derivedInfo.Id);
					if (serializer != null)
					{
						xmlTagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(xmlTagName))
						{
							Debug.Assert(!derivedClassMonikers.ContainsKey(xmlTagName));
							// Duplicate moniker tag names make Add throw, just as in the instance
							// table.
							derivedClassMonikers.Add(xmlTagName, derivedInfo);
						}
					}
				}
			}
		}
		#endregion
	
		#region 'Write' methods
		/// <summary>
		/// Called by the custom serialization logic to write out a moniker. If an element can be referenced, by identity, in another sub-model, then this method will serialize the information needed to create a moniker to the element
		/// </summary>
		public override void WriteMoniker(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.ModelElement sourceRolePlayer, Microsoft.VisualStudio.Modeling.DomainRelationshipXmlSerializer relSerializer)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");
			Debug.Assert(sourceRolePlayer != null);
			if (sourceRolePlayer == null) throw new System.ArgumentNullException("sourceRolePlayer");
			Debug.Assert(relSerializer != null);
			if (relSerializer == null) throw new System.ArgumentNullException("relSerializer");
			
			// The qualified name is the block's Id in "D" format, the same form
			// CreateMonikerInstance normalises to when reading.
			string monikerAttribValue = CalculateQualifiedName(serializationContext.Directory, element);
			Debug.Assert(!String.IsNullOrEmpty(monikerAttribValue));
			// The output is a single empty element such as <codeBlockMoniker Id="..."/>, with no
			// children.
			writer.WriteStartElement(MonikerTagName);
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, monikerAttribValue);
			writer.WriteEndElement();
		}
		/// <summary>
		/// Writes the Xml for an instance of a ModelElement
		/// </summary>
		public override void Write(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer, Microsoft.VisualStudio.Modeling.RootElementSettings rootElementSettings)
		{
			Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new System.ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null) throw new System.ArgumentNullException("writer");
		
			// With a target namespace, the element is written in that namespace and the domain
			// model namespace declarations are added to it. When rootElementSettings is null, a
			// plain element without them is written.
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);
				Microsoft.VisualStudio.Modeling.SerializationUtilities.WriteDomainModelNamespaces(serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				writer.WriteStartElement(this.XmlTagName);
			}
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));
			
			// The Id is always written, in "D" format, and it is the attribute CreateInstance
			// reads back.
			writer.WriteAttributeString("Id", element.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only when rootElementSettings is supplied, whereas Read looks
			// for them on every element.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}
			// Attributes must all be written before any child element, since XmlWriter allows no
			// attributes after child content begins.
			if (!serializationContext.Result.Failed)
			{		
				WriteElements(serializationContext, element, writer);
			}
			// The end tag is written even after a failure, keeping the writer's element nesting
			// balanced.
			writer.WriteEndElement();
		}
		/// <summary>
		/// Called by the custom serialization logic to write out properties as attributes
		/// </summary>
		protected override void WritePropertiesAsAttributes(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			// The base class's attributes come first, then name and description.
			base.WritePropertiesAsAttributes(serializationContext, element, writer);
			CodeBlock instance = element as CodeBlock;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of CodeBlock");
			string value;
			if (!serializationContext.Result.Failed)
			{
				value = instance.Name;
				if (!serializationContext.Result.Failed)
				{
					// A null or empty value is not written at all. On reading, an absent attribute
					// leaves the property at its default, so an empty name comes back as the
					// default value.
					if (!String.IsNullOrEmpty(value))
						DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "name", value);
				}
			}
			if (!serializationContext.Result.Failed)
			{
				value = instance.Description;
				if (!serializationContext.Result.Failed)
				{
					if (!String.IsNullOrEmpty(value))
						DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, "description", value);
				}
			}
		}
	
		/// <summary>
		/// Called by the custom serialization logic to write child elements
		/// </summary>
		protected override void WriteElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, Microsoft.VisualStudio.Modeling.ModelElement element, System.Xml.XmlWriter writer)
		{
			base.WriteElements(serializationContext, element, writer);
			CodeBlock instance = element as CodeBlock;
			System.Diagnostics.Debug.Assert(instance != null, "Expecting an instance of CodeBlock!");
			if (!serializationContext.Result.Failed)
				WriteChildElements(serializationContext, instance, writer);
		}
		/// <summary>
		/// Writes the children that ReadChildElements expects. Each "inputs" or "outputs" wrapper
		/// is emitted only when there is at least one link. Links of exactly the base relationship
		/// type are written in short form, as the field element itself, and derived link types in
		/// long form through the link's own serializer.
		/// </summary>
		private static void WriteChildElements(Microsoft.VisualStudio.Modeling.SerializationContext serializationContext, CodeBlock element, System.Xml.XmlWriter writer)
		{
			#region CodeBlockHasInputss
			System.Collections.ObjectModel.ReadOnlyCollection<CodeBlockHasInputs> inputss = CodeBlockHasInputs.GetLinksToInputs(element);
			Type CodeBlockHasInputsType;
			// With zero links no wrapper is written, and on reading the block simply has no
			// "inputs" element.
			if (!serializationContext.Result.Failed && inputss.Count > 0)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
				Microsoft.VisualStudio.Modeling.ModelElement child;
				writer.WriteStartElement("inputs");
				CodeBlockHasInputsType = typeof(CodeBlockHasInputs);
				foreach (CodeBlockHasInputs relInstance in inputss)
				{
					// On failure the loop stops early, but the wrapper is still closed below.
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Only a link of a derived type needs the long form, because its extra type is
					// lost if only the field is written. This matches the reader, which warns when
					// it finds a long-form link of exactly the base type.
					if (relInstance.GetType() != CodeBlockHasInputsType)
					{
						serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, relInstance, writer);
					}
					else
					{
						// In short form the field at the other end of the link is serialized, and
						// its own serializer is chosen by its actual class.
						child = relInstance.CodeBlockInputField;
						serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, child, writer);
					}
				}
				writer.WriteEndElement();
			}
			#endregion
			#region CodeBlockHasOutputss
			// Mirrors the inputs section for "outputs", using CodeBlockHasOutputs links and their
			// CodeBlockOutputField ends.
			System.Collections.ObjectModel.ReadOnlyCollection<CodeBlockHasOutputs> outputss = CodeBlockHasOutputs.GetLinksToOutputs(element);
			Type CodeBlockHasOutputsType;
			if (!serializationContext.Result.Failed && outputss.Count > 0)
			{
				Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer serializer;
				Microsoft.VisualStudio.Modeling.ModelElement child;
				writer.WriteStartElement("outputs");
				CodeBlockHasOutputsType = typeof(CodeBlockHasOutputs);
				foreach (CodeBlockHasOutputs relInstance in outputss)
				{
					if (serializationContext.Result.Failed)
					{
						break;
					}
					// Derived output link types are written in long form; exact
					// CodeBlockHasOutputs links are written as the output field itself.
					if (relInstance.GetType() != CodeBlockHasOutputsType)
					{
						serializer = serializationContext.Directory.GetSerializer(relInstance.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + relInstance.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, relInstance, writer);
					}
					else
					{
						child = relInstance.CodeBlockOutputField;
						serializer = serializationContext.Directory.GetSerializer(child.GetDomainClass().Id);
						Debug.Assert(serializer != null, "Cannot find serializer for " + child.GetDomainClass().Name + "!");
						serializer.Write(serializationContext, child, writer);
					}
				}
				// Closes the "outputs" wrapper, including when the loop stopped early on failure.
				writer.WriteEndElement();
			}
			#endregion
		}
		#endregion
	
		#region Methods that must be implemented in a derived class

		/// <summary>
		/// Calculates the Xml used to reference another element. This method is called when an element is serialized as:
		/// 1) An attribute where the type attribute of <typeref /> is set to "StoreMonker", "ModelMoniker", "CustomMoniker".
		/// 1) An element <moniker /> when the type attribute of <typeref /> is set to "DomainIdMonker"
		/// If used in an attribute, the serialization logic will XmlEncode the results and strip disallowed chars out.
		/// </summary>
		public override string CalculateQualifiedName(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			
			CodeBlock instance = element as CodeBlock;
			Debug.Assert(instance != null, "Expecting an instance of CodeBlock!");
			// Returns the Id in hyphenated "D" form, lowercase. The culture passed does not change
			// how a Guid is formatted, so the text is the same on every machine.
			return instance.Id.ToString("D", System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Returns the moniker qualifier, which is empty for this class.
		/// If used in an attribute, the serialization logic will XmlEncode the results and strip disallowed chars out.
		/// </summary>
		public override string GetMonikerQualifier(Microsoft.VisualStudio.Modeling.DomainXmlSerializerDirectory directory, Microsoft.VisualStudio.Modeling.ModelElement element)
		{
			Debug.Assert(directory != null);
			if (directory == null) throw new System.ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null) throw new System.ArgumentNullException("element");
			// An empty qualifier means a reference to a block depends only on its Id.
			return string.Empty;
		}
		#endregion
	}
	#endregion
}

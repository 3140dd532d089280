using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace ValraLix.Flow.DataFlow
{
	#region CodeBlockOutputFieldSerializer
	/// <summary>
	/// Serializer implementation for CodeBlockOutputField.
	/// </summary>
	public  class CodeBlockOutputFieldSerializer : CodeBlockFieldBaseSerializer
	{
		#region Member variables and constructors
		private Dictionary<string, DomainClassInfo> derivedClasses;
		private Dictionary<string, DomainClassInfo> derivedClassMonikers;

		/// <summary>
		/// CodeBlockOutputFieldSerializer Constructor
		/// </summary>
		public CodeBlockOutputFieldSerializer()
		{
		}
		#endregion

		#region Serializer overrides
		/// <summary>
		/// Resets the serializer.
		/// </summary>
		public override void Reset()
		{
			base.Reset ();

			// Both lookup tables are cleared so that the next load rebuilds them against the
			// current directory.
			this.derivedClasses = null;
			this.derivedClassMonikers = null;
		}

		#region CodeBlockOutputFieldSerializer Properties
		/// <summary>
		/// Specifies the tag name of the xml element.
		/// </summary>
		public override string XmlTagName { [DebuggerStepThrough] get { return "codeBlockOutputField"; } }

		/// <summary>
		/// Specifies the tag name of the xml element if this instance is a moniker.
		/// </summary>
		public override string MonikerTagName { [DebuggerStepThrough] get { return "codeBlockOutputFieldMoniker"; } }

		/// <summary>
		/// Specifies the name of the attribute holding the serialized moniker
		/// </summary>
		public override string MonikerAttributeName { [DebuggerStepThrough] get { return "name"; } }
		#endregion

		#region CodeBlockOutputFieldSerializer instantiation methods
		/// <summary>
		/// CodeBlockOutputFieldSerializer implementation.
		/// </summary>
		/// <see cref="Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.Read"/>
		public override void Read(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			#region Validate parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			#endregion

			// Read attributes and properties.
			ReadPropertiesFromAttributes(serializationContext, element, reader);

			// Continue if we are not already in a failed state.
			if (!serializationContext.Result.Failed)
			{
				// If this is not an empty element then we have work to do
				if (!reader.IsEmptyElement)
				{
					// Read till first child
					SerializationUtilities.SkipToFirstChild(reader);

					// Read extensions
					DataFlowSerializationHelper.Instance.ReadExtensions(serializationContext, element, reader);

					// Read our elements
					while (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
					{
						// ReadElements consumes the child elements it recognises; anything still
						// on an element afterwards is unknown to this class.
						ReadElements(serializationContext, element, reader);
						if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
						{
							// Unknown children are reported and skipped rather than failing the
							// load, so files with extra content still open.
							DataFlowSerializationBehaviorSerializationMessages.UnexpectedXmlElement(serializationContext, reader);
							// Skipping advances the reader, which is what lets the surrounding
							// loop make progress and end.
							SerializationUtilities.Skip(reader);
						}
					}
				}
			}

			// skip to end of element
			SerializationUtilities.Skip(reader);
		}

		/// <summary>
		/// CodeBlockOutputFieldSerializer implementation.
		/// </summary>
		/// <see cref="Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.TryCreateInstance"/>
		public override ModelElement TryCreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			#region Validate parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(reader != null);
			if (reader == null)
				throw new ArgumentNullException("reader");
			Debug.Assert(partition != null);
			if (partition == null)
				throw new ArgumentNullException("partition");
			#endregion

			// Initialize return variable
			ModelElement element = null;

			// Only create an instance if we are still successful so far
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Initialize variables
				string tagName = reader.LocalName;

				// Check whether we can create an instance with our serializer
				if (String.Compare(tagName, XmlTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create instance
					element = CreateInstance(serializationContext, reader, partition);
				}
				else
				{
					#region Search for right serializer by looking for XmlTagName in derived classes of this DomainClass
					// The table is built lazily on first use and kept until Reset, since the set
					// of descendant classes does not change during one load.
					if (derivedClasses == null)
						ConstructDerivedClassesLookupTable(serializationContext, partition.DomainDataDirectory);

					// Make sure we have a derivedClasses by now
					Debug.Assert(derivedClasses != null);

					// Try getting the right type for TagName.
					DomainClassInfo derivedClassInfo = null;
					// Tags not matched here and not found among descendants leave element null,
					// which lets the caller try other serializers instead of failing.
					if (derivedClasses.TryGetValue(tagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// Get serializer for derived class and try to create instance
						CodeBlockOutputFieldSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as CodeBlockOutputFieldSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						// The derived serializer's CreateInstance is called directly rather than
						// its TryCreateInstance, because the tag has already been matched and a
						// second lookup would only repeat the work.
						element = serializer.CreateInstance(serializationContext, reader, partition);
					}
					#endregion
				}
			}

			// Return created element
			return element;
		}

		/// <summary>
		/// CodeBlockOutputFieldSerializer implementation.
		/// </summary>
		/// <seealso cref="Microsoft.VisualStudio.Modeling.DomainClassXmlSerializer.CreateInstance"/>
		protected override ModelElement CreateInstance(SerializationContext serializationContext, XmlReader reader, Partition partition)
		{
			return new CodeBlockOutputField(partition);
		}
		#endregion

		// constructs table of derived classes
		#region Private ConstructDerivedClassesLookupTable
		private void ConstructDerivedClassesLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClasses == null);
			this.derivedClasses = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(CodeBlockOutputField.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Get all descendants
			ReadOnlyCollection<DomainClassInfo> derivedClasses = classInfo.AllDescendants;
			if (derivedClasses != null)
			{
				// Add each to table
				Type implClass;
				DomainClassXmlSerializer serializer;
				string xmlTagName;
				foreach (DomainClassInfo derivedClassInfo in derivedClasses)
				{
					// Check only for non-abstract classes
					implClass = derivedClassInfo.ImplementationClass;
					// Abstract descendants cannot be instantiated, so their tags are kept out of
					// the table and never map to a creatable class.
					if (!implClass.IsAbstract)
					{
						serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
						if (serializer != null)
						{
							xmlTagName = serializer.XmlTagName;
							if (!String.IsNullOrEmpty(xmlTagName))
							{
								// Two descendants sharing a tag would make the lookup ambiguous,
								// and Add would throw on the duplicate key in any build.
								Debug.Assert(!this.derivedClasses.ContainsKey(xmlTagName));
								this.derivedClasses.Add(xmlTagName, derivedClassInfo);
							}
						}
					}
				}
			}
		}
		#endregion
		#endregion
		
		#region Monikerize methods
		#region TryCreateMonikerInstance
		/// <summary>
		/// Injection method called by the framework to create the moniker instances.
		/// </summary>
		public override Moniker TryCreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			#region Validate parameters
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
			#endregion

			// Initialize return variable
			Moniker moniker = null;

			// Only create an instance if we are still successful so far
			if (!serializationContext.Result.Failed && !reader.EOF && reader.NodeType == XmlNodeType.Element)
			{
				// Initialize variables
				string tagName = reader.LocalName;

				// Check whether we can create an instance with our serializer
				if (String.Compare(tagName, MonikerTagName, StringComparison.CurrentCulture) == 0)
				{
					// Create instance
					moniker = CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
				}
				else
				{
					#region Search for right serializer by looking for MonikerTag in derived classes of this DomainClass
					if (derivedClassMonikers == null)
						ConstructDerivedClassMonikersLookupTable(serializationContext, partition.DomainDataDirectory);

					// Make sure we have a derivedClassMonikers by now
					Debug.Assert(derivedClassMonikers != null);

					// Try getting the right type for TagName.
					DomainClassInfo derivedClassInfo = null;
					if (derivedClassMonikers.TryGetValue(tagName, out derivedClassInfo) && derivedClassInfo != null)
					{
						// Get serializer for derived class and try to create instance
						CodeBlockOutputFieldSerializer serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id) as CodeBlockOutputFieldSerializer;
						Debug.Assert(serializer != null, "Cannot find serializer for " + derivedClassInfo.Name + "!");
						moniker = serializer.CreateMonikerInstance(serializationContext, reader, sourceRolePlayer, relDomainClassId, partition);
					}
					#endregion
				}
			}

			// Return created moniker
			return moniker;
		}
		#endregion
		
		#region CreateMonikerInstance
		/// <summary>
		/// Injection to allow moniker instances of the handled type to be created.
		/// </summary>
		protected override Moniker CreateMonikerInstance(SerializationContext serializationContext, XmlReader reader, ModelElement sourceRolePlayer, Guid relDomainClassId, Partition partition)
		{
			// Get moniker from attribute
			string monikerString = DataFlowSerializationHelper.Instance.ReadAttribute(serializationContext, sourceRolePlayer, reader, MonikerAttributeName);
			// A moniker without its name attribute cannot be resolved, so a message is recorded
			// and null is returned instead of a moniker.
			if (String.IsNullOrEmpty(monikerString))
			{
				DataFlowSerializationBehaviorSerializationMessages.MissingMoniker(serializationContext, reader, MonikerAttributeName);
				return null;
			}
			else
			{
				// Create appropriate moniker for the handled domain class
				DomainRelationshipXmlSerializer relSerializer = serializationContext.Directory.GetSerializer(relDomainClassId) as DomainRelationshipXmlSerializer;
				Debug.Assert(relSerializer != null, "Cannot find serializer for DomainRelationship with Id " + relDomainClassId + "!");
				// The relationship's serializer builds the moniker, so how the name string is
				// resolved is decided by the relationship, not by this class.
				Moniker createdMoniker = relSerializer.MonikerizeReference(serializationContext, sourceRolePlayer, CodeBlockOutputField.DomainClassId, monikerString, partition.Store);
				createdMoniker.Location = serializationContext.Location;
				// Line and column are recorded only when the reader tracks them, so that an
				// unresolved reference can be reported at its place in the file.
				IXmlLineInfo info = reader as IXmlLineInfo;
				if (info != null)
				{
					createdMoniker.Line = info.LineNumber;
					createdMoniker.Column = info.LinePosition;
				}
				return createdMoniker;
			}
		}
		#endregion

		#region Private ConstructDerivedClassMonikersLookupTable
		/// <summary>
		/// Constructs hashtable of Monikers for derived classes
		/// </summary>
		private void ConstructDerivedClassMonikersLookupTable(SerializationContext serializationContext, DomainDataDirectory domainDataDirectory)
		{
			Debug.Assert(this.derivedClassMonikers == null);
			this.derivedClassMonikers = new Dictionary<string, DomainClassInfo>(StringComparer.CurrentCulture);
			DomainClassInfo classInfo = domainDataDirectory.GetDomainClass(CodeBlockOutputField.DomainClassId);
			Debug.Assert(classInfo != null, "Cannot find DomainClassInfo for ModelRoot!");

			// Get all descendants
			ReadOnlyCollection<DomainClassInfo> derivedClasses = classInfo.AllDescendants;
			if (derivedClasses != null)
			{
				// Add each to table
				DomainClassXmlSerializer serializer;
				string monikerTagName;
				// Unlike the element table, abstract classes are included here, because a
				// reference may name an element through an abstract type's moniker tag.
				foreach (DomainClassInfo derivedClassInfo in derivedClasses)
				{
					serializer = serializationContext.Directory.GetSerializer(derivedClassInfo.Id);
					if (serializer != null)
					{
						monikerTagName = serializer.MonikerTagName;
						if (!String.IsNullOrEmpty(monikerTagName))
						{
							// Duplicate moniker tags would make the reference type ambiguous, and
							// Add throws on a duplicate key.
							Debug.Assert(!derivedClassMonikers.ContainsKey(monikerTagName));
							derivedClassMonikers.Add(monikerTagName, derivedClassInfo);
						}
					}
				}
			}
		}
		#endregion

		#region WriteMoniker
		/// <summary>
		/// Implements writing a moniker.
		/// </summary>
		public override void WriteMoniker(SerializationContext serializationContext, ModelElement element, XmlWriter writer, ModelElement sourceRolePlayer, DomainRelationshipXmlSerializer relSerializer)
		{
			#region Validate parameters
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
			#endregion

			// The reference string comes from the relationship serializer, which keeps it in the
			// same form that MonikerizeReference reads back on load.
			string moniker = relSerializer.SerializeReference(serializationContext, sourceRolePlayer, element);
			Debug.Assert(!String.IsNullOrEmpty(moniker));

			// Write one tag for one instance
			writer.WriteStartElement(MonikerTagName);

			// Write qualified name in attribute
			DataFlowSerializationHelper.Instance.WriteAttributeString(serializationContext, element, writer, MonikerAttributeName, moniker);

			// Done
			writer.WriteEndElement();
		}
		#endregion
		#endregion
		
		#region Write methods
		/// <summary>
		/// Implementation of the Write method.
		/// </summary>
		public override void Write(SerializationContext serializationContext, ModelElement element, XmlWriter writer, RootElementSettings rootElementSettings)
		{
			#region Validate parameters
			Debug.Assert(serializationContext != null);
			if (serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			Debug.Assert(writer != null);
			if (writer == null)
				throw new ArgumentNullException("writer");
			#endregion

			// Write start element
			if (rootElementSettings != null && !String.IsNullOrEmpty(rootElementSettings.SchemaTargetNamespace))
			{
				// Part of full model serialization
				// Note: Nested model serialization should not occur
				writer.WriteStartElement(this.XmlTagName, rootElementSettings.SchemaTargetNamespace);

				// Also write all root xml namespaces
				SerializationUtilities.WriteDomainModelNamespaces(
					serializationContext.Directory, writer, rootElementSettings.SchemaTargetNamespace);
			}
			else
			{
				// Piecemeal serialization
				writer.WriteStartElement(this.XmlTagName);
			}

			// Write the version attribute when a version is given
			if (rootElementSettings != null && rootElementSettings.Version != null)
				writer.WriteAttributeString("dslVersion", rootElementSettings.Version.ToString(4));

			// This handles properties and unknown attributes.
			WritePropertiesAsAttributes(serializationContext, element, writer);
			// Extensions are written only during full-model serialization, when root settings are
			// given, and not for piecemeal output.
			if (rootElementSettings != null && !serializationContext.Result.Failed)
			{
				DataFlowSerializationHelper.Instance.WriteExtensions(serializationContext, element, writer);
			}

			// And anything else that isn't an attribute.
			if (!serializationContext.Result.Failed)
			{
				// Child elements are skipped once a failure is recorded, but the end tag below is
				// always written so the XML stays well formed.
				this.WriteElements(serializationContext, element, writer);
			}

			// End element
			writer.WriteEndElement();
		}
		#endregion

		#region CalculateQualifiedName & GetMonikerQualifier methods
		/// <summary>
		/// Calculates the qualified name of the given model element.
		/// </summary>
		public override string CalculateQualifiedName(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion

			// Prepare the element name
			CodeBlockOutputField field = element as CodeBlockOutputField;
			Debug.Assert(field != null, "Expecting an instance of CodeBlockOutputField!");
			string fieldName = field.Name;

			// Prepare the qualifier
			string qualifier = null;
			// The owning block's own serializer supplies the qualifier, so the field's name
			// follows however that block class names itself.
			ModelElement codeBlock = field.CodeBlock;
			if (codeBlock != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(codeBlock.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + codeBlock.GetDomainClass().Name + "!");
				qualifier = serializer.CalculateQualifiedName(directory, codeBlock);
			}

			// Prepare the full qualified name
			if (String.IsNullOrEmpty(qualifier))
			{
				// With no owning block, or a block whose qualifier is empty, the name is rooted at
				// the field alone, e.g. field "Out1" gives "/Out1".
				return String.Format(CultureInfo.CurrentCulture, "/{0}", fieldName);
			}
			else if (SimpleMonikerResolver.IsFullyQualified(qualifier))
			{
				// A qualifier that SimpleMonikerResolver reports as fully qualified already
				// carries its own leading form, so only "/" and the field name are appended, e.g.
				// "/Block1" and "Out1" give "/Block1/Out1".
				return String.Format(CultureInfo.CurrentCulture, "{0}/{1}", qualifier, fieldName);
			}
			else
			{
				// A relative qualifier gets a leading slash so the result is always rooted, e.g.
				// "Block1" and "Out1" give "/Block1/Out1".
				return String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", qualifier, fieldName);
			}
		}

		/// <summary>
		/// Gets the qualifier used as part of the qualified name for the given model element.
		/// </summary>
		public override string GetMonikerQualifier(DomainXmlSerializerDirectory directory, ModelElement element)
		{
			#region Validate parameters
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			Debug.Assert(element != null);
			if (element == null)
				throw new ArgumentNullException("element");
			#endregion
			// Retrieve qualifier from the code block
			CodeBlockOutputField field = element as CodeBlockOutputField;
			Debug.Assert(field != null, "Expecting an instance of CodeBlockOutputField!");
			ModelElement codeBlock = field.CodeBlock;
			if (codeBlock != null)
			{
				DomainClassXmlSerializer serializer = directory.GetSerializer(codeBlock.GetDomainClass().Id);
				Debug.Assert(serializer != null, "Cannot find serializer for " + codeBlock.GetDomainClass().Name + "!");
				// Delegates to the block's serializer so that the qualifier and the qualified name
				// are derived from the same source.
				return serializer.GetMonikerQualifier(directory, codeBlock);
			}
			else
			{
				// A field without an owning block has an empty qualifier, matching the rooted
				// "/name" form built by CalculateQualifiedName.
				return String.Empty;
			}
		}
		#endregion
	}
	#endregion
}

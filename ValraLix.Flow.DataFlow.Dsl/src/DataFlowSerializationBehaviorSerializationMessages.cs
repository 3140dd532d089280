using System;
using System.Globalization;
using System.Resources;
using System.Xml;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// This class contains the localizable resources for this package.
	/// </summary>
	public static class DataFlowSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// The resource manager for this assembly.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public static ResourceManager ResourceManager
		{
			// All messages in this class come from the domain model's single shared resource
			// manager, so the keys below must exist in that model's resources.
			[System.Diagnostics.DebuggerStepThrough]
			get { return global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager; }
		}

		/// <summary>
		/// Schema associated with a namespaces is ambiguous. Schemas must uniquely 
		/// associate with a namespace.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="targetNamespace">Target namespace</param>
		/// <param name="schemaPath">SchemaPath</param>
		public static void AmbiguousSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace, string schemaPath)
		{
			// Every reporter below follows the same pattern: a debug assert for early detection,
			// then an exception so release builds also reject bad arguments.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			// Null and empty namespaces are both rejected, and both raise ArgumentNullException.
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(targetNamespace));
			if(String.IsNullOrEmpty(targetNamespace))
				throw new ArgumentNullException("targetNamespace");		
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(schemaPath));
			if(String.IsNullOrEmpty(schemaPath))
				throw new ArgumentNullException("schemaPath");
		
			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousSchema"), 
					targetNamespace, 
					schemaPath
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Child element matches the property name and the type name, but the child element
		/// in the document must match the specified relationship type, not the target role.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="relationshipType">RelationshipType for role.</param>
		public static void ExpectingFullFormRelationship(SerializationContext serializationContext, XmlReader reader, System.Type relationshipType)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			// Raised when the element reached by a role must be written in full relationship form;
			// the reader's current element name and the relationship type name fill the message.
			System.Diagnostics.Debug.Assert(relationshipType != null);
			if(relationshipType == null)
				throw new ArgumentNullException("relationshipType");
		
			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingFullFormRelationship"), 
					reader.Name, 
					relationshipType.Name
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Element matches the property name and the type name, but the element
		/// in the document must match the relationship type.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="relationshipType">RelationshipType for role.</param>		
		public static void ExpectingShortFormRelationship(SerializationContext serializationContext, XmlReader reader, System.Type relationshipType)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			System.Diagnostics.Debug.Assert(relationshipType != null);
			if(relationshipType == null)
				throw new ArgumentNullException("relationshipType");
		
			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingShortFormRelationship"), 
					relationshipType.Name
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// The property value must be Type value.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="propertyName">Property name</param>
		/// <param name="propertyType">Property type</param>
		/// <param name="value">The value</param>
		public static void IgnoredPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, System.Type propertyType, string value)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			System.Diagnostics.Debug.Assert(propertyType != null);
			if(propertyType == null)
				throw new ArgumentNullException("propertyType");		
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(propertyName));
			if(String.IsNullOrEmpty(propertyName))
				throw new ArgumentNullException("propertyName");
		
			// A null value is shown as the literal text "<null>", so the message always has
			// something to print in place of the value.
			if (value == null)
				value = "<null>";

			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("IgnoredPropertyValue"), 
					value, 
					propertyName, 
					propertyType.Name
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Id is missing on element being deserialized. New Id will be generated
		/// for the element being deserialized.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="newId">The newly generated Id</param>
		public static void MissingId(SerializationContext serializationContext, XmlReader reader, Guid newId)
		{
			// The caller has already generated the replacement Id; this only reports it, for
			// example as "3f2504e0-4f89-11d3-9a0c-0305e82c3301" in the "D" hyphenated format.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");
		
			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MissingId"), 
					newId.ToString("D", CultureInfo.CurrentCulture)
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Moniker refers to an active element. The active element will be reused.
		/// </summary>
		/// <param name="serializationResult">The SerializationResult</param>
		/// <param name="moniker">Moniker reference</param>
		public static void MonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			// Overload that takes a SerializationResult: the location, line and column come from
			// the moniker itself rather than from a reader.
			System.Diagnostics.Debug.Assert(serializationResult != null);
			if(serializationResult == null)
				throw new ArgumentNullException("serializationResult");
			System.Diagnostics.Debug.Assert(moniker != null);
			if(moniker == null)
				throw new ArgumentNullException("moniker");

			// Warning
			SerializationUtilities.AddMessage(	serializationResult,
				moniker.Location,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MonikerResolvedToDuplicateLink"), 
					moniker.MonikerName
				),
				moniker.Line,
				moniker.Column,
				new KeyValuePair<string, object>[] {} );
			
		}

		/// <summary>
		/// No schema is associated with the namespace.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="targetNamespace">Target namespace</param>
		public static void NoSchema(SerializationContext serializationContext, XmlReader reader, string targetNamespace)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			// An empty namespace is rejected as well as a null one.
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(targetNamespace));
			if(String.IsNullOrEmpty(targetNamespace))
				throw new ArgumentNullException("targetNamespace");
		
			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("NoSchema"), 
					targetNamespace
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Schema validation generated a warning.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="message">Message from schema validation.</param>
		public static void SchemaValidationError(SerializationContext serializationContext, XmlReader reader, string message)
		{
			// The summary says warning, and the message is indeed recorded at Warning level
			// despite the method name.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			// The validator's text is used verbatim, with no resource lookup and no formatting.
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(message));
			if(String.IsNullOrEmpty(message))
				throw new ArgumentNullException("message");
		
			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				message,			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Unexpected XmlElement encountered. Element is ignored.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		public static void UnexpectedXmlElement(SerializationContext serializationContext, XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");
		
			// Warning
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Warning,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("UnexpectedXmlElement"), 
					reader.Name
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Multiple elements cannot be resolved to a moniker. Moniker ignored.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="moniker">Moniker involved.</param>
		/// <param name="element1">Element Involved in ambiguity.</param>
		/// <param name="element2">Element Involved in ambiguity.</param>
		public static void AmbiguousMoniker(SerializationContext serializationContext, string moniker, ModelElement element1, ModelElement element2)
		{
			// All four arguments are required because both competing elements are named in the
			// message.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(moniker != null);
			if(moniker == null)
				throw new ArgumentNullException("moniker");
			System.Diagnostics.Debug.Assert(element1 != null);
			if(element1 == null)
				throw new ArgumentNullException("element1");
			System.Diagnostics.Debug.Assert(element2 != null);
			if(element2 == null)
				throw new ArgumentNullException("element2");
		
			// Error			
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Error,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousMoniker"), 
					moniker, 
					SerializationUtilities.GetElementName(element1), 
					SerializationUtilities.GetElementName(element2)
				),
				null,
				new KeyValuePair<string, object>[] {});
			
		}

		/// <summary>
		/// Cannot convert name of ModelElement to moniker.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="domainClassName">Name of ModelElement.</param>
		public static void CannotMonikerizeElement(SerializationContext serializationContext, string domainClassName)
		{
			// Written into serializationContext.Result rather than the context, so the message
			// ends up in the same list that load and save callers inspect.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(domainClassName));
			if(String.IsNullOrEmpty(domainClassName))
				throw new ArgumentNullException("domainClassName");
		
			// Error
			SerializationUtilities.AddMessage(	serializationContext.Result,
				null,
				SerializationMessageKind.Error,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("CannotMonikerizeElement"), 
					domainClassName
				),
				0,
				0,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Ignored relationship because the source or target were not loaded.
		/// </summary>
		/// <param name="serializationContext">The serialization context.</param>
		/// <param name="reader">XmlReader being processed when called.</param>
		/// <param name="relationshipType">Relationship Type</param>
		public static void DanglingRelationship(SerializationContext serializationContext, XmlReader reader, string relationshipType)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(relationshipType));
			if(String.IsNullOrEmpty(relationshipType))
				throw new ArgumentNullException("relationshipType");
		
			// Error
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Error,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("DanglingRelationship"), 
					relationshipType
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Invalid value for required, simple property.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="propertyName">Property name</param>
		/// <param name="propertyType">Property type</param>
		/// <param name="value">Value that failed to convert</param>
		public static void InvalidPropertyValue(SerializationContext serializationContext, XmlReader reader, string propertyName, System.Type propertyType, string value)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			System.Diagnostics.Debug.Assert(propertyType != null);
			if(propertyType == null)
				throw new ArgumentNullException("propertyType");		
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(propertyName));
			if(String.IsNullOrEmpty(propertyName))
				throw new ArgumentNullException("propertyName");
		
			// As in IgnoredPropertyValue, a null value prints as "<null>"; unlike that method this
			// one is an error, because the property is required.
			if (value == null)
				value = "<null>";

			// Error
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Error,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("InvalidPropertyValue"), 
					value, 
					propertyName, 
					propertyType.Name
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Moniker to a model element is missing.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="monikerAttributeName">Name of moniker attribute.</param>
		public static void MissingMoniker(SerializationContext serializationContext, XmlReader reader, string monikerAttributeName)
		{
			// Reports a reference element that lacks the named moniker attribute.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(monikerAttributeName));
			if(String.IsNullOrEmpty(monikerAttributeName))
				throw new ArgumentNullException("monikerAttributeName");
		
			// Error
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Error,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("MissingMoniker"), 
					monikerAttributeName
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}

		/// <summary>
		/// Unable to find a ModelElement with the specified Moniker or id. An Id always uniquely identifies a correcponding ModelElement
		/// while a Moniker may not.
		/// </summary>
		/// <param name="serializationResult">The SerializationResult</param>
		/// <param name="moniker">Moniker reference</param>
		public static void UnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			// The moniker carries the file location, line and column captured when it was read, so
			// the error points at the referring element.
			System.Diagnostics.Debug.Assert(serializationResult != null);
			if(serializationResult == null)
				throw new ArgumentNullException("serializationResult");
			System.Diagnostics.Debug.Assert(moniker != null);
			if(moniker == null)
				throw new ArgumentNullException("moniker");

			// Error
			SerializationUtilities.AddMessage(	serializationResult,
				moniker.Location,
				SerializationMessageKind.Error,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("UnresolvedMoniker"), 
					moniker.MonikerName
				),
				moniker.Line,
				moniker.Column,
				new KeyValuePair<string, object>[] {} );
			
		}

		/// <summary>
		/// Document version resource cannot be loaded because the version numbers do not match.
		/// </summary>
		/// <param name="serializationContext">The serialization context</param>
		/// <param name="reader">XmlReader being processed when called</param>
		/// <param name="expectedVersion">Expected version.</param>
		/// <param name="actualVersion">Actual version.</param>
		public static void VersionMismatch(SerializationContext serializationContext, XmlReader reader, System.Version expectedVersion, System.Version actualVersion)
		{
			// Both versions are required because each is printed in the message.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if(serializationContext == null)
				throw new ArgumentNullException("serializationContext");
		
			System.Diagnostics.Debug.Assert(reader != null);
			if(reader == null)
				throw new ArgumentNullException("reader");		
			System.Diagnostics.Debug.Assert(expectedVersion != null);
			if(expectedVersion == null)
				throw new ArgumentNullException("expectedVersion");		
			System.Diagnostics.Debug.Assert(actualVersion != null);
			if(actualVersion == null)
				throw new ArgumentNullException("actualVersion");
		
			// Error
			SerializationUtilities.AddMessage(	serializationContext,
				SerializationMessageKind.Error,
				String.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("VersionMismatch"), 
					actualVersion.ToString(4), 
					expectedVersion.ToString(4)
				),			
				reader as IXmlLineInfo,
				new KeyValuePair<string, object>[] {});
						
		}
	}
}

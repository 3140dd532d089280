/*
 * Connects a hardware-description domain model to the Microsoft.VisualStudio.Modeling
 * serialization and element-walking machinery. The serializer base checks its arguments, casts the
 * model root and diagram to their concrete types, and passes every load and save to the shared
 * HardwareDescriptionSerializationHelper.Instance. The messages class turns each reading or
 * resolving problem into a localized warning or error. It takes its format strings from the domain
 * model's singleton resource manager and attaches any position it can find. The delete-closure
 * filter uses a lazily built set of role ids to decide which related elements an element walk
 * reaches.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Resources;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Adds no members of its own: the constructor hands the store and serializer directory
	/// straight to the base, so all moniker resolution behaviour comes from
	/// HardwareDescriptionSerializationBehaviorMonikerResolverBase.
	/// </summary>
	public class HardwareDescriptionSerializationBehaviorMonikerResolver : HardwareDescriptionSerializationBehaviorMonikerResolverBase
	{
		public HardwareDescriptionSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory)
			: base(store, directory)
		{
		}
	}
}
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Most methods here follow one pattern. They validate arguments, fetch a format string whose
	/// resource key is the method's own name, and format it with the current culture. They then
	/// record the result through SerializationUtilities.AddMessage. SchemaValidationError is the
	/// only method that skips the resource lookup. Warning kinds are used from AmbiguousSchema
	/// through UnexpectedXmlElement, and Error kinds from AmbiguousMoniker through VersionMismatch.
	/// </summary>
	public static class HardwareDescriptionSerializationBehaviorSerializationMessages
	{
		/// <summary>
		/// Hidden from the debugger's variable views, and it returns the domain model's shared
		/// manager, so every key used below must exist in the domain model's resources.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static ResourceManager ResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				return HardwareDescriptionDomainModel.SingletonResourceManager;
			}
		}
		public static void AmbiguousSchema(SerializationContext serializationContext, System.Xml.XmlReader reader, string targetNamespace, string schemaPath)
		{
			// The assert only fires in debug builds; the matching throw on the next line keeps the
			// precondition enforced in release builds as well.
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			// IsNullOrEmpty rejects an empty namespace too, yet ArgumentNullException is still the
			// exception thrown for the empty case.
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(targetNamespace));
			if (String.IsNullOrEmpty(targetNamespace)) throw new ArgumentNullException("targetNamespace");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(schemaPath));
			if (String.IsNullOrEmpty(schemaPath)) throw new ArgumentNullException("schemaPath");
			// Placeholder {0} receives the target namespace and {1} the schema path, in that
			// order.
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousSchema"), targetNamespace, schemaPath);
			// The reader is cast with 'as', so a reader without line information yields null and
			// the warning is recorded without a position; AmbiguousMoniker passes an explicit null
			// to this same overload.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		public static void ExpectingFullFormRelationship(SerializationContext serializationContext, System.Xml.XmlReader reader, Type relationshipType)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(relationshipType != null);
			if (relationshipType == null) throw new ArgumentNullException("relationshipType");
			// reader.Name is read at call time, so the message names whatever node the reader is
			// currently positioned on; the relationship is shown by its short type Name, without
			// namespace.
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingFullFormRelationship"), reader.Name, relationshipType.Name);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		public static void ExpectingShortFormRelationship(SerializationContext serializationContext, System.Xml.XmlReader reader, Type relationshipType)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(relationshipType != null);
			if (relationshipType == null) throw new ArgumentNullException("relationshipType");
			// Only the relationship type name is formatted here; the reader serves just as the
			// source of the line position.
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("ExpectingShortFormRelationship"), relationshipType.Name);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		public static void IgnoredPropertyValue(SerializationContext serializationContext, System.Xml.XmlReader reader, string propertyName, Type propertyType, string value)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(propertyType != null);
			if (propertyType == null) throw new ArgumentNullException("propertyType");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(propertyName));
			if (String.IsNullOrEmpty(propertyName)) throw new ArgumentNullException("propertyName");
			// The value is the one argument not validated; a null value is shown as the text
			// "<null>" rather than leaving the placeholder empty.
			if (value == null) value = "<null>";
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("IgnoredPropertyValue"), value, propertyName, propertyType.Name);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		/// <summary>
		/// newId is not validated, and a Guid cannot be null, so any value, Guid.Empty included, is
		/// formatted.
		/// </summary>
		public static void MissingId(SerializationContext serializationContext, System.Xml.XmlReader reader, Guid newId)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			// Format "D" writes the Guid as 32 hex digits in hyphen-separated groups of 8, 4, 4, 4
			// and 12.
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("MissingId"), newId.ToString("D", System.Globalization.CultureInfo.CurrentCulture));
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		/// <summary>
		/// Takes a SerializationResult instead of a context and gets the position from the
		/// moniker's own Location, Line and Column, so no reader is needed.
		/// </summary>
		public static void MonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			System.Diagnostics.Debug.Assert(serializationResult != null);
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			System.Diagnostics.Debug.Assert(moniker != null);
			if (moniker == null) throw new ArgumentNullException("moniker");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("MonikerResolvedToDuplicateLink"), moniker.MonikerName);
			SerializationUtilities.AddMessage(serializationResult, moniker.Location, SerializationMessageKind.Warning, message, moniker.Line, moniker.Column);
		}
		public static void NoSchema(SerializationContext serializationContext, System.Xml.XmlReader reader, string targetNamespace)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(targetNamespace));
			if (String.IsNullOrEmpty(targetNamespace)) throw new ArgumentNullException("targetNamespace");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("NoSchema"), targetNamespace);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		/// <summary>
		/// The caller's text is recorded unchanged, with no resource lookup or formatting; an empty
		/// message is refused.
		/// </summary>
		public static void SchemaValidationError(SerializationContext serializationContext, System.Xml.XmlReader reader, string message)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(message));
			if (String.IsNullOrEmpty(message)) throw new ArgumentNullException("message");
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		/// <summary>
		/// Reports the element under the reader by reader.Name, so the call must happen before the
		/// reader moves past that element.
		/// </summary>
		public static void UnexpectedXmlElement(SerializationContext serializationContext, System.Xml.XmlReader reader)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("UnexpectedXmlElement"), reader.Name);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Warning, message, reader as System.Xml.IXmlLineInfo);
		}
		/// <summary>
		/// Two distinct elements matching one moniker is reported as an error that names the
		/// moniker and both elements through SerializationUtilities.GetElementName.
		/// </summary>
		public static void AmbiguousMoniker(SerializationContext serializationContext, string moniker, ModelElement element1, ModelElement element2)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(moniker != null);
			if (moniker == null) throw new ArgumentNullException("moniker");
			System.Diagnostics.Debug.Assert(element1 != null);
			if (element1 == null) throw new ArgumentNullException("element1");
			System.Diagnostics.Debug.Assert(element2 != null);
			if (element2 == null) throw new ArgumentNullException("element2");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("AmbiguousMoniker"), moniker, SerializationUtilities.GetElementName(element1), SerializationUtilities.GetElementName(element2));
			// The explicit cast of null picks the IXmlLineInfo overload, so the error is recorded
			// with no position.
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, message, (System.Xml.IXmlLineInfo)null);
		}
		/// <summary>
		/// No reader or moniker is available here, so the error goes to serializationContext.Result
		/// with a null location and line and column 0, 0.
		/// </summary>
		public static void CannotMonikerizeElement(SerializationContext serializationContext, string domainClassName)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(domainClassName));
			if (String.IsNullOrEmpty(domainClassName)) throw new ArgumentNullException("domainClassName");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("CannotMonikerizeElement"), domainClassName);
			SerializationUtilities.AddMessage(serializationContext.Result, null, SerializationMessageKind.Error, message, 0, 0);
		}
		/// <summary>
		/// Unlike the Expecting…Relationship methods, the relationship arrives here as a string and
		/// must be non-empty.
		/// </summary>
		public static void DanglingRelationship(SerializationContext serializationContext, System.Xml.XmlReader reader, string relationshipType)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(relationshipType));
			if (String.IsNullOrEmpty(relationshipType)) throw new ArgumentNullException("relationshipType");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("DanglingRelationship"), relationshipType);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, message, reader as System.Xml.IXmlLineInfo);
		}
		public static void InvalidPropertyValue(SerializationContext serializationContext, System.Xml.XmlReader reader, string propertyName, Type propertyType, string value)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(propertyType != null);
			if (propertyType == null) throw new ArgumentNullException("propertyType");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(propertyName));
			if (String.IsNullOrEmpty(propertyName)) throw new ArgumentNullException("propertyName");
			// Same null handling as IgnoredPropertyValue; the difference is that this one records
			// an Error rather than a Warning.
			if (value == null) value = "<null>";
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("InvalidPropertyValue"), value, propertyName, propertyType.Name);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, message, reader as System.Xml.IXmlLineInfo);
		}
		public static void MissingMoniker(SerializationContext serializationContext, System.Xml.XmlReader reader, string monikerAttributeName)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(!String.IsNullOrEmpty(monikerAttributeName));
			if (String.IsNullOrEmpty(monikerAttributeName)) throw new ArgumentNullException("monikerAttributeName");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("MissingMoniker"), monikerAttributeName);
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, message, reader as System.Xml.IXmlLineInfo);
		}
		/// <summary>
		/// Position comes from the moniker, as in MonikerResolvedToDuplicateLink, but the kind is
		/// Error.
		/// </summary>
		public static void UnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			System.Diagnostics.Debug.Assert(serializationResult != null);
			if (serializationResult == null) throw new ArgumentNullException("serializationResult");
			System.Diagnostics.Debug.Assert(moniker != null);
			if (moniker == null) throw new ArgumentNullException("moniker");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("UnresolvedMoniker"), moniker.MonikerName);
			SerializationUtilities.AddMessage(serializationResult, moniker.Location, SerializationMessageKind.Error, message, moniker.Line, moniker.Column);
		}
		/// <summary>
		/// Both versions must be non-null; the message lists the actual version first as {0} and
		/// the expected one second as {1}.
		/// </summary>
		public static void VersionMismatch(SerializationContext serializationContext, System.Xml.XmlReader reader, Version expectedVersion, Version actualVersion)
		{
			System.Diagnostics.Debug.Assert(serializationContext != null);
			if (serializationContext == null) throw new ArgumentNullException("serializationContext");
			System.Diagnostics.Debug.Assert(reader != null);
			if (reader == null) throw new ArgumentNullException("reader");
			System.Diagnostics.Debug.Assert(expectedVersion != null);
			if (expectedVersion == null) throw new ArgumentNullException("expectedVersion");
			System.Diagnostics.Debug.Assert(actualVersion != null);
			if (actualVersion == null) throw new ArgumentNullException("actualVersion");
			string message = string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceManager.GetString("VersionMismatch"), actualVersion.ToString(4), expectedVersion.ToString(4));
			SerializationUtilities.AddMessage(serializationContext, SerializationMessageKind.Error, message, reader as System.Xml.IXmlLineInfo);
		}
	}
}
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Implements IDomainModelSerializer by describing the model format through its properties and
	/// forwarding each load and save to the helper singleton after argument checks. Most members
	/// are virtual so the derived serializer can override them.
	/// </summary>
	public abstract class HardwareDescriptionDomainModelSerializerBase : IDomainModelSerializer
	{
		/// <summary>
		/// Must agree with the namespace given in the DomainModelSerializer attribute on the
		/// derived class, since both describe the same model format.
		/// </summary>
		public virtual string DomainModelNamespace
		{
			[DebuggerStepThrough]
			get
			{
				return "http://schemas.microsoft.com/dsltools/HardwareDescription";
			}
		}
		public virtual bool IsSerializable
		{
			[DebuggerStepThrough]
			get
			{
				return true;
			}
		}
		public virtual Type DomainModelType
		{
			[DebuggerStepThrough]
			get
			{
				return typeof(HardwareDescriptionDomainModel);
			}
		}
		/// <summary>
		/// Not virtual; returns the extension without a leading dot, the same value the class
		/// attribute registers.
		/// </summary>
		public string ModelFileExtension
		{
			[DebuggerStepThrough]
			get
			{
				return "hardware";
			}
		}
		/// <summary>
		/// Rejects a null result or partition and a null or empty file name, then forwards to the
		/// helper with null for its two extra parameters; the helper's return value is passed back
		/// as the model root.
		/// </summary>
		public virtual ModelElement LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISerializerLocator serializerLocator)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			if (String.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}
			return HardwareDescriptionSerializationHelper.Instance.LoadModel(serializationResult, partition, fileName, null, null, serializerLocator);
		}
		public void SaveModel(SerializationResult serializationResult, ModelElement modelRoot, string fileName, System.Text.Encoding encoding)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelRoot == null)
			{
				throw new ArgumentNullException("modelRoot");
			}
			if (String.IsNullOrEmpty("fileName"))
			{
				throw new ArgumentNullException("fileName");
			}
			// The root must be a HardwareDescriptionModel; any other element type raises
			// ArgumentException with a localized message naming its runtime type.
			HardwareDescriptionModel castedModelRoot = modelRoot as HardwareDescriptionModel;
			if (castedModelRoot == null)
			{
				string message = String.Format(System.Globalization.CultureInfo.CurrentCulture, HardwareDescriptionDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType"), modelRoot.GetType().ToString());
				throw new ArgumentException(message, "modelRoot");
			}
			HardwareDescriptionSerializationHelper.Instance.SaveModel(serializationResult, castedModelRoot, fileName, encoding, true);
		}
		/// <summary>
		/// Appends ".diagram" to the whole model file name rather than replacing its extension, so
		/// "Board.hardware" becomes "Board.hardware.diagram".
		/// </summary>
		public virtual string CalculateDiagramFileName(string modelFileName)
		{
			if (String.IsNullOrEmpty(modelFileName))
			{
				throw new ArgumentNullException("modelFileName");
			}
			return modelFileName + ".diagram";
		}
		/// <summary>
		/// Needs both partitions and both file names. Each null argument, and each null or empty
		/// name, throws before the helper is called.
		/// </summary>
		public ModelElement LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISerializerLocator serializerLocator)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelPartition == null)
			{
				throw new ArgumentNullException("modelPartition");
			}
			if (String.IsNullOrEmpty(modelFileName))
			{
				throw new ArgumentNullException("modelFileName");
			}
			if (diagramPartition == null)
			{
				throw new ArgumentNullException("diagramPartition");
			}
			if (String.IsNullOrEmpty(diagramFileName))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			return HardwareDescriptionSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, modelPartition, modelFileName, diagramPartition, diagramFileName, null, null, serializerLocator);
		}
		public void SaveModelAndDiagram(SerializationResult serializationResult, ModelElement modelRoot, string modelFileName, ModelElement diagram, string diagramFileName, System.Text.Encoding encoding)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelRoot == null)
			{
				throw new ArgumentNullException("modelRoot");
			}
			if (String.IsNullOrEmpty("modelFileName"))
			{
				throw new ArgumentNullException("modelFileName");
			}
			if (diagram == null)
			{
				throw new ArgumentNullException("diagram");
			}
			if (String.IsNullOrEmpty("diagramFileName"))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			// The model root is cast and checked before the diagram, so when both are of the wrong
			// type the exception is about modelRoot.
			HardwareDescriptionModel castedModelRoot = modelRoot as HardwareDescriptionModel;
			if (castedModelRoot == null)
			{
				string message = String.Format(System.Globalization.CultureInfo.CurrentCulture, HardwareDescriptionDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType"), modelRoot.GetType().ToString());
				throw new ArgumentException(message, "modelRoot");
			}
			// The diagram must be a HardwareDescriptionDiagram; the message names the runtime type
			// actually passed.
			HardwareDescriptionDiagram castedDiagram = diagram as HardwareDescriptionDiagram;
			if (castedDiagram == null)
			{
				string message = String.Format(System.Globalization.CultureInfo.CurrentCulture, HardwareDescriptionDomainModel.SingletonResourceManager.GetString("InvalidSaveDiagramType"), diagram.GetType().ToString());
				throw new ArgumentException(message, "diagram");
			}
			// Both cast values are passed on, so the helper receives only the concrete model and
			// diagram types.
			HardwareDescriptionSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, castedModelRoot, modelFileName, castedDiagram, diagramFileName, encoding, true);
		}
	}
}
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Registers the serializer for the domain model type, namespace and file extension. The Export
	/// attribute makes it discoverable through composition as an IDomainModelSerializer, and all
	/// behaviour is inherited from the base.
	/// </summary>
	[DomainModelSerializer(typeof(HardwareDescriptionDomainModel), "http://schemas.microsoft.com/dsltools/HardwareDescription", "hardware")]
	[System.ComponentModel.Composition.Export(typeof(Microsoft.VisualStudio.Modeling.IDomainModelSerializer))]
	public class HardwareDescriptionDomainModelSerializer : HardwareDescriptionDomainModelSerializerBase	
	{
	}
}
namespace ValraLix.Flow.HardwareDescription
{
	// HardwareDescriptionDomainModel DeleteClosure Wrapper Base Class
	[CLSCompliant(true)]
	public class HardwareDescriptionDeleteClosureBase : Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		/// <summary>
		/// Role ids stored as keys, each with the value true. Only key presence is tested, so the
		/// value itself is never read.
		/// </summary>
		private System.Collections.Specialized.HybridDictionary domainRoles;
		// ElementVisitorFilter Constructor
		public HardwareDescriptionDeleteClosureBase()
		{
			// Eleven role ids are registered, each the role on the contained side of a
			// relationship. HybridDictionary.Add throws ArgumentException on a duplicate key, so
			// each id may be added only once.
			this.DomainRoles.Add(PlatformHasVariables.VariableDomainRoleId, true);
			this.DomainRoles.Add(PlatformHasInputs.InputDomainRoleId, true);
			this.DomainRoles.Add(PlatformHasOutputs.OutputDomainRoleId, true);
			this.DomainRoles.Add(PlatformHasEvents.EventDomainRoleId, true);
			this.DomainRoles.Add(PortHasParameters.ParameterDomainRoleId, true);
			this.DomainRoles.Add(InputHasFields.InputFieldDomainRoleId, true);
			this.DomainRoles.Add(OutputHasFields.OutputFieldDomainRoleId, true);
			this.DomainRoles.Add(EventHasFields.EventFieldDomainRoleId, true);
			// These last three roles let a walk starting at the model reach its platforms, data
			// types and comments; the roles above reach children of platforms, ports, inputs,
			// outputs and events.
			this.DomainRoles.Add(HardwareDescriptionModelHasPlatforms.PlatformDomainRoleId, true);
			this.DomainRoles.Add(HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId, true);
			this.DomainRoles.Add(HardwareDescriptionModelHasComments.CommentDomainRoleId, true);
		}		
		/// <summary>
		/// Every relationship is accepted, so the walker always examines each link; the actual
		/// narrowing is done per role player below.
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker,	ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return VisitorFilterResult.Yes;
		}
		/// <summary>
		/// Example: walking from a Platform across PlatformHasInputs, the target role is the Input
		/// role, which is in the set, so the Input is visited. Walking from that Input back to its
		/// Platform, the target is the other role, which is absent, so the result is DoNotCare.
		/// </summary>
		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker,	ModelElement sourceElement,	ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			// A null target role is refused before the lookup, since its Id is needed as the key.
			if(targetDomainRole == null) throw new ArgumentNullException("targetDomainRole");
			// DoNotCare, rather than No, leaves the decision about unlisted roles to the walker's
			// default handling.
			return (DomainRoles.Contains(targetDomainRole.Id)) ? VisitorFilterResult.Yes : VisitorFilterResult.DoNotCare;
		}
		/// <summary>
		/// The set is built on first access, so the constructor's Add calls create it.
		/// HybridDictionary keeps a small list while it holds few entries and switches to a
		/// hashtable as it grows.
		/// </summary>
		private System.Collections.Specialized.HybridDictionary DomainRoles
		{
			get
			{
				if(domainRoles == null)
				{
					domainRoles = new System.Collections.Specialized.HybridDictionary();
				}
				return (domainRoles);
			}
		}
	}
}

namespace ValraLix.Flow.HardwareDescription
{
	// HardwareDescriptionDomainModel DeleteClosure Wrapper
	[CLSCompliant(true)]
	public class HardwareDescriptionDeleteClosure : HardwareDescriptionDeleteClosureBase, Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
	}
}
namespace ValraLix.Flow.HardwareDescription
{
	// HardwareDescriptionDomainModel CopyClosure Wrapper Base Class
	[CLSCompliant(true)]
	public class HardwareDescriptionCopyClosureBase : Microsoft.VisualStudio.Modeling.CopyClosureFilter, Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
	}
}

namespace ValraLix.Flow.HardwareDescription
{
	// HardwareDescriptionDomainModel CopyClosure Wrapper
	[CLSCompliant(true)]
	public class HardwareDescriptionCopyClosure : HardwareDescriptionCopyClosureBase, Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
	}
}

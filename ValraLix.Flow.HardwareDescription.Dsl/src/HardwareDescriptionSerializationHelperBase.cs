#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Xml;
	using System.Xml.Schema;
	using System.Windows.Forms;
	using System.Text;
	using System.Collections.ObjectModel;
	using System.Linq;

	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using Microsoft.VisualStudio.Modeling.Validation;


	public  abstract partial class HardwareDescriptionSerializationHelperBase
	{
		
		#region Protected methods.
		/// <summary>
		/// Installs the default DomainModel serializer for this DomainModel into the given store. The existing root
		/// serializer (which is always a PackageRootXmlSerializer) is augmented by ensuring that the serializer for
		/// the correct namespace is loaded into its dictionary.
		/// </summary>
		/// <param name="store">The store into which the serializer should be installed.</param>
		protected internal virtual void InitializeSerialization(Store store)
		{
			Debug.Assert(store != null);
			if (store == null) throw new ArgumentNullException("store");

			// The directory is read through the overridable GetDirectory, so a subclass can
			// redirect where serializers and behaviors are registered.
			DomainXmlSerializerDirectory serializerDirectory = GetDirectory(store);

			IMonikerResolver monikerResolver = store.FindMonikerResolver(HardwareDescriptionDomainModel.DomainModelId);

			// The resolver is registered only once per store for this domain model and reused on
			// later calls. The behavior below is added on every call.
			if (monikerResolver == null)
			{
				// Create the MonikerResolver for our namespace.
				monikerResolver = new HardwareDescriptionSerializationBehaviorMonikerResolver(store, serializerDirectory);
				store.AddMonikerResolver(HardwareDescriptionDomainModel.DomainModelId, monikerResolver);
			}

			// Attach a subclass of PackageRootXmlSerializer to handle problems moniker resolution issues.
			serializerDirectory.AddBehavior(HardwareDescriptionSerializationBehavior.Instance);
		}

	    /// <summary>
	    /// Can be overridden by subclasses to initialize additional context for
	    /// the loading, e.g. adding schema resolvers.
	    /// </summary>
	    /// <param name="partition">Partition being loaded / saved.</param>
	    /// <param name="serializationContext">Current serialization context.</param>
	    /// <param name="isLoading">true if loading, otherwise saving.</param>
	    protected virtual void InitializeSerializationContext(Partition partition, SerializationContext serializationContext, bool isLoading)
	    {
	    }

	    /// <summary>
		/// Returns the XML serializer directory that provides access to all of the serialization by the DSL, including
		/// both user code and the code that the DSL designer generates.
		/// </summary>
		/// <param name="store">The store for which to get the directory.</param>
		/// <returns>The serialization directory.</returns>
		protected virtual DomainXmlSerializerDirectory GetDirectory(Store store)
		{
			return store.SerializerDirectory;
		}

		/// <summary>
		/// Get all monikers referred to by the current store.
		/// </summary>
		/// <param name="store">The store whose moniker resolver is being requested</param>
		/// <returns>A dictionary of moniker resolvers</returns>
		protected internal virtual IDictionary<Guid, IMonikerResolver> GetMonikerResolvers(Store store)
		{
			
			Debug.Assert(store != null);
			if (store == null) throw new ArgumentNullException("store");

			// Domain models without a resolver are skipped, so the result may be empty.
			// Dictionary.Add throws if two domain models report the same Id.
			var monikerResolvers = new Dictionary<Guid, IMonikerResolver>();

			foreach (DomainModelInfo info in store.DomainDataDirectory.DomainModels)
			{
				if (info.MonikerResolver != null)
				{
					monikerResolvers.Add(info.Id, info.MonikerResolver);
				}
			}
			return monikerResolvers;
		}

		/// <summary>
		/// Writes extensions for the given element
		/// </summary>
		protected internal virtual void WriteExtensions(SerializationContext serializationContext, ModelElement element, XmlWriter writer)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (writer == null)
			{
				throw new ArgumentNullException("writer");
			}
			// Passing true also returns subclasses of ExtensionElement. The element argument only
			// selects the partition: every unembedded extension in that partition is written, not
			// only those related to element.
			ReadOnlyCollection<ModelElement> targetElements = element.Partition.ElementDirectory.FindElements(ExtensionElement.DomainClassId, true);
			// Extension element is written out with the embedding element, no need
			// to serialize it explicitly.
			IEnumerable<ExtensionElement> opposites =
				(from e in targetElements
				where DomainClassInfo.FindEmbeddingElementLink(e) == null
				select e).OfType<ExtensionElement>();	// select all elements with null embedding link
			SerializationUtilities.WriteExtensions(serializationContext, writer, opposites);
		}

		/// <summary>
		/// Reads extensions for the given element
		/// </summary>
		protected internal virtual void ReadExtensions(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			if (serializationContext == null)
			{
				throw new ArgumentNullException("serializationContext");
			}
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			// This is an ordinal, case-sensitive match on the local name only. On any other node
			// nothing is read and the reader is left where it was.
			if (string.CompareOrdinal(reader.LocalName, "extensions") == 0)
			{
				SerializationUtilities.ReadExtensions(serializationContext, reader, element.Partition);
			}
		}

		/// <summary>
		/// These four pass-throughs ignore the context and element. They exist so a subclass can
		/// change how single values are written or read for a given element.
		/// </summary>
		internal virtual void WriteAttributeString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string attributeName, string attributeValue)
		{
			writer.WriteAttributeString(attributeName, attributeValue);
		}

		internal virtual void WriteElementString(SerializationContext serializationContext, ModelElement element, XmlWriter writer, string elementName, string elementValue)
		{
			writer.WriteElementString(elementName, elementValue);
		}

		internal virtual string ReadAttribute(SerializationContext serializationContext, ModelElement element, XmlReader reader, string attributeName)
		{
			return reader.GetAttribute(attributeName);
		}

		internal virtual string ReadElementContentAsString(SerializationContext serializationContext, ModelElement element, XmlReader reader)
		{
			return reader.ReadElementContentAsString();
		}

		/// <summary>
		/// Create an XmlReaderSettings instance used in LoadModel() and LoadModelAndDiagram()
		/// </summary>
		/// <param name="serializationContext">The serialization context, used to report errors.</param>
		/// <param name="isDiagram">true, if the Xml File to be read is explicitly a diagram file</param>
		/// <returns>An XmlReaderSettings instance</returns>
		internal virtual XmlReaderSettings CreateXmlReaderSettings(SerializationContext serializationContext, bool isDiagram)
		{
			// These are plain settings with no schemas. TryCreateValidatingReader clones the
			// reader's settings later to add schema validation.
			return new XmlReaderSettings();
		}

		/// <summary>
		/// Create an XmlWriterSettings instance used in SaveModel() and SaveModelAndDiagram()
		/// </summary>
		/// <param name="serializationContext">The serialization context, used to report errors.</param>
		/// <param name="isDiagram">true, if the Xml File to be written is explicitly a diagram file</param>
		/// <param name="encoding">The encoding used to save the Xml file</param>
		/// <returns>An XmlWriterSettings instance</returns>
		internal virtual XmlWriterSettings CreateXmlWriterSettings(SerializationContext serializationContext, bool isDiagram, Encoding encoding)
		{
			// Encoding sets both the encoding named in the XML declaration and the bytes produced.
			// Indent puts each element on its own line.
			return new XmlWriterSettings
			{
				Indent = true,
				Encoding = encoding,
			};
		}

		#endregion // Protected methods.
	}
}
#pragma warning restore 1591

// Stand-in for the Modeling SDK (DSL Tools runtime): schema resolution and the domain model serializers
// found through MEF exports.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Text;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Finds the XML schema files of a namespace (for validating a file while it is read).</summary>
	public interface ISchemaResolver
	{
		IList<string> ResolveSchema(string targetNamespace);
	}

	/// <summary>Loads and saves the models of one domain model (exported through MEF).</summary>
	public interface IDomainModelSerializer
	{
		string DomainModelNamespace { get; }
		bool IsSerializable { get; }
		Type DomainModelType { get; }
		string ModelFileExtension { get; }
		ModelElement LoadModel(SerializationResult serializationResult, Partition partition, string fileName, ISerializerLocator serializerLocator);
		void SaveModel(SerializationResult serializationResult, ModelElement modelRoot, string fileName, Encoding encoding);
		string CalculateDiagramFileName(string modelFileName);
		ModelElement LoadModelAndDiagram(SerializationResult serializationResult, Partition modelPartition, string modelFileName, Partition diagramPartition, string diagramFileName, ISerializerLocator serializerLocator);
		void SaveModelAndDiagram(SerializationResult serializationResult, ModelElement modelRoot, string modelFileName, ModelElement diagram, string diagramFileName, Encoding encoding);
	}

	/// <summary>Names the domain model, XML namespace and file extension of a domain model serializer.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class DomainModelSerializerAttribute : Attribute
	{
		public DomainModelSerializerAttribute(Type domainModelType, string domainModelNamespace, string modelFileExtension)
		{
			DomainModelType = domainModelType;
			DomainModelNamespace = domainModelNamespace;
			ModelFileExtension = modelFileExtension;
		}

		public Type DomainModelType { get; private set; }
		public string DomainModelNamespace { get; private set; }
		public string ModelFileExtension { get; private set; }
	}

	/// <summary>Finds the serializer of a domain model by its XML namespace, domain model type or file extension.</summary>
	public interface ISerializerLocator
	{
		IDomainModelSerializer GetSerializer(string domainModelNamespace);
		IDomainModelSerializer GetSerializer(Type domainModelType);
		IDomainModelSerializer GetSerializerForExtension(string modelFileExtension);
		IEnumerable<IDomainModelSerializer> Serializers { get; }
	}

	/// <summary>Finds the domain model serializers an export provider exports.</summary>
	public class StandardSerializerLocator : ISerializerLocator
	{
		private readonly ExportProvider exportProvider;
		private List<IDomainModelSerializer> serializers;

		public StandardSerializerLocator(ExportProvider exportProvider)
		{
			if (exportProvider == null) throw new ArgumentNullException("exportProvider");
			this.exportProvider = exportProvider;
		}

		public IEnumerable<IDomainModelSerializer> Serializers
		{
			get
			{
				if (serializers == null)
					serializers = exportProvider.GetExportedValues<IDomainModelSerializer>().Where(s => s != null && s.IsSerializable).ToList();
				return serializers.AsReadOnly();
			}
		}

		public IDomainModelSerializer GetSerializer(string domainModelNamespace)
		{
			if (string.IsNullOrEmpty(domainModelNamespace)) return null;
			return Serializers.FirstOrDefault(s => string.Equals(s.DomainModelNamespace, domainModelNamespace, StringComparison.Ordinal));
		}

		public IDomainModelSerializer GetSerializer(Type domainModelType)
		{
			if (domainModelType == null) return null;
			return Serializers.FirstOrDefault(s => s.DomainModelType == domainModelType);
		}

		public IDomainModelSerializer GetSerializerForExtension(string modelFileExtension)
		{
			if (string.IsNullOrEmpty(modelFileExtension)) return null;
			string ext = modelFileExtension.TrimStart('.');
			return Serializers.FirstOrDefault(s => string.Equals(s.ModelFileExtension, ext, StringComparison.OrdinalIgnoreCase));
		}
	}
}

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>Finds the domain models that extend a domain model.</summary>
	public interface IExtensionLocator
	{
		IEnumerable<Type> GetExtendingDomainModels(Type domainModelType);
	}

	/// <summary>
	/// Finds extending domain models among those whose serializers an export provider exports: a model extends
	/// another when it depends on it.
	/// </summary>
	public class StandardExtensionLocator : IExtensionLocator
	{
		private readonly ExportProvider exportProvider;

		public StandardExtensionLocator(ExportProvider exportProvider)
		{
			if (exportProvider == null) throw new ArgumentNullException("exportProvider");
			this.exportProvider = exportProvider;
		}

		public IEnumerable<Type> GetExtendingDomainModels(Type domainModelType)
		{
			if (domainModelType == null) throw new ArgumentNullException("domainModelType");
			return exportProvider.GetExportedValues<IDomainModelSerializer>()
				.Where(s => s != null && s.DomainModelType != null && s.DomainModelType != domainModelType)
				.Select(s => s.DomainModelType)
				.Where(t => t.GetCustomAttributes(typeof(DependsOnDomainModelAttribute), false)
					.Cast<DependsOnDomainModelAttribute>().Any(a => a.ExtendedDomainModelType == domainModelType))
				.Distinct()
				.ToList();
		}
	}
}

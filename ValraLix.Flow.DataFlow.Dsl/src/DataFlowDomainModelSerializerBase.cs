using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// The base class for serializer classes implementing Serialize/Save model logic.
	/// </summary>
	public abstract class DataFlowDomainModelSerializerBase: Microsoft.VisualStudio.Modeling.IDomainModelSerializer
	{
		#region IDomainModelSerializer Members
		/// <summary>
		/// Factual implementation of the DomainModelNamespace property.
		/// </summary>
		public virtual string DomainModelNamespace
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// XML namespace of the model files; it must match the namespace given in
				// DomainModelSerializerAttribute on DataFlowDomainModelSerializer.
				return "http://schemas.microsoft.com/dsltools/DataFlow";
			}
		}
		/// <summary>
		/// Gets whether the model can be serialized.
		/// </summary>
		public virtual bool IsSerializable
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Factual implementation of the DomainModelType property.
		/// </summary>
		public virtual System.Type DomainModelType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel);
			}
		}
		/// <summary>Gets the model file extension without leading '.' or null if the model should not be saved as a file.</summary>
		/// <returns>File extension for the model file.</returns>
		public string ModelFileExtension
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Returned without a leading dot; this value must match the extension given in the
				// DomainModelSerializerAttribute.
				return "dataflow";
			}
		}
		/// <summary>Called when the model is loaded.</summary>
		/// <param name="serializationResult">The SerializationResult.</param>
		/// <param name="partition">The partition that the model will be loaded into.</param>
		/// <param name="fileName">The fileName of the Model.</param>
		/// <param name="serializerLocator"><see cref="ISerializerLocator"/></param>
		/// <returns>The model root.</returns>
		public virtual Microsoft.VisualStudio.Modeling.ModelElement LoadModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Partition partition, string fileName, Microsoft.VisualStudio.Modeling.ISerializerLocator serializerLocator)
		{
			if(serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if(partition == null)
			{
				throw new ArgumentNullException("partition");
			}
			// An empty file name is rejected the same way as a null one.
			if(string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException("fileName");
			}
			// The two nulls are passed for the two optional parameters of the helper call.
			return global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.LoadModel(serializationResult, partition, fileName, null, null, serializerLocator);
		}
		
		/// <summary>Called when the model is saved.</summary>
		/// <param name="serializationResult">The SerializationResult.</param>
		/// <param name="modelRoot">The model root.</param>
		/// <param name="fileName">The fileName of the Model.</param>
		/// <param name="encoding">The file Encoding.</param>
		public void SaveModel(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.ModelElement modelRoot, string fileName, Encoding encoding)
		{
			if(serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if(modelRoot == null)
			{
				throw new ArgumentNullException("modelRoot");
			}
			if(string.IsNullOrEmpty("fileName"))
			{
				throw new ArgumentNullException("fileName");
			}
			
			// Only a DataFlowModel root can be saved; any other root type fails with a localized
			// ArgumentException that names the actual type.
			global::ValraLix.Flow.DataFlow.DataFlowModel castModelRoot = modelRoot as global::ValraLix.Flow.DataFlow.DataFlowModel;
			if(castModelRoot == null)
			{
				string errorString = string.Format(CultureInfo.CurrentCulture, global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType"), modelRoot.GetType().ToString());
				throw new ArgumentException(errorString, "modelRoot");
			}
			// The trailing true is passed unchanged to the helper's save call.
			global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.SaveModel(serializationResult, castModelRoot, fileName, encoding, true);
		}	

		/// <summary>Calculates the name of the diagram file from the model file name.</summary>
		/// <param name="modelFileName">The model file name.</param>
		/// <returns>The diagram file name.</returns>
		public virtual string CalculateDiagramFileName(string modelFileName)
		{
			// Rejects null and empty file names before appending the suffix.
			if (string.IsNullOrEmpty(modelFileName))
			{
				throw new ArgumentNullException("modelFileName");
			}
			// The diagram file sits beside the model file with ".diagram" appended, e.g.
			// "Flow1.dataflow" gives "Flow1.dataflow.diagram".
			return modelFileName + ".diagram";
		}

		/// <summary>Loads model and diagram.</summary>
		/// <param name="serializationResult">The SerializationResult.</param>
		/// <param name="modelPartition"> The model's partition.</param>
		/// <param name="modelFileName">The model's file name</param>
		/// <param name="diagramPartition">The diagram'spartition.</param>
		/// <param name="diagramFileName">The diagram's file name.</param>
		/// <param name="serializerLocator">Resources in the .dsl may reference serialization behavior that is authored elsewhere. This parameter has information about the other behaviors.</param>
		/// <returns>The model root.</returns>
		public Microsoft.VisualStudio.Modeling.ModelElement LoadModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.Partition modelPartition, string modelFileName, Microsoft.VisualStudio.Modeling.Partition diagramPartition, string diagramFileName, Microsoft.VisualStudio.Modeling.ISerializerLocator serializerLocator)
		{
			// Both partitions and both file names are required; nothing is loaded if any of them
			// is missing.
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelPartition == null)
			{
				throw new ArgumentNullException("modelPartition");
			}
			if (string.IsNullOrEmpty(modelFileName))
			{
				throw new ArgumentNullException("modelFileName");
			}
			if (diagramPartition == null)
			{
				throw new ArgumentNullException("diagramPartition");
			}
			if (string.IsNullOrEmpty(diagramFileName))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			return global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.LoadModelAndDiagram(serializationResult, modelPartition, modelFileName, diagramPartition, diagramFileName, null, null, serializerLocator);
		}
		/// <summary>Called with the model and diagram to save the model.</summary>
		/// <param name="serializationResult">The SerializationResult.</param>
		/// <param name="modelRoot">The model root.</param>
		/// <param name="modelFileName">The model file name.</param>
		/// <param name="diagram">The diagram root.</param>
		/// <param name="diagramFileName">The diagram file name.</param>
		/// <param name="encoding">Document encoding for model and diagram.</param>
		public void SaveModelAndDiagram(Microsoft.VisualStudio.Modeling.SerializationResult serializationResult, Microsoft.VisualStudio.Modeling.ModelElement modelRoot, string modelFileName, Microsoft.VisualStudio.Modeling.ModelElement diagram, string diagramFileName, System.Text.Encoding encoding)
		{
			if (serializationResult == null)
			{
				throw new ArgumentNullException("serializationResult");
			}
			if (modelRoot == null)
			{
				throw new ArgumentNullException("modelRoot");
			}
			if(string.IsNullOrEmpty("modelFileName"))
			{
				throw new ArgumentNullException("modelFileName");
			}
			if (diagram == null)
			{
				throw new ArgumentNullException("diagram");
			}
			if(string.IsNullOrEmpty("diagramFileName"))
			{
				throw new ArgumentNullException("diagramFileName");
			}
			// Both the root and the diagram are checked for their exact expected types before
			// anything is written.
			global::ValraLix.Flow.DataFlow.DataFlowModel castModelRoot = modelRoot as global::ValraLix.Flow.DataFlow.DataFlowModel;
			if (castModelRoot == null)
			{
				string errorString = string.Format(System.Globalization.CultureInfo.CurrentCulture, global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("InvalidSaveRootElementType"), modelRoot.GetType().ToString());
				throw new ArgumentException(errorString, "modelRoot");
			}
			// A diagram of any other type fails with the "InvalidSaveDiagramType" message, which
			// names the type it was given.
			global::ValraLix.Flow.DataFlow.DataFlowDiagram castDiagram = diagram as global::ValraLix.Flow.DataFlow.DataFlowDiagram;
			if (castDiagram == null)
			{
				string errorString = string.Format(System.Globalization.CultureInfo.CurrentCulture, global::ValraLix.Flow.DataFlow.DataFlowDomainModel.SingletonResourceManager.GetString("InvalidSaveDiagramType"), diagram.GetType().ToString());
				throw new ArgumentException(errorString, "diagram");
			}
			// Model and diagram are both saved with the same encoding.
			global::ValraLix.Flow.DataFlow.DataFlowSerializationHelper.Instance.SaveModelAndDiagram(serializationResult, castModelRoot, modelFileName, castDiagram, diagramFileName, encoding, true);
		}
		#endregion
		}
}

/*
 * Copies a Variable model element to and from its VariableData counterpart. Each direction first
 * hands the inherited properties to EnableableShapeMappedDomainClassLoader and then copies
 * CallGetter, CallSetter and Type. Only the Variable-to-data direction also fills derived values.
 * The overloads that take a partition or no target build a new target object and then reuse the
 * copying overloads.
 */
using ClassDiagram = global::System.CodeDom.CodeNamespace;
 
namespace ValraLix.Flow.HardwareDescription.Data
{
#region Loader methods
	[global::System.CLSCompliant(true)]
	public static class VariableLoader
	{
	#region Loading of additional properties
		/// <summary>
		/// Fills values in VariableData that have no matching Variable property. It reads
		/// CallGetter and CallSetter from the data class, so it must run after those two are
		/// copied; run earlier, IsReadable and IsWritable would reflect the data class's previous
		/// values.
		/// </summary>
		private static void AdditionalToDataClass(global::ValraLix.Flow.HardwareDescription.Variable domainclass, VariableData dataclass)
		{
			// The Variable must reach a Platform that has a HardwareDescriptionModel. A null
			// anywhere along this chain throws NullReferenceException.
			dataclass.ModelVersion = domainclass.Platform.HardwareDescriptionModel.Version;
			dataclass.IsReadable = new global::ValraLix.Flow.HardwareDescription.CallParameter(dataclass.CallGetter).HasFunction;
			dataclass.IsWritable = new global::ValraLix.Flow.HardwareDescription.CallParameter(dataclass.CallSetter).HasFunction;
		}
#endregion
		/// <summary>
		/// Create or update a <see cref='VariableData'/> from the given <see cref='ValraLix.Flow.HardwareDescription.Variable'/>.
		/// </summary>
		public static void ToDataClass(this global::ValraLix.Flow.HardwareDescription.Variable domainclass, VariableData dataclass)
		{
			// Inherited properties are copied first, and the lines below then set only the
			// Variable-specific ones.
			global::ValraLix.Flow.HardwareDescription.Data.EnableableShapeMappedDomainClassLoader.ToDataClass(domainclass, dataclass);
#region Transform dynamic properties
			dataclass.CallGetter = domainclass.CallGetter;
			dataclass.CallSetter = domainclass.CallSetter;
			dataclass.Type = domainclass.Type;
#endregion
			AdditionalToDataClass(domainclass,dataclass);
		}
		/// <summary>
		/// Update a <see cref='ValraLix.Flow.HardwareDescription.Variable'/> from the given <see cref='VariableData'/>.
		/// </summary>
		public static void ToDomainClass(this VariableData dataclass, global::ValraLix.Flow.HardwareDescription.Variable domainclass)
		{
			// The copy back to the model writes only the base properties and the three lines
			// below. ModelVersion, IsReadable and IsWritable are never written to the Variable.
			global::ValraLix.Flow.HardwareDescription.Data.EnableableShapeMappedDomainClassLoader.ToDomainClass(dataclass, domainclass);
#region Transform dynamic properties
			domainclass.CallGetter = dataclass.CallGetter;
			domainclass.CallSetter = dataclass.CallSetter;
			domainclass.Type = dataclass.Type;
#endregion
		}
		/// <summary>
		/// Create a new <see cref='ValraLix.Flow.HardwareDescription.Variable'/> from <see cref='VariableData'/>.
		/// </summary>
		public static global::ValraLix.Flow.HardwareDescription.Variable ToDomainClass(this VariableData dataclass, global::Microsoft.VisualStudio.Modeling.Partition partition)
		{
			global::ValraLix.Flow.HardwareDescription.Variable domainclass = null;
			if (domainclass == null)
			{
				// The new element is created in the given partition before its properties are
				// copied. Its property setters therefore run on an element that already belongs to
				// the store.
				domainclass = new global::ValraLix.Flow.HardwareDescription.Variable(partition);
				dataclass.ToDomainClass(domainclass);
			}
			return domainclass;
		}
		/// <summary>
		/// Create a new <see cref='VariableData'/> from the given <see cref='ValraLix.Flow.HardwareDescription.Variable'/>.
		/// </summary>
		public static VariableData ToDataClass(this global::ValraLix.Flow.HardwareDescription.Variable domainclass)
		{
			VariableData dataclass = null;
			if (dataclass == null)
			{
				dataclass = new VariableData();
				domainclass.ToDataClass(dataclass);
			}
			return dataclass;
		}
	}
#endregion
}

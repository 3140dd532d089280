#pragma warning disable 1591

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// The 'EnableableShapeMappedDomainClass' metaclass. Serves as an intermediate metaclass for all domain model elements that will be displayed as shapes.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("a581e1f3-0319-4574-9108-9c2c7e3a8cac")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public abstract class EnableableShapeMappedDomainClass : global::ValraLix.Flow.HardwareDescription.EnableableDomainClass
	{
		#region Constructors, Destructor, Finalizer

		/// <summary>
		/// Initializes a new instance of <see cref="EnableableShapeMappedDomainClass"/> instance.
		/// </summary> 
		/// <param name="partition">The partition.</param>
		/// <param name="propertyAssignments">Property assignments.</param>
		protected EnableableShapeMappedDomainClass(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion // Constructors, Destructor, Finalizer

		#region MetaAttributes
		// Metadata
		public static readonly System.Guid DomainClassId = new System.Guid(0xa581e1f3, 0x0319, 0x4574, 0x91, 0x08, 0x9c, 0x2c, 0x7e, 0x3a, 0x8c, 0xac);

		#endregion
		#region Is, As, Cast
		#endregion
		#region Check for MetaAttribute
		#endregion
		#region Accessor definitions
		#endregion
		#region Store opposite end accessors

		/// <summary>
		/// The 'Targets' reference. Each element refers to another one to which it is 'connected'.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass> Targets
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Targets are the elements at the far end of EnableableRelationship links in which
				// this element is the source.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass>, global::ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass>(global::ValraLix.Flow.HardwareDescription.EnableableRelationship.SourceDomainRoleId);
			}
		}

		/// <summary>
		/// The 'Sources' reference. Each element refers to another one to which it is 'connected'.
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass> Sources
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Sources uses the target role id, so it lists the elements that link to this one.
				return GetRoleCollection<global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass>, global::ValraLix.Flow.HardwareDescription.EnableableShapeMappedDomainClass>(global::ValraLix.Flow.HardwareDescription.EnableableRelationship.TargetDomainRoleId);
			}
		}

		#endregion
	}
}
#pragma warning restore 1591

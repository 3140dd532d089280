namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Design;

	/// <summary>
	/// Base class of every compartment entry a link can start or end at: the fields of a
	/// FieldedDefinitionBase and the inputs and outputs of a CodeBlock. Links name such an entry
	/// by its Guid.
	/// </summary>
	[global::System.CLSCompliant(true)]
	[DomainObjectId("7bbed4ad-8287-4e98-9c06-c77719b3a697")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.FieldBase.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.FieldBase.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel))]
	public abstract class FieldBase : ModelElement
	{
		/// <summary>
		/// Domain Class Id for FieldBase.
		/// </summary>
		public static readonly new Guid DomainClassId = new Guid(0x7bbed4ad, 0x8287, 0x4e98, 0x9c, 0x06, 0xc7, 0x77, 0x19, 0xb3, 0xa6, 0x97);

		private Guid guidPropertyStorage;

		#region Constructor
		/// <summary>
		/// FieldBase domain class constructor.
		/// </summary>
		/// <param name="partition">Partition where this instance will be created.</param>
		/// <param name="propertyAssignments">Property assignments to be set immediately after element is created.</param>
		protected FieldBase(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
			// A new entry gets its own Guid, so a link can tell it apart from its siblings. Fields
			// taken over from a definition and entries read from a file get the stored Guid
			// assigned afterwards; a copy or a toolbox prototype assigns it above and keeps it.
			if (guidPropertyStorage == Guid.Empty)
				Guid = Guid.NewGuid();
		}
		#endregion // Constructor

		#region Guid domain property code

		/// <summary>
		/// Domain Property Id for Guid.
		/// </summary>
		public static readonly Guid GuidDomainPropertyId = new Guid(0x6844eb01, 0x8ec2, 0x44e1, 0xbd, 0xdb, 0x8b, 0x8c, 0x4a, 0x59, 0x2b, 0x62);

		/// <summary>
		/// DomainProperty Guid
		/// </summary>
		[DisplayNameResource("ValraLix.Flow.DataFlow.FieldBase/Guid.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.FieldBase/Guid.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[CategoryResource("ValraLix.Flow.DataFlow.FieldBase/Guid.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DomainObjectId("6844eb01-8ec2-44e1-bddb-8b8c4a592b62")]
		[Browsable(false)]
		public Guid Guid
		{
			[DebuggerStepThrough]
			get
			{
				return this.guidPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				GuidPropertyHandler.Instance.SetValue(this, value);
			}
		}

		internal sealed class GuidPropertyHandler : DomainPropertyValueHandler<FieldBase, Guid>
		{
			private GuidPropertyHandler()
			{
			}
			/// <summary>
			/// Domain Property Id for Guid.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[DebuggerStepThrough]
				get { return FieldBase.GuidDomainPropertyId; }
			}
			public sealed override Guid GetValue(FieldBase element)
			{
				if (element == null) throw new ArgumentNullException("element");
				return element.guidPropertyStorage;
			}
			public sealed override void SetValue(FieldBase element, Guid newValue)
			{
				if (element == null) throw new ArgumentNullException("element");

				Guid oldValue = GetValue(element);
				// The Guid is compared by value; links keep it as their SourceEntry or
				// TargetEntry.
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.guidPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			/// <summary>
			/// Singleton handler instance.
			/// </summary>
			public static readonly GuidPropertyHandler Instance = new GuidPropertyHandler();
		}

		#endregion // Guid domain property code
	}
}

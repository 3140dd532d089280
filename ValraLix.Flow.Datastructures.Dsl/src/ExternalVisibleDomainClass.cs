using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using ValraLix.Flow.Datastructures.DataService;
using ValraLix.VsxTools;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Shell.Interop;
namespace ValraLix.Flow.Datastructures
{
	#region Domain Model
	/// <summary>
	/// DSL definition for DomainClass ExternalVisibleDomainClass.
	/// </summary>
	[DomainObjectId("56a2009d-9d61-44b7-8e42-2eeb8e237ad8")]
	[global::Microsoft.VisualStudio.Modeling.DomainModelOwnerAttribute(typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel))]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	public abstract class ExternalVisibleDomainClass : BaseDomainClass
	{
		#region Constructor, domain class and domain properties
		/// <summary>
		/// DomainClass ExternalVisibleDomainClass domain class id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x56a2009d, 0x9d61, 0x44b7, 0x8e, 0x42, 0x2e, 0xeb, 0x8e, 0x23, 0x7a, 0xd8);

		/// <summary>
		/// DomainProperty ExternalVisibleDomainClass.ExternalVisible domain property id.
		/// </summary>
		public static readonly Guid ExternalVisibleDomainPropertyId = new Guid(0xe9549cec, 0x215c, 0x461f, 0xb4, 0x6b, 0x7a, 0x93, 0xe1, 0x0d, 0xc6, 0xfe);

		/// <summary>
		/// DomainProperty ExternalVisibleDomainClass.InternalRecordId domain property id.
		/// </summary>
		public static readonly Guid InternalRecordIdDomainPropertyId = new Guid(0x6cca4f2d, 0xbc54, 0x4180, 0xa2, 0xfd, 0x44, 0x50, 0x0f, 0xc0, 0x94, 0x50);

		/// <summary>
		/// ExternalVisibleDomainClass domain class constructor.
		/// </summary>
		protected ExternalVisibleDomainClass(Partition partition, PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion

		#region Property ExternalVisible
		/// <summary>
		/// Backing store for DomainProperty ExternalVisible.
		/// </summary>
		private bool externalVisiblePropertyStorage = true;

		/// <summary>
		/// Gets or sets value of DomainProperty ExternalVisible.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(true)]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass/ExternalVisible.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass/ExternalVisible.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass/ExternalVisible.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("e9549cec-215c-461f-b46b-7a93e10dc6fe")]
		public bool ExternalVisible
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.externalVisiblePropertyStorage;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				ExternalVisiblePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Value handler for the ExternalVisible domain property.
		/// </summary>
		internal sealed class ExternalVisiblePropertyHandler : DomainPropertyValueHandler<ExternalVisibleDomainClass, bool>
		{
			private ExternalVisiblePropertyHandler()
			{
			}

			/// <summary>
			/// Gets the DomainPropertyId instance identifying this domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return ExternalVisibleDomainClass.ExternalVisibleDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value of the property on the given element.
			/// </summary>
			/// <param name="element">The element that owns the property.</param>
			/// <returns>Value of the property.</returns>
			public sealed override bool GetValue(ExternalVisibleDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.externalVisiblePropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property on the given element.
			/// </summary>
			/// <param name="element">The element that owns the property.</param>
			/// <param name="newValue">New value for the property</param>
			public sealed override void SetValue(ExternalVisibleDomainClass element, bool newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// The store is touched only when the value actually changes, so writing the same
				// value raises no change events.
				bool oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// The value-changing notification fires before the field is written and the
					// value-changed notification after it, so listeners see the old value first
					// and then the new one.
					ValueChanging(element, oldValue, newValue);
					element.externalVisiblePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// The singleton handler associated with this property.
			/// </summary>
			public readonly static ExternalVisiblePropertyHandler Instance = new ExternalVisiblePropertyHandler();
		}
		#endregion

		#region Property InternalRecordId
		/// <summary>
		/// Backing store for DomainProperty InternalRecordId.
		/// </summary>
		private byte internalRecordIdPropertyStorage;

		/// <summary>
		/// Gets or sets value of DomainProperty InternalRecordId.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass/InternalRecordId.DisplayName", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.CategoryResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass/InternalRecordId.Category", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute("ValraLix.Flow.Datastructures.ExternalVisibleDomainClass/InternalRecordId.Description", typeof(global::ValraLix.Flow.Datastructures.DatastructuresDomainModel), "ValraLix.Flow.Datastructures.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("6cca4f2d-bc54-4180-a2fd-44500fc09450")]
		public byte InternalRecordId
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.internalRecordIdPropertyStorage;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				InternalRecordIdPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Value handler for the InternalRecordId domain property.
		/// </summary>
		internal sealed class InternalRecordIdPropertyHandler : DomainPropertyValueHandler<ExternalVisibleDomainClass, byte>
		{
			private InternalRecordIdPropertyHandler()
			{
			}

			/// <summary>
			/// Gets the DomainPropertyId instance identifying this domain property.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[System.Diagnostics.DebuggerStepThrough]
				get { return ExternalVisibleDomainClass.InternalRecordIdDomainPropertyId; }
			}

			/// <summary>
			/// Gets the value of the property on the given element.
			/// </summary>
			/// <param name="element">The element that owns the property.</param>
			/// <returns>Value of the property.</returns>
			public sealed override byte GetValue(ExternalVisibleDomainClass element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.internalRecordIdPropertyStorage;
			}

			/// <summary>
			/// Sets the value of the property on the given element.
			/// </summary>
			/// <param name="element">The element that owns the property.</param>
			/// <param name="newValue">New value for the property</param>
			public sealed override void SetValue(ExternalVisibleDomainClass element, byte newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// Writing an equal value is skipped, so it raises no change notifications.
				byte oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// The record number is stored as a byte, so it is limited to the range 0 to
					// 255.
					ValueChanging(element, oldValue, newValue);
					element.internalRecordIdPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}

			/// <summary>
			/// The singleton handler associated with this property.
			/// </summary>
			public readonly static InternalRecordIdPropertyHandler Instance = new InternalRecordIdPropertyHandler();
		}
		#endregion

		/// <summary>
		/// This method gets called when an element if configured during a merge. Override to adjust generated InternalRecordId properties
		/// </summary>
		/// <param name="elementGroup"></param>
		protected override void MergeConfigure(ElementGroup elementGroup)
		{
			// The base merge step runs first; the record number is assigned only after it.
			base.MergeConfigure(elementGroup);
			var dte = CurrentDTE.Instance;
			var dataService =
				ServiceProvider.GetService(typeof (SDatastructureDataService)) as
				IDatastructureDataService;
			Debug.Assert(dataService != null, "IDatastructureDataService");
			var rdt = ServiceProvider.GetService(typeof(IVsRunningDocumentTable)) as IVsRunningDocumentTable;
			Debug.Assert(rdt != null, "IVsRunningDocumentTable");
			HierarchyItem activeProject = null;
			// The project is found by matching the active editor document against the open
			// documents, so the model being edited must be the active document.
			var rdts = rdt.GetDocDataForOpenDocuments();
			foreach (var info in rdts)
			{
				if (info.MkDocument == dte.ActiveDocument.FullName)
				{
					activeProject = info.Item;
					break;
				}
			}
			Debug.Assert(activeProject != null, "HierarchyItem");
			// If no open document matches, the element keeps the record number it already had.
			if (activeProject == null)
				return;
			var dataserviceResult = dataService.GetAllDatastructures(activeProject.VsHierarchy);
			// Starting from 0 lets any empty category simply drop out of the maximum.
			byte maxValue = 0;
			// Max throws on an empty sequence, so each category is checked for Count > 0 before it
			// is used.
			if(dataserviceResult.OutputEvents.Count>0)
				maxValue = dataserviceResult.OutputEvents.Max(outputEvent=>outputEvent.InternalRecordId);
			if (dataserviceResult.Variables.Count > 0)
				maxValue = Math.Max(maxValue,dataserviceResult.Variables.Max(variable => variable.InternalRecordId));
			if (dataserviceResult.Functions.Count > 0)
			{
				maxValue = Math.Max(maxValue, dataserviceResult.Functions.Max(function => function.InternalRecordId));
				// A function's return value has its own record number, and it must also count
				// toward the maximum.
				maxValue = Math.Max(maxValue, dataserviceResult.Functions.Max(function => function.InternalRecordIdForReturn));
			}
			if (dataserviceResult.Records.Count > 0)
				maxValue = Math.Max(maxValue, dataserviceResult.Records.Max(record => record.RecordId));
			// The floor of 127 keeps new numbers above the reserved low range: if the highest
			// number in use is 40, the result is 127 + 1 = 128.
			maxValue = Math.Max(maxValue, (byte)127);
			// With no unused number left up to 255 the element keeps the one it already had, as
			// when no open document matches. A function needs two: its own and its return value's.
			if (maxValue >= byte.MaxValue - (this is Function ? 1 : 0))
				return;
			// increment the max value so we have the next unused one
			maxValue++;
			InternalRecordId = maxValue;
			
			// if we have a function, then set the internalrecord Id for the return value
			var func = this as Function;
			if (func != null)
			{
				// The return value takes the number right after the function's: a function given
				// 128 gets 129 for its return value.
				func.InternalRecordIdForReturn = (byte)(InternalRecordId + 1);
			}
		}
	}
	#endregion
}

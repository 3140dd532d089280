using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.TextTemplating;

namespace ValraLix.Flow.DataFlow
{
	#region Domain model reopening

	[ValidationState(ValidationState.Enabled)]
	[DomainObjectId("b4e2df1a-8e66-42bf-9274-0988b763bdfb")]
	[DisplayNameResource("ValraLix.Flow.DataFlow.Operation.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DescriptionResource("ValraLix.Flow.DataFlow.Operation.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
	[DomainModelOwner(typeof(DataFlowDomainModel))]
	[CLSCompliant(true)]
	[DebuggerDisplay("{GetType().Name,nq} (Text = {Text})")]
	public class Operation : TransformationBase
	{
		#region ToString
		/// <summary>
		/// Get the string representation of a <see cref="Operation"/> element.
		/// </summary>
		/// <returns>A <see cref="string"/> representation of this instance.</returns>
		public override string ToString()
		{
			// Built from Kind rather than Text, so it gives the enum name, such as "LogicalAnd",
			// not the "AND" label.
			return Kind + " (" + GetType().Name + ")";
		}
		#endregion
		#region GetTextValue
		/// <summary>
		/// Accessor for event GetValue for property Text.
		/// </summary>
	    public string GetTextValue()
		{
		
			// Text is calculated from Kind on every read, so changing Kind changes the displayed
			// label with nothing stored.
			switch (Kind)
			{
				case OperationKind.LogicalNot : return "NOT";
				case OperationKind.LogicalAnd : return "AND";
				case OperationKind.LogicalOr : return "OR";
				case OperationKind.LogicalXor : return "XOR";
				case OperationKind.True : return "true";
				case OperationKind.False : return "false";
				// In release builds an unknown kind shows "?" instead of failing.
				default : Debug.Fail("Whats kind of operation is it?"); return "?"; 
			}
		}
		#endregion
		#region AcceptIncomingConnection
		public bool AcceptIncomingConnection()
		{
			switch (Kind)
			{
				// The check runs before the new link is added, so "fewer than 1" caps NOT at
				// exactly one input.
				case OperationKind.LogicalNot : return SourceFlowElements.Count<1;
				case OperationKind.LogicalAnd : return true;
				case OperationKind.LogicalOr : return true;
				// Same rule for XOR: a link is accepted only while fewer than two exist, so XOR
				// ends with at most two inputs.
				case OperationKind.LogicalXor : return SourceFlowElements.Count<2;
				// Constants take no inputs at all, so every incoming link is refused.
				case OperationKind.True : return false;
				case OperationKind.False : return false;
				// An unknown kind refuses connections in release builds, where Debug.Fail does
				// nothing.
				default : Debug.Fail("Whats kind of operation is it?"); return false; 
			}
		}
		#endregion

		#region Validation
		/// <summary>
		/// Validation method for the ValidateInputCount validator configured using
		/// the attribute instance below.
		/// </summary>
		[ValidationMethod(ValidationCategories.Open|ValidationCategories.Save|ValidationCategories.Menu)]
		private void ValidateInputCount(ValidationContext context)
		{
			// Any kind the switch does not list keeps min and max at 0, so any input to it is
			// reported as too many.
			int min = 0;
			int max = 0;
			switch (Kind)
			{
				case OperationKind.True:
				case OperationKind.False:
					min = max = 0;
					break;
				case OperationKind.LogicalNot:
					min = max = 1;
					break;
				case OperationKind.LogicalXor:
					min = max = 2;
					break;
				case OperationKind.LogicalAnd:
				case OperationKind.LogicalOr:
					min = 2;
					// AND and OR have no practical upper limit; int.MaxValue lets the max check
					// never fail for them.
					max = int.MaxValue;
					break;
			}
			int count = SourceFlowElements.Count;

			string message;
			// Both checks run on their own, but min never exceeds max, so at most one error is
			// logged per validation.
			if (count < min)
			{
				// Messages embed ToString(), so a three-input XOR reads, for example, "The
				// LogicalXor (Operation) Operation must not have more than 2 incomming
				// connections."
				message = string.Format("The {0} Operation needs at least {1} incomming connections.", ToString(), min);
				context.LogError(message, "Operation.ValidateInputCount", this);
			}
			// For AND and OR with one input only the min check fires, and with zero inputs it also
			// fires, since 0 < 2.
			if (count > max)
			{
				message = string.Format("The {0} Operation must not have more than {1} incomming connections.", ToString(), max);
				context.LogError(message, "Operation.ValidateInputCount", this);
			}
		}
		#endregion

		#region Constructor, domain properties
		/// <summary>
		/// DomainClass Id for element type ('ValraLix.Flow.DataFlow.Operation').
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0xb4e2df1a, 0x8e66, 0x42bf, 0x92, 0x74, 0x09, 0x88, 0xb7, 0x63, 0xbd, 0xfb);

		/// <summary>
		/// Initializes a new instance of <see cref="Operation"/>.
		/// </summary>
		/// <param name="store">
		/// <see cref="Store"/> where the new instance will reside.
		/// </param>
		/// <param name="propertyAssignments">
		/// List of domain property id/value pairs to set once the element is
		/// initialized. Using this list avoids additional property-setting notifications
		/// firing, and will ensure no property rules fire either. Therefore this should
		/// be the preferred way to set property values in anyRole players that must be set
		/// when the relationship is first initialized. This array can be empty, but it cannot
		/// be null.
		/// </param>
		public Operation(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store == null) ? null : store.DefaultPartitionForClass(DomainClassId), propertyAssignments)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Operation"/>.
		/// </summary>
		/// <param name="partition">
		/// <see cref="Partition"/> where the new instance will be put.
		/// </param>
		/// <param name="propertyAssignments">
		/// List of domain property id/value pairs to set once the element is
		/// initialized. Using this list avoids additional property-setting notifications
		/// firing, and will ensure no property rules fire either. Therefore this should
		/// be the preferred way to set property values in any RolePlayer that must be set
		/// when the relationship is first initialized. This array can be empty, but it cannot
		/// be null.
		/// </param>
		public Operation(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}


		#region Kind domain property code

		/// <summary>
		/// Domain Property Id for Kind (Kind).
		/// </summary>
		/// <remarks>
		/// Category = ValraLix.Flow.DataFlow.Operation/Kind.Category [regenerate code if changed]
		/// Description = ValraLix.Flow.DataFlow.Operation/Kind.Description [regenerate code if changed]
		/// DisplayName = ValraLix.Flow.DataFlow.Operation/Kind.DisplayName [regenerate code if changed]
		///</remarks>
		public readonly static Guid KindDomainPropertyId = new Guid(0x71177800, 0xfe17, 0x42f9, 0x84, 0xfb, 0x96, 0x39, 0xbf, 0x72, 0xb4, 0x2d);

		/// <summary>
		/// Storage for Kind
		/// </summary>
		private OperationKind kindPropertyStorage;

		/// <summary>
		/// Gets or sets the value of Kind domain property.
		/// </summary>
		[CategoryResource("ValraLix.Flow.DataFlow.Operation/Kind.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.Operation/Kind.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.Operation/Kind.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Browsable(false)]
		[ReadOnly(true)]
		[DomainObjectId("71177800-fe17-42f9-84fb-9639bf72b42d")]
		public OperationKind Kind
		{
			[DebuggerStepThrough]
			get
			{
				return kindPropertyStorage;
			}
			[DebuggerStepThrough]
			set
			{
				// Goes through the handler rather than writing the field, so the store sees the
				// change through its change notifications.
				KindPropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// This class is the single place that code should access the value of the 
		/// Kind property, whether on this or any related element.
		/// </summary>
		internal sealed class KindPropertyHandler : DomainPropertyValueHandler<Operation, OperationKind>
		{
			private KindPropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// This is the ID of the domain property (Kind).
			/// Callers should access it but not depend on it because it may change in
			/// future versions of the domain modeling framework.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get { return KindDomainPropertyId; } }

			/// <summary>
			/// This is the one property value accessor where the framework cannot
			/// enforce correct access to this property, because it doesn't know which class
			/// the element that's passed in is supposed to be.
			/// Strongly recommended that user code not call this, but call <see cref="GetValue"/> instead
			/// so that the framework can enforce correctness.
			/// </summary>
			public sealed override OperationKind GetValue(Operation element)
			{
				// Null checks come first so a missing element fails here, not deep inside the
				// property machinery.
				if (element == null) throw new ArgumentNullException("element");
				
				return element.kindPropertyStorage;
			}
			
			/// <summary>
			/// This is the one property value accessor where the framework cannot
			/// enforce correct access to this property, because it doesn't know which class
			/// the element that's passed in is supposed to be.
			/// Strongly recommended that user code not call this, but call <see cref="SetValue"/>
			/// instead so that the framework can enforce correctness.
			/// </summary>
			public sealed override void SetValue(Operation element, OperationKind newValue)
			{
				if (element == null) throw new ArgumentNullException("element");
				
				OperationKind oldValue = GetValue(element);
				// Assigning the current value does nothing, and raises neither ValueChanging nor
				// ValueChanged.
				if (newValue != oldValue)
				{
					// ValueChanging runs while the field still holds the old value and
					// ValueChanged after the new one is stored, so this order must stay.
					ValueChanging(element, oldValue, newValue);
					element.kindPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			
			/// <summary>
			/// Static instance of <see cref="KindPropertyHandler"/> class. This is the one
			/// instance to call methods on, not the instance(s) that may hang off various
			/// elements. 
			/// </summary>
			public static readonly KindPropertyHandler Instance = new KindPropertyHandler();
		}
		#endregion

		#region Text domain property code

		/// <summary>
		/// Domain Property Id for Text (Text).
		/// </summary>
		/// <remarks>
		/// Category = ValraLix.Flow.DataFlow.Operation/Text.Category [regenerate code if changed]
		/// Description = ValraLix.Flow.DataFlow.Operation/Text.Description [regenerate code if changed]
		/// DisplayName = ValraLix.Flow.DataFlow.Operation/Text.DisplayName [regenerate code if changed]
		///</remarks>
		public readonly static Guid TextDomainPropertyId = new Guid(0xc482b8ba, 0xe920, 0x4f4a, 0x88, 0x45, 0xf5, 0xd5, 0x98, 0xbc, 0x53, 0x0c);

		/// <summary>
		/// Gets the value of Text domain property.
		/// </summary>
		[CategoryResource("ValraLix.Flow.DataFlow.Operation/Text.Category", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DisplayNameResource("ValraLix.Flow.DataFlow.Operation/Text.DisplayName", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[DescriptionResource("ValraLix.Flow.DataFlow.Operation/Text.Description", typeof(global::ValraLix.Flow.DataFlow.DataFlowDomainModel), "ValraLix.Flow.DataFlow.GeneratedCode.DomainModelResx")]
		[Browsable(false)]
		[ReadOnly(true)]
		[ElementName(typeof(NonUniqueElementNameProvider))]
		[DomainProperty(Kind = DomainPropertyKind.Calculated)]
		[DomainObjectId("c482b8ba-e920-4f4a-8845-f5d598bc530c")]
		public string Text
		{
			[DebuggerStepThrough]
			get
			{
				return TextPropertyHandler.Instance.GetValue(this);
			}
		}

		/// <summary>
		/// This class is the single place that code should access the value of the 
		/// Text property, whether on this or any related element.
		/// </summary>
		internal sealed class TextPropertyHandler : CalculatedPropertyValueHandler<Operation, string>
		{
			private TextPropertyHandler()
				: base()
			{
			}
			
			/// <summary>
			/// This is the ID of the domain property (Text).
			/// Callers should access it but not depend on it because it may change in
			/// future versions of the domain modeling framework.
			/// </summary>
			public sealed override Guid DomainPropertyId { [DebuggerStepThrough] get { return TextDomainPropertyId; } }

			/// <summary>
			/// Calculates the value of this property on demand.
			/// Strongly recommended that user code not call this, but call <see cref="GetValue"/> instead
			/// so that the framework can enforce correctness.
			/// </summary>
			public sealed override string GetValue(Operation element)
			{
				if (element == null) throw new ArgumentNullException("element");
				
				// Only this call decides what Text shows; there is no backing field for it.
				return element.GetTextValue();
			}
			
			/// <summary>
			/// Static instance of <see cref="TextPropertyHandler"/> class. This is the one
			/// instance to call methods on, not the instance(s) that may hang off various
			/// elements. 
			/// </summary>
			public static readonly TextPropertyHandler Instance = new TextPropertyHandler();
		}
		#endregion
		#endregion
	}
	#endregion
}

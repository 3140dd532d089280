using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Validation;
namespace ValraLix.Flow.HardwareDescription
{
	#region HardwareDescriptionModel domain class
	/// <summary>
	/// DomainClass HardwareDescriptionModel.
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("e08554d6-8641-4398-b22e-4727ba5d1f6e")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModel.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel))]
	[ValraLix.Dsl.UserRestrictions.RestrictElementMerge(2, "DataType", true)]
	[ValraLix.Dsl.UserRestrictions.RestrictElementMerge(4, "DataType", true)]
	[Microsoft.VisualStudio.Modeling.Validation.ValidationState(Microsoft.VisualStudio.Modeling.Validation.ValidationState.Enabled)]
	[ValraLix.Dsl.UserRestrictions.RestrictElementMerge(1, "DataType", false)]
	[ValraLix.Dsl.UserRestrictions.RestrictElementMerge(3, "DataType", false)]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModel.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	public class HardwareDescriptionModel : Microsoft.VisualStudio.Modeling.ModelElement
	{
		#region public guid DomainClassId
		/// <summary>
		/// Domain Class HardwareDescriptionModel.DomainClassId
		/// </summary>
		/// <remarks>
		/// Use DomainClassId to reference the class in a partition, find directives, at design-time.
		/// </remarks>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xe08554d6, 0x8641, 0x4398, 0xb2, 0x2e, 0x47, 0x27, 0xba, 0x5d, 0x1f, 0x6e);
		#endregion
		#region public guid VersionDomainPropertyId
		/// <summary>
		/// DomainProperty HardwareDescriptionModel.VersionDomainPropertyId
		/// </summary>
		/// <remarks>
		/// Use VersionDomainPropertyId to reference the property in design-time directives and metadata.
		/// </remarks>
		public static readonly global::System.Guid VersionDomainPropertyId = new global::System.Guid(0xc97ab4d7, 0x34ad, 0x4bb4, 0x99, 0xd4, 0x19, 0x8d, 0x72, 0x62, 0x21, 0x4b);
		#region VersionPropertyHandler
		/// <summary>
		/// Handler for Version domain property.
		/// </summary>
		internal sealed class VersionPropertyHandler : Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel, int>
		{
			#region Constructor, domain property id
			/// <summary>
			/// VersionPropertyHandler singleton constructor.
			/// </summary>
			private VersionPropertyHandler() : base()
			{
			}
			/// <summary>
			/// Gets the public Id representing this domain property.
			/// </summary>
			/// <value>Guid</value>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get { return VersionDomainPropertyId; }
			}
			#endregion
			#region Static field and GetValue method
			/// <summary>
			/// A singleton instance of the domain property handler.
			/// </summary>
			public static readonly global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel.VersionPropertyHandler Instance = new global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel.VersionPropertyHandler();
			/// <summary>
			/// Retrieve the value of the domain property from the instance.
			/// </summary>
			/// <param name="element">Element to get domain property value from.</param>
			/// <returns>Domain property value.</returns>
			public sealed override int GetValue(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel element)
			{
				// The handler is a shared singleton, so the element must always be passed in and
				// is checked here.
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.versionPropertyStorage;
			}
			#endregion
			#region SetValue method
			/// <summary>
			/// Set value of the Version domain property.
			/// Use this method to avoid raising property changed events.
			/// </summary>
			/// <param name="element">Element to set domain property value on.</param>
			/// <param name="newValue">New domain property value.</param>
			public sealed override void SetValue(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionModel element, int newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				// SetValue does nothing when the value is unchanged, so no change events are
				// raised for a same-value assignment.
				int oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					// The changing and changed notifications bracket the storage write. Observers
					// of ValueChanging still see the old value in the element.
					ValueChanging(element, oldValue, newValue);
					element.versionPropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
			#endregion
		}
		#endregion
		#endregion
		#region Constructor
		/// <summary>
		/// HardwareDescriptionModel Constructor
		/// </summary>
		/// <param name="store">A DomainDataStore where the new ModelElement is to be created</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs</param>
		public HardwareDescriptionModel(Microsoft.VisualStudio.Modeling.Store store, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: this((store == null ? null : store.DefaultPartitionForClass(DomainClassId)), propertyAssignments)
		{
		}
		/// <summary>
		/// HardwareDescriptionModel Constructor
		/// </summary>
		/// <param name="partition">Partition where new element is to be created.</param>
		/// <param name="propertyAssignments">List of domain property id/value pairs.</param>
		public HardwareDescriptionModel(Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}
		#endregion
		#region Properties
		#region Version domain property code
		/// <summary>
		/// The property is hidden and read-only in the property grid, so users cannot edit it
		/// there. Code can still set it.
		/// </summary>
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModel/Version.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.HardwareDescriptionModel/Version.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.ComponentModel.DefaultValueAttribute(1)]
		[global::System.ComponentModel.ReadOnly(true)]
		[global::System.ComponentModel.Browsable(false)]
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c97ab4d7-34ad-4bb4-99d4-198d7262214b")]
		public int Version
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.versionPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// The setter goes through the handler, so the change passes through ValueChanging
				// and ValueChanged rather than writing the field directly.
				VersionPropertyHandler.Instance.SetValue(this, value);
			}
		}
		/// <summary>
		/// This starts at 1 to match DefaultValueAttribute(1). If the two disagree, the property
		/// grid and serializer would treat the initial value as non-default.
		/// </summary>
		private int versionPropertyStorage = 1;
		#endregion
		#region Role collections
		/// <summary>
		/// Gets the Platforms embedded in this model.
		/// </summary>
		public virtual LinkedElementCollection<Platform> Platforms
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// This returns a live collection over the embedding links. Adding to it or
				// removing from it changes the model inside the current transaction.
				return GetRoleCollection<LinkedElementCollection<Platform>, Platform>(HardwareDescriptionModelHasPlatforms.HardwareDescriptionModelDomainRoleId);
			}
		}
		/// <summary>
		/// Gets the DataTypes embedded in this model.
		/// </summary>
		public virtual LinkedElementCollection<DataType> DataTypes
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<LinkedElementCollection<DataType>, DataType>(HardwareDescriptionModelHasDataTypes.HardwareDescriptionModelDomainRoleId);
			}
		}
		/// <summary>
		/// Gets the Comments embedded in this model.
		/// </summary>
		public virtual LinkedElementCollection<Comment> Comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return GetRoleCollection<LinkedElementCollection<Comment>, Comment>(HardwareDescriptionModelHasComments.HardwareDescriptionModelDomainRoleId);
			}
		}
		#endregion
		#endregion
		#region Implementation of CanMerge() and MergeRelate()
		/// <summary>
		/// Determine if the specified partition can merge the root element represented by the specified proto element and its children
		/// into a diagram for the specified element group prototype.
		/// </summary>
		/// <param name="rootElement">Proto element for the root model element that may need to be merged.</param>
		/// <param name="elementGroupPrototype">Element group prototype for the root element of the top-level element group that is performing the merge.</param>
		/// <returns>true if the model can merge the element and its children into the diagram.</returns>
		/// <remarks>Generated by a model rule.</remarks>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			// A null prototype is rejected outright. A null rootElement is allowed and goes to the
			// base class.
			if (elementGroupPrototype == null)
			{
				throw new ArgumentNullException("elementGroupPrototype");
			}
			if (rootElement != null)
			{
				// This assumes the proto element's class is known to this store's directory.
				// GetDomainClass is called without a null check.
				DomainClassInfo info = this.Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				// The checks use IsDerivedFrom, so subclasses merge the same way as their base.
				// Comment is tested first and is always accepted.
				if (info.IsDerivedFrom(Comment.DomainClassId))
				{
					return true;
				}
				if (info.IsDerivedFrom(DataType.DomainClassId))
				{
					return CanMergeDataType(rootElement, elementGroupPrototype);
				}
				if (info.IsDerivedFrom(Platform.DomainClassId))
				{
					return CanMergePlatform(rootElement, elementGroupPrototype);
				}
			}
			// Anything that is not a Comment, DataType or Platform, and a null rootElement, falls
			// back to the base decision.
			return base.CanMerge(rootElement, elementGroupPrototype);
		}
		/// <summary>
		/// Relate the specified model element to the correct element in this model during a merge operation and add it
		/// to the specified element group.
		/// </summary>
		/// <param name="sourceElement">The source model element to be merged into this model during a merge operation.</param>
		/// <param name="elementGroup">The element group for shapes needed to merge the new model element.</param>
		/// <remarks>
		/// Generated by a model rule.
		/// </remarks>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			// MergeRelate requires a source element. An element of an unhandled type reaches the
			// base implementation.
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			// The types are tested in the same order as in CanMerge. Each element joins exactly
			// one embedding collection, and the method then returns.
			Comment comment = sourceElement as Comment;
			if (comment != null)
			{
				Comments.Add(comment);
				return;
			}
			DataType dataType = sourceElement as DataType;
			if (dataType != null)
			{
				DataTypes.Add(dataType);
				return;
			}
			Platform platform = sourceElement as Platform;
			if (platform != null)
			{
				Platforms.Add(platform);
				return;
			}
			// When the top-level transaction's context carries this key, an ExtensionElement is
			// accepted without creating any link. Otherwise it falls through to the base merge
			// like any other unknown element.
			if (sourceElement is ExtensionElement && sourceElement.Store.TransactionManager.CurrentTransaction.TopLevelTransaction.Context.ContextInfo.ContainsKey("{9DAFD42A-DC0E-4d78-8C3F-8266B2CF8B33}")) return;
			base.MergeRelate(sourceElement, elementGroup);
		}
		#endregion
		#region Implementation of MergeDisconnect()
		/// <summary>
		/// Disconnect the specified model element from this model during a merge operation.
		/// Note that this is only push-down propagation, we need to override OnDeleted to handle pull-up propagating deletes done on diagram.
		/// </summary>
		/// <param name="sourceElement">The source model element to be disconnected from this model during a merge operation.</param>
		/// <remarks>Generated by a model rule.</remarks>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
			{
				throw new ArgumentNullException("sourceElement");
			}
			Comment comment = sourceElement as Comment;
			if (comment != null)
			{
				// All links between this model and the element are removed, in case there are
				// several. Deleting the link with both role ids should take the embedded element
				// with it only as far as the relationship's propagation rules say.
				foreach (HardwareDescriptionModelHasComments link in HardwareDescriptionModelHasComments.GetLinks(this, comment))
				{
					link.Delete(HardwareDescriptionModelHasComments.HardwareDescriptionModelDomainRoleId, HardwareDescriptionModelHasComments.CommentDomainRoleId);
				}
				return;
			}
			DataType dataType = sourceElement as DataType;
			if (dataType != null)
			{
				foreach (HardwareDescriptionModelHasDataTypes link in HardwareDescriptionModelHasDataTypes.GetLinks(this, dataType))
				{
					link.Delete(HardwareDescriptionModelHasDataTypes.HardwareDescriptionModelDomainRoleId, HardwareDescriptionModelHasDataTypes.DataTypeDomainRoleId);
				}
				return;
			}
			Platform platform = sourceElement as Platform;
			if (platform != null)
			{
				foreach (HardwareDescriptionModelHasPlatforms link in HardwareDescriptionModelHasPlatforms.GetLinks(this, platform))
				{
					link.Delete(HardwareDescriptionModelHasPlatforms.HardwareDescriptionModelDomainRoleId, HardwareDescriptionModelHasPlatforms.PlatformDomainRoleId);
				}
				return;
			}
			// Elements of other types are left to the base class.
			base.MergeDisconnect(sourceElement);
		}
		#endregion
		#region ValidationMethod EachCustomValidationMethod
		/// <summary>
		/// Checks for ambiguous monikers.
		/// </summary>
		/// <param name="context">Validation context.</param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Menu | ValidationCategories.Load)]
		private void ValidateMonikerAmbiguity(global::Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// During deserialization the check is skipped, because an ambiguous moniker already
			// fails when it is resolved. The check therefore only runs on a model that has already
			// loaded.
			if (this.Store.InSerializationTransaction)
			{
				// Ambiguous monikers cannot be loaded (as monikers);
				// the creation of the ambiguity causes an exception during resolution.
				// Therefore, when this rule fires during loading (the 'customer' case),
				// do nothing;
				// this model cannot be saved if ambiguities are permitted.
				// If this code is executing in the designer (i.e., during
				// the 'vendor' case), loading legal models does not
				// result in ambiguous monikers.  Therefore, because a model must
				// be valid (save-compatible) to save, this code can safely
				// confine its activity to testing the model.
				return;
			}
			// The resolvers are shared per store through the serialization helper, so this method
			// changes their state. That is why they are reset and cleared at the end.
			IDictionary<Guid, IMonikerResolver> monikerResolvers = global::ValraLix.Flow.HardwareDescription.HardwareDescriptionSerializationHelper.Instance.GetMonikerResolvers(this.Store);
			foreach (ModelElement element in this.Store.ElementDirectory.AllElements)
			{
				Guid domainModelId = element.GetDomainClass().DomainModel.Id;
				IMonikerResolver resolver = null;
				// Elements whose domain model has no resolver, or whose resolver is not a
				// SimpleMonikerResolver, are skipped silently.
				if (monikerResolvers.TryGetValue(domainModelId, out resolver) && resolver != null)
				{
					SimpleMonikerResolver simpleMonikerResolver = resolver as SimpleMonikerResolver;
					if (simpleMonikerResolver != null)
					{
						try
						{
							// Feeding each element in turn makes the resolver throw on the second
							// element that claims an existing moniker. Each clash is logged, and
							// the loop keeps going so that all clashes are reported in one pass.
							simpleMonikerResolver.ProcessAddedElement(element);
						}
						catch (AmbiguousMonikerException exc)
						{
							// The error is attached to both this model and the element that
							// already held the moniker, so the user can navigate to either.
							context.LogError(
								string.Format(
									CultureInfo.CurrentCulture,
									HardwareDescriptionDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"),
									exc.Moniker,
									SerializationUtilities.GetElementName(element),
									SerializationUtilities.GetElementName(exc.Element)),
								"AmbiguousMoniker",
								this,
								exc.Element);
						}
					}
				}
			}
			// Clear the resolvers for the next pass
			foreach (IMonikerResolver resolver in monikerResolvers.Values)
			{
				SimpleMonikerResolver simpleMonikerResolver = resolver as SimpleMonikerResolver;
				if (simpleMonikerResolver != null)
				{
					// Without a reset, the next validation pass would see every element as a
					// duplicate of itself from this pass.
					simpleMonikerResolver.Reset();
				}
			}
			// The dictionary itself is emptied too, so the next call to GetMonikerResolvers starts
			// from a clean set.
			monikerResolvers.Clear();
		}
		#endregion
		#region Methods
		/// <summary>
		/// Checks that the model holds the platforms its description kind requires.
		/// </summary>
		/// <param name="context"></param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidatePlatformCount(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// Restriction modes 3 and 4 are treated as a driver description and every other mode
			// as a hardware description. The RestrictElementMerge attributes on this class use the
			// same mode numbers: they pass true for DataType in modes 2 and 4 and false in modes 1
			// and 3.
			int restrictionMode = ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.GetRestrictionMode(this.Store);
			bool isDriverDescription = restrictionMode == 3 || restrictionMode == 4;
			if (isDriverDescription)
			{
				// A driver description can break both rules at once. For example, one hardware
				// platform plus no driver platform logs two errors, not one.
				if (Platforms.OfType<HardwarePlatform>().Count() > 0)
				{
					context.LogError("The Driver Description must not contain any Hardware Platform.", "HardwareDescriptionModel.ValidatePlatformCount", this);
				}
				// This means exactly one driver platform: zero or two or more are both errors.
				if (Platforms.OfType<DriverPlatform>().Count() != 1)
				{
					context.LogError("The Driver Description must contain exactly one Driver Platform.", "HardwareDescriptionModel.ValidatePlatformCount", this);
				}
			}
			else if (Platforms.OfType<HardwarePlatform>().Count() != 1)
			{
				context.LogError("The Hardware Description must contain exactly one Hardware Platform.", "HardwareDescriptionModel.ValidatePlatformCount", this);
			}
		}
		/// <summary>
		/// Checks the uniqueness of names under 'Names' and reports errors.
		/// </summary>
		/// <param name="context"></param>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateNames(Microsoft.VisualStudio.Modeling.Validation.ValidationContext context)
		{
			// Only DataTypes are checked for name uniqueness. Platforms and comments may share
			// names.
			ValraLix.Dsl.ValidationHelper.CheckNameUniqueness(context, DataTypes, "HardwareDescriptionModel.ValidateNames", r => r.Name);
		}
		#endregion
		#region UserMerge
		/// <summary>
		/// Code that checks restrictions.
		/// </summary>
		/// <param name="element">The element that wants to be merged.</param>
		/// <param name="prototype">The rule.</param>
		/// <see cref="ElementGroupPrototype.CanMerge"/>
		/// <returns>True if merge is to be allowed.</returns>
		private bool CanMergeDataType(ProtoElementBase element, ElementGroupPrototype prototype)
		{
			// Whether data types may be added depends on the store's restriction mode, not on this
			// model's contents.
			return ValraLix.Dsl.UserRestrictions.UserRestrictionProvider.AllowMerge(this, "DataType");
		}
		private bool CanMergePlatform(ProtoElementBase element, ElementGroupPrototype prototype)
		{
			// Any existing platform blocks the merge, whatever its kind, so the toolbox can add at
			// most one platform. The exactly-one rule for each description kind is enforced only
			// by ValidatePlatformCount, not here.
			return Platforms.Count == 0;
		}
		#endregion UserMerge
	}
	#endregion
}

namespace ValraLix.Flow.Datastructures
{
	#region Closures 
	/// <summary>
	/// The Delete Closure for the Datastructures domain model.
	/// Domain Specific Language for editing data structures
	/// </summary>
	/// <remarks>
	/// Represents the collection of relationship types that cascade delete from parent to child.
	/// </remarks>
	[global::System.CLSCompliant(true)]
	public class DatastructuresDeleteClosureBase : global::Microsoft.VisualStudio.Modeling.IElementVisitorFilter
	{
		/// <summary>
		/// Implements <see cref="M:Microsoft.VisualStudio.Modeling.IElementVisitorFilter.ShouldVisitRelationship(Microsoft.VisualStudio.Modeling.ElementWalker,Microsoft.VisualStudio.Modeling.ModelElement,Microsoft.VisualStudio.Modeling.DomainRoleInfo,Microsoft.VisualStudio.Modeling.DomainRelationshipInfo,Microsoft.VisualStudio.Modeling.ElementLink)"/>.
		/// The domain model automatically follows the embedding relationships for the elements in the closure.
		/// </summary>
		/// <param name="walker">The walker using this filter. This parameter cannot be null.</param>
		/// <param name="sourceElement">The element from which this walk step is starting. This parameter cannot be null.</param>
		/// <param name="targetRelationship">The relationship to be walked along. This parameter cannot be null.</param>
		/// <param name="sourceRoleInfo">The domain role info for the role on the source element. This parameter cannot be null.</param>
		/// <param name="domainRelationshipInfo">The domain relationship info from the metadata store. This parameter cannot be null.</param>
		/// <returns>value indicating whether or not to visit the relationship and continue the closure.</returns>
		/// <remarks>See <see cref="M:Microsoft.VisualStudio.Modeling.IElementVisitorFilter.ShouldVisitRelationship(Microsoft.VisualStudio.Modeling.ElementWalker,Microsoft.VisualStudio.Modeling.ModelElement,Microsoft.VisualStudio.Modeling.DomainRoleInfo,Microsoft.VisualStudio.Modeling.DomainRelationshipInfo,Microsoft.VisualStudio.Modeling.ElementLink)"/>.</remarks>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRelationship(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo sourceRoleInfo, global::Microsoft.VisualStudio.Modeling.DomainRelationshipInfo domainRelationshipInfo, global::Microsoft.VisualStudio.Modeling.ElementLink targetRelationship)
		{
			// Returning Yes here means no link is ever excluded at this step.
			return global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes;
		}

		/// <summary>
		/// Implements <see cref="M:Microsoft.VisualStudio.Modeling.IElementVisitorFilter.ShouldVisitRolePlayer(Microsoft.VisualStudio.Modeling.ElementWalker,Microsoft.VisualStudio.Modeling.ModelElement,Microsoft.VisualStudio.Modeling.ElementLink,Microsoft.VisualStudio.Modeling.DomainRoleInfo,Microsoft.VisualStudio.Modeling.ModelElement)"/>.
		/// This method implements the behavior that those relationships and roles explicitly listed as DeletePropagating
		/// by the modeler's choices in DslDefinition diagram shall propagate the ElementWalker's visiting impetus
		/// to the role player (targetRolePlayer) along the relationship (targetDomainRole). Currently,
		/// delete closures and copy closures are implemented using this mechanism.
		/// </summary>
		/// <param name="walker">The walker using this filter. This parameter cannot be null.</param>
		/// <param name="sourceElement">The element from which this walk step is starting. This parameter cannot be null.</param>
		/// <param name="targetRolePlayer">The next model element to be visited, as the walker continues its traversal of the model graph. This parameter cannot be null.</param>
		/// <param name="elementLink">The relationship through which this element walk step is being taken. This parameter cannot be null.</param>
		/// <param name="targetDomainRole">The domain role info for the role on the element link from the source element to the element being visited. This parameter cannot be null.</param>
		/// <returns>A value indicating whether or not to visit the element and continue the closure.</returns>
		/// <remarks>See <see cref="M:Microsoft.VisualStudio.Modeling.IElementVisitorFilter.ShouldVisitRolePlayer(Microsoft.VisualStudio.Modeling.ElementWalker,Microsoft.VisualStudio.Modeling.ModelElement,Microsoft.VisualStudio.Modeling.ElementLink,Microsoft.VisualStudio.Modeling.DomainRoleInfo,Microsoft.VisualStudio.Modeling.ModelElement)"/>.</remarks>
		public virtual global::Microsoft.VisualStudio.Modeling.VisitorFilterResult ShouldVisitRolePlayer(global::Microsoft.VisualStudio.Modeling.ElementWalker walker, global::Microsoft.VisualStudio.Modeling.ModelElement sourceElement, global::Microsoft.VisualStudio.Modeling.ElementLink elementLink, global::Microsoft.VisualStudio.Modeling.DomainRoleInfo targetDomainRole, global::Microsoft.VisualStudio.Modeling.ModelElement targetRolePlayer)
		{
			// A player is pulled in only when it is reached through one of the embedded roles
			// collected in the constructor. Any other role answers DoNotCare, which leaves the
			// decision to the other filters in the chain.
			if (targetDomainRole == null) throw new global::System.ArgumentNullException("targetDomainRole");
			// Only the role ids matter. The values stored with them are just present-markers, and
			// the source element and the link itself are not inspected.
			return DomainRoles.Contains(targetDomainRole.Id) ? global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.Yes : global::Microsoft.VisualStudio.Modeling.VisitorFilterResult.DoNotCare;
		}

		/// <summary>
		/// Collection for holding the role ids in the closure.
		/// </summary>
		private global::System.Collections.Specialized.HybridDictionary domainRoles;
		#region DomainRoles accessor property
		/// <summary>
		/// Accesses hybird dictionary containing the Datastructures domain model's DomainRoles.
		/// </summary>
		private global::System.Collections.Specialized.HybridDictionary DomainRoles
		{
			get
			{
				// The dictionary is created on first access, which is always the constructor's
				// first Add, so it is never null afterwards.
				if (this.domainRoles == null)
				{
					this.domainRoles = new global::System.Collections.Specialized.HybridDictionary();
				}
				
				return this.domainRoles;
			}
		}
		#endregion
		/// <summary>
		/// Constructs an instance of DatastructuresDeleteClosure.
		/// Domain Specific Language for editing data structures
		/// </summary>
		/// <remarks>
		/// DeleteClosure, required by the domain model's IDomainModel.GetClosureFilter() method, is an
		/// IElementVisitorFilter used for created a filtered traversal over the model graph.
		/// </remarks>
		public DatastructuresDeleteClosureBase()
		{
			// Each id is the child end of an embedding relationship, so deleting a function,
			// record, output event or the model also deletes its parameters, return values, fields
			// and top-level elements. CommentReferencesBaseDomainClasses is left out, so deleting
			// a comment does not delete the elements it refers to, and removing one of those
			// elements does not remove the comment.
			this.DomainRoles.Add(FunctionHasParameters.ParameterDomainRoleId, true);
			this.DomainRoles.Add(FunctionHasReturnValues.ReturnValueDomainRoleId, true);
			this.DomainRoles.Add(DatastructureModelHasVariables.VariableDomainRoleId, true);
			this.DomainRoles.Add(DatastructureModelHasOutputEvents.OutputEventDomainRoleId, true);
			this.DomainRoles.Add(DatastructureModelHasFunctions.FunctionDomainRoleId, true);
			this.DomainRoles.Add(DatastructureModelHasRecords.RecordDomainRoleId, true);
			this.DomainRoles.Add(DatastructureModelHasComments.CommentDomainRoleId, true);
			this.DomainRoles.Add(RecordHasFields.RecordFieldDomainRoleId, true);
			this.DomainRoles.Add(OutputEventHasFields.OutputEventFieldDomainRoleId, true);
		}
	}
	
	/// <summary>
	/// Dummy subclass of DatastructuresDeleteClosureBase to allow for future changes to closure.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class DatastructuresDeleteClosure : ValraLix.Flow.Datastructures.DatastructuresDeleteClosureBase
	{
	}
	/// <summary>
	/// The Copy Closure the Datastructures domain model.
	/// Domain Specific Language for editing data structures
	/// </summary>
	/// <remarks>
	/// Represents the collection of relationship types that cascade copy from parent to child.
	/// </remarks>
	[global::System.CLSCompliant(true)]
	public class DatastructuresCopyClosureBase : global::Microsoft.VisualStudio.Modeling.CopyClosureFilter
	{
	}
	
	/// <summary>
	/// Dummy subclass of DatastructuresCopyClosureBase to allow for future changes to closure.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public class DatastructuresCopyClosure : ValraLix.Flow.Datastructures.DatastructuresCopyClosureBase
	{
	}
	#endregion
}

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// DomainRelationship InputHasFields
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("9d1f77c0-780c-434a-9a88-f02360c416ed")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generat"+
	 "ed code.")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.InputHasFields.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.InputHasFields.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
	 "ted code.")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
	public class InputHasFields : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
	
		/// <summary>
		/// InputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="source">'Input' domain role.</param>
		/// <param name="target">'InputField' domain role.</param>
		/// <remarks>
		/// Relationship 9d1f77c0-780c-434a-9a88-f02360c416ed.
		/// </remarks>
		public InputHasFields(Input source, InputField target)
			:
				base(source == null ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(InputDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(InputFieldDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// InputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <remarks>
		/// Relationship 9d1f77c0-780c-434a-9a88-f02360c416ed.
		/// </remarks>
		public InputHasFields(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(store == null ? null : store.DefaultPartitionForClass(InputHasFields.DomainClassId), roleAssignments, null)
	
		{
		}

		/// <summary>
		/// InputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <param name="propertyAssignments">Initial properties values for the relationship.</param>
		/// <remarks>
		/// Relationship 9d1f77c0-780c-434a-9a88-f02360c416ed.
		/// </remarks>
		public InputHasFields(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(store == null ? null : store.DefaultPartitionForClass(InputHasFields.DomainClassId), roleAssignments, propertyAssignments)
	
		{
		}
		
		/// <summary>
		/// InputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <remarks>
		/// Relationship 9d1f77c0-780c-434a-9a88-f02360c416ed.
		/// </remarks>
		public InputHasFields(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
	
		{
		}

		/// <summary>
		/// InputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <param name="propertyAssignments">Initial properties values for the relationship.</param>
		/// <remarks>
		/// Relationship 9d1f77c0-780c-434a-9a88-f02360c416ed.
		/// </remarks>
		public InputHasFields(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
	
		{
		}
		#endregion
		
		/// <summary>
		/// DomainRelationship InputHasFields domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x9d1f77c0, 0x780c, 0x434a, 0x9a, 0x88, 0xf0, 0x23, 0x60, 0xc4, 0x16, 0xed);
		
		/// <summary>
		/// DomainRole 'Input' domain role id.
		/// </summary>
		/// <remarks>
		/// make "public static readonly System.Guid" ? - if roleId is needed outside the class.
		/// </remarks>
		public static readonly global::System.Guid InputDomainRoleId = new global::System.Guid(0x5997e56a, 0xeaf0, 0x45a7, 0xb3, 0x63, 0xff, 0x58, 0x19, 0xff, 0xf6, 0xea);
		
		/// <summary>
		/// DomainRole 'InputField' domain role id.
		/// </summary>
		/// <remarks>
		/// make "public static readonly System.Guid" ? - if roleId is needed outside the class.
		/// </remarks>
		public static readonly global::System.Guid InputFieldDomainRoleId = new global::System.Guid(0x06656030, 0x3b67, 0x44da, 0x80, 0x79, 0x04, 0xcc, 0x19, 0xc7, 0xe9, 0x86);
		
		#region DomainRole Input
		
		/// <summary>
		/// Gets or sets the 'Input' domain role (adds or removes the element link to/from the collection).
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("5997e56a-eaf0-45a7-b363-ff5819fff6ea")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Expec"+
		 "ted behavior.")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.InputHasFields/Input.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Fields")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.InputHasFields/Input.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.InputHasFields/Input.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Generated "+
		 "code.")]
		public virtual global::ValraLix.Flow.HardwareDescription.Input Input
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the player in the input role straight from the link. The cast assumes the
				// store only places an Input in this role, which the role assignment in the
				// constructors ensures for links built here.
				return (global::ValraLix.Flow.HardwareDescription.Input)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, InputDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning a new input re-parents this link's field under that input. The
				// relationship is embedding, so the field moves with the link rather than being
				// copied. Changes to the store normally need an open transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, InputDomainRoleId, value);
			}
		}

		/// <summary>
		/// Convenient 'InputHasFields' link instance accessor based on its 'InputField' domain role.
		/// </summary>
		/// <param name="element">The link with its 'InputField' domain role to be set.</param>
		/// <returns>The linked element or null if the link is not paired to a 'Input' instance.</returns>
		/// <remarks>
		/// Pair multiplicity: '0..1'
		/// </remarks>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::ValraLix.Flow.HardwareDescription.Input GetInput(global::ValraLix.Flow.HardwareDescription.InputField element)
		{
			// Walks from a field to its owning input through the field role id. The as-cast yields
			// null when the field has no parent, rather than throwing.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputFieldDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Input;
		}
		
		/// <summary>
		/// Sets the related 'InputField' domain role instance for this link instance.
		/// </summary>
		/// <param name="element">The link with its 'InputField' domain role to be set.</param>
		/// <param name="newInput">The new 'InputHasFields' link's 'InputField' instance.</param>
		/// <remarks>
		/// Pair multiplicity: '0..1'
		/// </remarks>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static void SetInput(global::ValraLix.Flow.HardwareDescription.InputField element, global::ValraLix.Flow.HardwareDescription.Input newInput)
		{
			// Setting a new input re-parents the field. The 0..1 multiplicity means the store
			// replaces any existing parent link instead of adding a second one. Passing null
			// leaves the field without an input.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputFieldDomainRoleId, newInput);
		}
		#endregion
		#region DomainRole InputField
		
		/// <summary>
		/// Gets or sets the 'InputField' domain role (adds or removes the element link to/from the collection).
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("06656030-3b67-44da-8079-04cc19c7e986")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Expec"+
		 "ted behavior.")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.InputHasFields/InputField.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropagatesDelete = true, PropertyName = "Input")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.InputHasFields/InputField.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.InputHasFields/InputField.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Generated "+
		 "code.")]
		public virtual global::ValraLix.Flow.HardwareDescription.InputField InputField
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Reads the embedded field from the link. The cast relies on the field role only
				// ever holding an InputField.
				return (global::ValraLix.Flow.HardwareDescription.InputField)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, InputFieldDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Replacing the field on an existing link detaches the old field from this input.
				// The field role is 0..1, so the new field must not already sit under another
				// input without that link being removed.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, InputFieldDomainRoleId, value);
			}
		}

		/// <summary>
		/// Convenient accessor property for 'InputHasFields' collection of the related 'Input' domain role instance for this link instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.InputField> GetFields(global::ValraLix.Flow.HardwareDescription.Input element)
		{
			// The returned collection is live: adding to it creates an InputHasFields link, and
			// removing from it deletes that link. The field role propagates delete, so a removed
			// field is deleted along with its link. An input with no fields yields an empty
			// collection, not null.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.InputField>, global::ValraLix.Flow.HardwareDescription.InputField>(element, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputDomainRoleId);
		}
		
		/// <summary>
		/// Convenient element links accessor.
		/// </summary>
		/// <param name="inputInstance">The related 'Input' instance.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.InputHasFields> GetLinksToFields(global::ValraLix.Flow.HardwareDescription.Input inputInstance)
		{
			// Returns the link objects rather than the fields. This is useful when the link itself
			// must be inspected or deleted. An input with no fields returns an empty collection.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.InputHasFields>(inputInstance, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputDomainRoleId);
		}

		/// <summary>
		/// Convenient element link accessor.
		/// </summary>
		/// <param name="inputFieldInstance">The related 'InputField' instance.</param>
		/// <returns>The link or null if the element is not yet related with this role.</returns>
		/// <remarks>
		/// Pair multiplicity: '0..1'
		/// </remarks>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::ValraLix.Flow.HardwareDescription.InputHasFields GetLinkToInput(global::ValraLix.Flow.HardwareDescription.InputField inputFieldInstance)
		{
			// The field-side role has multiplicity 0..1, so asking the store for links from a
			// field yields an empty list or a single link. An empty list means the field has not
			// been placed under an input yet.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.InputHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.InputHasFields>(inputFieldInstance, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputFieldDomainRoleId);
			// The store is expected to enforce the 0..1 field role. This only checks that in debug
			// builds. In release builds a second link would not be reported, and only the first
			// one is returned.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of InputField not obeyed.");
			// Returns null rather than throwing when the field has no parent input. Callers must
			// handle the unparented case, for example a field that is still being created or is
			// being moved between inputs.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Gets collection of links that have the specified pair of elements.
		/// </summary>
		/// <param name="source">'Input' instance.</param>
		/// <param name="target">'InputField' instance.</param>
		/// <returns>The collection of links of this type with the specified pair of elements.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.InputHasFields> GetLinks(global::ValraLix.Flow.HardwareDescription.Input source, global::ValraLix.Flow.HardwareDescription.InputField target)
		{

			// Matches are gathered into a fresh list so that the read-only result does not alias
			// the store's own link list. With the 0..1 field role this list will hold zero or one
			// link, but the method keeps the general collection shape.
			global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.InputHasFields> result = new global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.InputHasFields>();
			// Only links owned by this input are scanned, so the cost grows with that input's
			// field count. Example: an input with 12 fields means 12 Equals checks for each call.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.InputHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.InputHasFields>(source, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputDomainRoleId);
			// Iteration follows the order in which the store returns the input's links. The result
			// therefore keeps that order whenever more than one match is found.
			foreach(global::ValraLix.Flow.HardwareDescription.InputHasFields link in links)
			{
				// Matches on the target's Equals method, so target must not be null. With a null
				// target this line throws as soon as the input has at least one link. An input
				// with no links returns an empty collection before this line is reached.
				if (target.Equals(link.InputField))
				{
					result.Add(link);
				}
			}
			// AsReadOnly wraps the list so callers cannot add or remove entries. The links
			// themselves are still live model elements.
			return result.AsReadOnly();
		}

		/// <summary>
		/// Gets the first link that has the specified pair of elements.
		/// </summary>
		/// <param name="source">'Input' instance.</param>
		/// <param name="target">'InputField' instance.</param>
		/// <returns>The first link of this type with the specified pair of elements.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::ValraLix.Flow.HardwareDescription.InputHasFields GetLink(global::ValraLix.Flow.HardwareDescription.Input source, global::ValraLix.Flow.HardwareDescription.InputField target)
		{
			// Same scan as GetLinks, but it stops at the first match. Use this instead of GetLinks
			// when at most one link is expected, which the 0..1 field role guarantees.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.InputHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.InputHasFields>(source, global::ValraLix.Flow.HardwareDescription.InputHasFields.InputDomainRoleId);
			foreach(global::ValraLix.Flow.HardwareDescription.InputHasFields link in links)
			{
				// As in GetLinks, target must not be null when the input has links, because Equals
				// is called on it.
				if (target.Equals(link.InputField))
				{
					return link;
				}
			}
			// A null return covers both an input with no fields and a field that belongs to a
			// different input. The caller cannot tell these two cases apart from the result.
			return null;
		}
		#endregion
	}
}
namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// DomainRelationship OutputHasFields
	/// </summary>
	[Microsoft.VisualStudio.Modeling.DomainObjectId("84f5f58c-6138-4f6f-9f1a-2ce471bfe146")]
	[global::System.CLSCompliant(true)]
	[Microsoft.VisualStudio.Modeling.DomainRelationship(IsEmbedding = true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generat"+
	 "ed code.")]
	[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.OutputHasFields.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.OutputHasFields.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
	 "ted code.")]
	[Microsoft.VisualStudio.Modeling.DomainModelOwner(typeof(HardwareDescriptionDomainModel))]
	public class OutputHasFields : Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor
	
		/// <summary>
		/// OutputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="source">'Output' domain role.</param>
		/// <param name="target">'OutputField' domain role.</param>
		/// <remarks>
		/// Relationship 84f5f58c-6138-4f6f-9f1a-2ce471bfe146.
		/// </remarks>
		public OutputHasFields(Output source, OutputField target)
			:
				base(source == null ? null : source.Partition, new Microsoft.VisualStudio.Modeling.RoleAssignment[] { new Microsoft.VisualStudio.Modeling.RoleAssignment(OutputDomainRoleId, source), new Microsoft.VisualStudio.Modeling.RoleAssignment(OutputFieldDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// OutputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <remarks>
		/// Relationship 84f5f58c-6138-4f6f-9f1a-2ce471bfe146.
		/// </remarks>
		public OutputHasFields(Microsoft.VisualStudio.Modeling.Store store, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(store == null ? null : store.DefaultPartitionForClass(OutputHasFields.DomainClassId), roleAssignments, null)
	
		{
		}

		/// <summary>
		/// OutputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="store">Store where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <param name="propertyAssignments">Initial properties values for the relationship.</param>
		/// <remarks>
		/// Relationship 84f5f58c-6138-4f6f-9f1a-2ce471bfe146.
		/// </remarks>
		public OutputHasFields(Microsoft.VisualStudio.Modeling.Store store, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(store == null ? null : store.DefaultPartitionForClass(OutputHasFields.DomainClassId), roleAssignments, propertyAssignments)
	
		{
		}
		
		/// <summary>
		/// OutputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <remarks>
		/// Relationship 84f5f58c-6138-4f6f-9f1a-2ce471bfe146.
		/// </remarks>
		public OutputHasFields(Microsoft.VisualStudio.Modeling.Partition partition, params Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: 
				base(partition, roleAssignments, null)
	
		{
		}

		/// <summary>
		/// OutputHasFields domain relationship constructor.
		/// </summary>
		/// <param name="partition">Partition where the relationship is to be created.</param>
		/// <param name="roleAssignments">Initial role players.</param>
		/// <param name="propertyAssignments">Initial properties values for the relationship.</param>
		/// <remarks>
		/// Relationship 84f5f58c-6138-4f6f-9f1a-2ce471bfe146.
		/// </remarks>
		public OutputHasFields(Microsoft.VisualStudio.Modeling.Partition partition, Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: 
				base(partition, roleAssignments, propertyAssignments)
	
		{
		}
		#endregion
		
		/// <summary>
		/// DomainRelationship OutputHasFields domain class id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0x84f5f58c, 0x6138, 0x4f6f, 0x9f, 0x1a, 0x2c, 0xe4, 0x71, 0xbf, 0xe1, 0x46);
		
		/// <summary>
		/// DomainRole 'Output' domain role id.
		/// </summary>
		/// <remarks>
		/// make "public static readonly System.Guid" ? - if roleId is needed outside the class.
		/// </remarks>
		public static readonly global::System.Guid OutputDomainRoleId = new global::System.Guid(0xe91d467d, 0x5882, 0x49dc, 0xb6, 0x82, 0xcc, 0xe7, 0xc8, 0x60, 0x3f, 0x54);
		
		/// <summary>
		/// DomainRole 'OutputField' domain role id.
		/// </summary>
		/// <remarks>
		/// make "public static readonly System.Guid" ? - if roleId is needed outside the class.
		/// </remarks>
		public static readonly global::System.Guid OutputFieldDomainRoleId = new global::System.Guid(0xc3a7952b, 0x7db0, 0x4403, 0x92, 0xa5, 0xd1, 0x1b, 0x96, 0xf6, 0x61, 0x32);
		
		#region DomainRole Output
		
		/// <summary>
		/// Gets or sets the 'Output' domain role (adds or removes the element link to/from the collection).
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("e91d467d-5882-49dc-b682-cce7c8603f54")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Expec"+
		 "ted behavior.")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.OutputHasFields/Output.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.DoNotPropagateCopy, PropertyName = "Fields")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.OutputHasFields/Output.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.OutputHasFields/Output.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Generated "+
		 "code.")]
		public virtual global::ValraLix.Flow.HardwareDescription.Output Output
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast relies on only an Output ever filling the output role of this link.
				return (global::ValraLix.Flow.HardwareDescription.Output)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, OutputDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Assigning another output moves the embedded field under it together with the
				// link. Store changes normally need an open transaction.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, OutputDomainRoleId, value);
			}
		}

		/// <summary>
		/// Convenient 'OutputHasFields' link instance accessor based on its 'OutputField' domain role.
		/// </summary>
		/// <param name="element">The link with its 'OutputField' domain role to be set.</param>
		/// <returns>The linked element or null if the link is not paired to a 'Output' instance.</returns>
		/// <remarks>
		/// Pair multiplicity: '0..1'
		/// </remarks>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::ValraLix.Flow.HardwareDescription.Output GetOutput(global::ValraLix.Flow.HardwareDescription.OutputField element)
		{
			// The as-cast gives null for an output field that has no parent output.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(element, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputFieldDomainRoleId) as global::ValraLix.Flow.HardwareDescription.Output;
		}
		
		/// <summary>
		/// Sets the related 'OutputField' domain role instance for this link instance.
		/// </summary>
		/// <param name="element">The link with its 'OutputField' domain role to be set.</param>
		/// <param name="newOutput">The new 'OutputHasFields' link's 'OutputField' instance.</param>
		/// <remarks>
		/// Pair multiplicity: '0..1'
		/// </remarks>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static void SetOutput(global::ValraLix.Flow.HardwareDescription.OutputField element, global::ValraLix.Flow.HardwareDescription.Output newOutput)
		{
			// Because of the 0..1 multiplicity, this replaces any existing parent link rather than
			// adding a second one. Passing null leaves the field unparented.
			Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(element, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputFieldDomainRoleId, newOutput);
		}
		#endregion
		#region DomainRole OutputField
		
		/// <summary>
		/// Gets or sets the 'OutputField' domain role (adds or removes the element link to/from the collection).
		/// </summary>
		[Microsoft.VisualStudio.Modeling.DomainObjectId("c3a7952b-7db0-4403-92a5-d11b96f66132")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification="Expec"+
		 "ted behavior.")]
		[Microsoft.VisualStudio.Modeling.DomainRole(Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyDisplayNameKey = "ValraLix.Flow.HardwareDescription.OutputHasFields/OutputField.PropertyDisplayName", Multiplicity = Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne, PropagatesCopy = Microsoft.VisualStudio.Modeling.PropagatesCopyOption.PropagatesCopyToLinkAndOppositeRolePlayer, PropagatesDelete = true, PropertyName = "Output")]
		[Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("ValraLix.Flow.HardwareDescription.OutputHasFields/OutputField.DisplayName", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[Microsoft.VisualStudio.Modeling.Design.DescriptionResource("ValraLix.Flow.HardwareDescription.OutputHasFields/OutputField.Description", typeof(global::ValraLix.Flow.HardwareDescription.HardwareDescriptionDomainModel), "ValraLix.Flow.HardwareDescription.GeneratedCode.DomainModelResx")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "Generated "+
		 "code.")]
		public virtual global::ValraLix.Flow.HardwareDescription.OutputField OutputField
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				// The cast relies on only an OutputField ever filling the field role.
				return (global::ValraLix.Flow.HardwareDescription.OutputField)Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, OutputFieldDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				// Swapping the field detaches the previous one from this output. The 0..1 role
				// means the new field may not keep another parent link as well.
				Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, OutputFieldDomainRoleId, value);
			}
		}

		/// <summary>
		/// Convenient accessor property for 'OutputHasFields' collection of the related 'Output' domain role instance for this link instance.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.OutputField> GetFields(global::ValraLix.Flow.HardwareDescription.Output element)
		{
			// The returned collection is live: adding creates a link and removing deletes it, and
			// delete propagation then also deletes the removed field. An output with no fields
			// yields an empty collection.
			return Microsoft.VisualStudio.Modeling.ModelElement.GetRoleCollection<Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::ValraLix.Flow.HardwareDescription.OutputField>, global::ValraLix.Flow.HardwareDescription.OutputField>(element, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputDomainRoleId);
		}
		
		/// <summary>
		/// Convenient element links accessor.
		/// </summary>
		/// <param name="outputInstance">The related 'Output' instance.</param>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.OutputHasFields> GetLinksToFields(global::ValraLix.Flow.HardwareDescription.Output outputInstance)
		{
			// Returns the links rather than the fields, for callers that need the link objects
			// themselves. An output with no fields yields an empty collection.
			return Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.OutputHasFields>(outputInstance, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputDomainRoleId);
		}

		/// <summary>
		/// Convenient element link accessor.
		/// </summary>
		/// <param name="outputFieldInstance">The related 'OutputField' instance.</param>
		/// <returns>The link or null if the element is not yet related with this role.</returns>
		/// <remarks>
		/// Pair multiplicity: '0..1'
		/// </remarks>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::ValraLix.Flow.HardwareDescription.OutputHasFields GetLinkToOutput(global::ValraLix.Flow.HardwareDescription.OutputField outputFieldInstance)
		{
			// Mirrors the input case. The output-field role is 0..1, so this list holds zero or
			// one link.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.OutputHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.OutputHasFields>(outputFieldInstance, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputFieldDomainRoleId);
			// This is a debug-only check of the 0..1 output-field multiplicity. In release builds
			// only the first link is returned.
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of OutputField not obeyed.");
			// Returns null for an output field that has no parent output yet, so callers must
			// handle that case.
			return links.Count == 0 ? null : links[0];
		}

		/// <summary>
		/// Gets collection of links that have the specified pair of elements.
		/// </summary>
		/// <param name="source">'Output' instance.</param>
		/// <param name="target">'OutputField' instance.</param>
		/// <returns>The collection of links of this type with the specified pair of elements.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::ValraLix.Flow.HardwareDescription.OutputHasFields> GetLinks(global::ValraLix.Flow.HardwareDescription.Output source, global::ValraLix.Flow.HardwareDescription.OutputField target)
		{

			// A separate list keeps the returned read-only view independent of the store's link
			// list.
			global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.OutputHasFields> result = new global::System.Collections.Generic.List<global::ValraLix.Flow.HardwareDescription.OutputHasFields>();
			// Only this output's links are scanned. Example: an output with 5 fields costs 5
			// comparisons for each call.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.OutputHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.OutputHasFields>(source, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputDomainRoleId);
			// Matches keep the order in which the store returns the links.
			foreach(global::ValraLix.Flow.HardwareDescription.OutputHasFields link in links)
			{
				// Equals is called on target, so a null target throws once the output has any
				// links. An output with no links returns an empty result before this line is
				// reached.
				if (target.Equals(link.OutputField))
				{
					result.Add(link);
				}
			}
			// The wrapper blocks adding or removing entries, but the links remain live model
			// elements.
			return result.AsReadOnly();
		}

		/// <summary>
		/// Gets the first link that has the specified pair of elements.
		/// </summary>
		/// <param name="source">'Output' instance.</param>
		/// <param name="target">'OutputField' instance.</param>
		/// <returns>The first link of this type with the specified pair of elements.</returns>
		[global::System.Diagnostics.DebuggerStepThrough]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", Justification = "Genera"+
		 "ted code.")]
		public static global::ValraLix.Flow.HardwareDescription.OutputHasFields GetLink(global::ValraLix.Flow.HardwareDescription.Output source, global::ValraLix.Flow.HardwareDescription.OutputField target)
		{
			// Stops at the first matching link. Under the 0..1 output-field role there can be at
			// most one.
			global::System.Collections.Generic.IList<global::ValraLix.Flow.HardwareDescription.OutputHasFields> links = Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::ValraLix.Flow.HardwareDescription.OutputHasFields>(source, global::ValraLix.Flow.HardwareDescription.OutputHasFields.OutputDomainRoleId);
			foreach(global::ValraLix.Flow.HardwareDescription.OutputHasFields link in links)
			{
				// As in GetLinks, target must be non-null whenever the output has links.
				if (target.Equals(link.OutputField))
				{
					return link;
				}
			}
			// Null means either the output has no fields or this field is under another output.
			return null;
		}
		#endregion
	}
}

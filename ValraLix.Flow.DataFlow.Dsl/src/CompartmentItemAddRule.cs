namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// One rule covers all three compartment-bearing relationships, and each link type maps to a
	/// fixed shape type and compartment id.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	[global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs), FireTime=global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, InitiallyDisabled=true)]
	internal sealed class CompartmentItemAddRule : global::Microsoft.VisualStudio.Modeling.AddRule
	{
		public override void ElementAdded(global::Microsoft.VisualStudio.Modeling.ElementAddedEventArgs e)
		{
			// Rules always run with a full rebuild. The static overload with repaintOnly set lets
			// other code ask for only an invalidate.
			ElementAdded(e, false);
		}
		/// <summary>
		/// Called when an element has been added. If element has deleted state, returns without processing.
		/// In general, compartment shapes are the only shapes checked, although the rule (and overriding
		/// functions in the partial class) can choose to selectively process based on compartment ID.
		/// </summary>
		/// <param name="e">ElementEventArgs</param>
		internal static void ElementAdded(global::Microsoft.VisualStudio.Modeling.ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new global::System.ArgumentNullException("e");
			}
			// A link removed later in the same transaction is skipped, so no compartment is
			// rebuilt for it.
			if (e.ModelElement.IsDeleted)
			{
				return;
			}

			// The three checks are independent ifs rather than else-ifs. A link type that matched
			// several of them would update each compartment.
			global::System.Collections.IEnumerable elements;
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields)
			{
				elements = CompartmentItemAddRule.GetFieldedDefinitionBaseForBaseCompartmentShapeFieldsFromLastLink((global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields)e.ModelElement);
				UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.BaseCompartmentShape), "Fields", repaintOnly);
			}
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.CodeBlockHasInputs)
			{
				elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeInputCompartmentFromLastLink((global::ValraLix.Flow.DataFlow.CodeBlockHasInputs)e.ModelElement);
				UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "InputCompartment", repaintOnly);
			}
			if (e.ModelElement is global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs)
			{
				elements = CompartmentItemAddRule.GetCodeBlockForCodeBlockShapeOutputCompartmentFromLastLink((global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs)e.ModelElement);
				UpdateCompartments(elements, typeof(global::ValraLix.Flow.DataFlow.CodeBlockShape), "OutputCompartment", repaintOnly);
			}
		}
		/// <summary>
		/// Returns an collection to update when the fields collection changes
		/// </summary>
		/// <param name="root">updated relationship</param>
		/// <returns>ValraLix.Flow.DataFlow.FieldedDefinitionBase</returns>
		internal static global::System.Collections.ICollection GetFieldedDefinitionBaseForBaseCompartmentShapeFieldsFromLastLink(global::ValraLix.Flow.DataFlow.FieldedDefinitionBaseHasFields  root)
		{
			// Returns an empty array rather than null when the owner is gone, so
			// UpdateCompartments can loop without a null check.
			global::ValraLix.Flow.DataFlow.FieldedDefinitionBase fieldedDefinitionBase = root.FieldedDefinitionBase;
			if (fieldedDefinitionBase == null)
			{
				return new global::ValraLix.Flow.DataFlow.FieldedDefinitionBase[0];
			}
			return new global::ValraLix.Flow.DataFlow.FieldedDefinitionBase[]{fieldedDefinitionBase};
		}
		/// <summary>
		/// Returns an collection to update when the property of the domain element is changed
		/// </summary>
		/// <param name="root">target element of updated property</param>
		/// <returns>ValraLix.Flow.DataFlow.FieldedDefinitionBase</returns>
		internal static global::System.Collections.ICollection GetFieldedDefinitionBaseForBaseCompartmentShapeFields(global::ValraLix.Flow.DataFlow.Field  root)
		{
			// This is the per-item variant, used by change and role-player rules, that starts from
			// the field instead of the link.
			global::ValraLix.Flow.DataFlow.FieldedDefinitionBase fieldedDefinitionBase = root.FieldedDefinitionBase;
			if (fieldedDefinitionBase == null)
			{
				return new global::ValraLix.Flow.DataFlow.FieldedDefinitionBase[0];
			}
			return new global::ValraLix.Flow.DataFlow.FieldedDefinitionBase[]{fieldedDefinitionBase};
		}
		/// <summary>
		/// Returns an collection to update when the inputs collection changes
		/// </summary>
		/// <param name="root">updated relationship</param>
		/// <returns>ValraLix.Flow.DataFlow.CodeBlock</returns>
		internal static global::System.Collections.ICollection GetCodeBlockForCodeBlockShapeInputCompartmentFromLastLink(global::ValraLix.Flow.DataFlow.CodeBlockHasInputs  root)
		{
			global::ValraLix.Flow.DataFlow.CodeBlock codeBlock = root.CodeBlock;
			if (codeBlock == null)
			{
				return new global::ValraLix.Flow.DataFlow.CodeBlock[0];
			}
			return new global::ValraLix.Flow.DataFlow.CodeBlock[]{codeBlock};
		}
		/// <summary>
		/// Returns an collection to update when the property of the domain element is changed
		/// </summary>
		/// <param name="root">target element of updated property</param>
		/// <returns>ValraLix.Flow.DataFlow.CodeBlock</returns>
		internal static global::System.Collections.ICollection GetCodeBlockForCodeBlockShapeInputCompartment(global::ValraLix.Flow.DataFlow.CodeBlockInputField  root)
		{
			global::ValraLix.Flow.DataFlow.CodeBlock codeBlock = root.CodeBlock;
			if (codeBlock == null)
			{
				return new global::ValraLix.Flow.DataFlow.CodeBlock[0];
			}
			return new global::ValraLix.Flow.DataFlow.CodeBlock[]{codeBlock};
		}
		/// <summary>
		/// Returns an collection to update when the outputs collection changes
		/// </summary>
		/// <param name="root">updated relationship</param>
		/// <returns>ValraLix.Flow.DataFlow.CodeBlock</returns>
		internal static global::System.Collections.ICollection GetCodeBlockForCodeBlockShapeOutputCompartmentFromLastLink(global::ValraLix.Flow.DataFlow.CodeBlockHasOutputs  root)
		{
			global::ValraLix.Flow.DataFlow.CodeBlock codeBlock = root.CodeBlock;
			if (codeBlock == null)
			{
				return new global::ValraLix.Flow.DataFlow.CodeBlock[0];
			}
			return new global::ValraLix.Flow.DataFlow.CodeBlock[]{codeBlock};
		}
		/// <summary>
		/// Returns an collection to update when the property of the domain element is changed
		/// </summary>
		/// <param name="root">target element of updated property</param>
		/// <returns>ValraLix.Flow.DataFlow.CodeBlock</returns>
		internal static global::System.Collections.ICollection GetCodeBlockForCodeBlockShapeOutputCompartment(global::ValraLix.Flow.DataFlow.CodeBlockOutputField  root)
		{
			global::ValraLix.Flow.DataFlow.CodeBlock codeBlock = root.CodeBlock;
			if (codeBlock == null)
			{
				return new global::ValraLix.Flow.DataFlow.CodeBlock[0];
			}
			return new global::ValraLix.Flow.DataFlow.CodeBlock[]{codeBlock};
		}
		/// <summary>
		/// Given collection of element affected by compartment add update the associated presentation element
		/// </summary>
		/// <param name="elements">updated elements</param>
		/// <param name="shapeType">compartments type</param>
		/// <param name="compartmentName">compartments name</param>		
		/// <param name="repaintOnly">determines if the affected elements are to be repainted after they are updated</param>		
		internal static void UpdateCompartments(global::System.Collections.IEnumerable elements, global::System.Type shapeType, string compartmentName, bool repaintOnly)
		{
			foreach (global::Microsoft.VisualStudio.Modeling.ModelElement element in elements)
			{
				global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement> presentationElements = global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(element);
				foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement pel in presentationElements)
				{
					global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape shape = pel as global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentShape;
					// The type check keeps other shapes presenting the same element untouched, and
					// IsAssignableFrom lets derived shape classes match too.
					if (shape != null && shapeType.IsAssignableFrom(shape.GetType()))
					{
						if (repaintOnly)
						{
							shape.Invalidate();
						}
						else
						{
							// The compartment is found by its string id, which must match the
							// designer definition exactly. An unmatched name silently updates
							// nothing.
							foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.CompartmentMapping mapping in shape.GetCompartmentMappings())
							{
								if (mapping.CompartmentId == compartmentName)
								{
									// Rebuilding the compartment re-reads the item list from the
									// model, so additions, removals and reorders all show.
									mapping.InitializeCompartmentShape(shape);
									break;
								}
							}
						}
					}
				}
			}
		}
	}
}

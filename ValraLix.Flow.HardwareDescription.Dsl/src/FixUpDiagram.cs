namespace ValraLix.Flow.HardwareDescription
{
    #region Adding and Fixup rules

    // The rules fire at top-level commit and start disabled, so they only run once the designer
    // enables them. Lower priority values run first, so platforms (300010) come before comments
    // and ports (300020), which come before links (300100).
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(DriverPlatform), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300010, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(CommentReferencesEnableableDomainClasses), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(EnableableRelationship), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(HardwarePlatform), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300010, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(Comment), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(Input), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(Output), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(Variable), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
    [global::Microsoft.VisualStudio.Modeling.RuleOnAttribute(typeof(Event), FireTime = global::Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
    internal sealed class FixUpDiagram : FixUpDiagramBase
    {
        /// <summary>
        /// Rule helper - builds and fixes up a diagram.
        /// </summary>
        /// <param name="e">ElementEventArgs</param>
        public override void ElementAdded(global::Microsoft.VisualStudio.Modeling.ElementAddedEventArgs e)
        {
            if (e == null)
            {
                throw new global::System.ArgumentNullException("e");
            }

            global::Microsoft.VisualStudio.Modeling.ModelElement element = e.ModelElement;
            if (SkipFixup(element))
            {
                // Diagram fixup can be skipped if element has been deleted.
                return;
            }

            global::Microsoft.VisualStudio.Modeling.ModelElement parent;
            // This link type is checked before the general ElementLink case, so it is parented by
            // the model that owns its Comment instead of by the common parent of the two shapes.
            if (element is CommentReferencesEnableableDomainClasses)
            {
                parent = GetParentForCommentReferencesEnableableDomainClasses((CommentReferencesEnableableDomainClasses)element);
            }
            else if (element is global::Microsoft.VisualStudio.Modeling.ElementLink)
            {
                // Other links go to the nearest diagram or swimlane holding both end shapes.
                parent = FixUpDiagram.GetParentForRelationship((global::Microsoft.VisualStudio.Modeling.ElementLink)element);
            }
            else if (element is Event)
            {
                parent = GetParentForEvent((Event)element);
            }
            else if (element is Input)
            {
                parent = GetParentForInput((Input)element);
            }
            else if (element is Output)
            {
                parent = GetParentForOutput((Output)element);
            }
            else if (element is Variable)
            {
                parent = GetParentForVariable((Variable)element);
            }
            else if (element is DriverPlatform)
            {
                parent = GetParentForDriverPlatform((DriverPlatform)element);
            }
            else if (element is HardwarePlatform)
            {
                parent = GetParentForHardwarePlatform((HardwarePlatform)element);
            }
            else if (element is Comment)
            {
                parent = GetParentForComment((Comment)element);
            }
            else
            {
                // Unknown element types get no shape.
                parent = null;
            }

            if (parent != null)
            {
                // Adding the shape under the chosen parent element's presentation; when no parent
                // is found, no shape is created.
                global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram.FixUpDiagram(parent, element);
            }
        }

        #region Unique fixup methods

        /// <summary>
        /// Gets and returns the parent element for the specified variable. 
        /// Returns null if no parent is found.
        /// </summary>
        public static Platform GetParentForVariable(Variable root)
        {
            // A port not yet attached to a platform gets no shape until it is attached.
            Platform element = root.Platform;
            if (element == null) return null;
            return element;
        }

        /// <summary>
        /// Gets and returns the parent element for the specified input. 
        /// Returns null if no parent is found.
        /// </summary>
        public static Platform GetParentForInput(Input root)
        {
            Platform element = root.Platform;
            if (element == null) return null;
            return element;
        }

        /// <summary>
        /// Gets and returns the parent element for the specified output. 
        /// Returns null if no parent is found.
        /// </summary>
        public static Platform GetParentForOutput(Output root)
        {
            Platform element = root.Platform;
            if (element == null) return null;
            return element;
        }

        /// <summary>
        /// Gets and returns the parent element for the specified event. 
        /// Returns null if no parent is found.
        /// </summary>
        public static Platform GetParentForEvent(Event root)
        {
            Platform element = root.Platform;
            if (element == null) return null;
            return element;
        }

        /// <summary>
        /// Gets and returns the parent element for the specified hardware platform. 
        /// Returns null if no parent is found.
        /// </summary>
        public static HardwareDescriptionModel GetParentForHardwarePlatform(Platform root)
        {
            // Shared by hardware and driver platforms, both reached through Platform.
            HardwareDescriptionModel element = root.HardwareDescriptionModel;
            if (element == null) return null;
            return element;
        }

        /// <summary>
        /// Gets and returns the parent element for the specified driver platform. 
        /// Returns null if no parent is found.
        /// </summary>
        public static HardwareDescriptionModel GetParentForDriverPlatform(Platform root)
        {
            HardwareDescriptionModel element = root.HardwareDescriptionModel;
            if (element == null) return null;
            return element;
        }

        /// <summary>
        /// Gets and returns the parent element for the specified comment. 
        /// Returns null if no parent is found.
        /// </summary>
        public static HardwareDescriptionModel GetParentForComment(Comment root)
        {
            HardwareDescriptionModel element = root.HardwareDescriptionModel;
            if (element == null) return null;
            return element;
        }

        #endregion // Unique fixup methods

        #region Helper fixup methods

        /// <summary>
        /// Helper method for getting the parent element involved in a relationship.
        /// </summary>
        private static global::Microsoft.VisualStudio.Modeling.ModelElement GetParentForRelationship(global::Microsoft.VisualStudio.Modeling.ElementLink elementLink)
        {
            // Only links with exactly two ends are handled; any other count returns null.
            global::System.Collections.ObjectModel.ReadOnlyCollection<global::Microsoft.VisualStudio.Modeling.ModelElement> linked = elementLink.LinkedElements;
            if (linked.Count == 2)
            {
                // Get the source shape
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement source = linked[0] as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
                // If not a shape, get the first containing shape
                if (source == null)
                {
                    // The end is a model element, so its first presentation that is a shape stands
                    // in for it.
                    foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement pel in global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(linked[0]))
                    {
                        source = pel as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
                        if (source != null) break;
                    }
                }

                // Get the target shape
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement target = linked[1] as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
                // If not a shape, get the first containing shape
                if (target == null)
                {
                    foreach (global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationElement pel in global::Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetPresentation(linked[1]))
                    {
                        target = pel as global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement;
                        if (target != null) break;
                    }
                }

                // With no shape for either end there is no place to draw the connector, so fixup
                // is skipped.
                if (source == null || target == null)
                {
                    global::System.Diagnostics.Debug.Fail("Unable to find source and/or target shape for view fixup.");
                    return null;
                }

                // Find the common parent for the two shapes
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement sourceParent = source.ParentShape;
                global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement targetParent = target.ParentShape;
                // Walks up from the source parent until it reaches an ancestor the target chain
                // also holds, giving the lowest common parent shape.
                while (sourceParent != targetParent && sourceParent != null)
                {
                    bool found = false;
                    for (global::Microsoft.VisualStudio.Modeling.Diagrams.ShapeElement p = targetParent; p != null; p = p.ParentShape)
                    {
                        if (sourceParent == p)
                        {
                            found = true;
                            break; // from for
                        }
                    }

                    if (found)
                    {
                        break;
                    }

                    // Not found, go up a level and repeat
                    sourceParent = sourceParent.ParentShape;
                }

                // Go up to the nearest diagram or swimlane to avoid attaching the connection shape to its parent
                for (; sourceParent != null; sourceParent = sourceParent.ParentShape)
                {
                    if (sourceParent is global::Microsoft.VisualStudio.Modeling.Diagrams.Diagram
                        || sourceParent is global::Microsoft.VisualStudio.Modeling.Diagrams.SwimlaneShape)
                    {
                        break;
                    }
                }

                global::System.Diagnostics.Debug.Assert(sourceParent != null && sourceParent.ModelElement != null, "Unable to find common parent for view fixup.");

                // If no common diagram or swimlane exists, sourceParent is null here and this line
                // throws.
                return sourceParent.ModelElement;
            }
            return null;
        }

        /// <summary>
        /// Gets and returns the parent element for the CommentReferencesEnableableDomainClasses link. 
        /// Elements of this type are parented by the model that owns their Comment element.
        /// Returns null if no parent is found.
        /// </summary>
        private global::Microsoft.VisualStudio.Modeling.ModelElement GetParentForCommentReferencesEnableableDomainClasses(CommentReferencesEnableableDomainClasses childLink)
        {
            global::Microsoft.VisualStudio.Modeling.ModelElement parent;
            // The link is parented by the model owning its Comment end, so the connector is drawn
            // on that model's diagram.
            parent = GetParentForComment(childLink.Comment);
            return parent;
        }
        #endregion // Helper fixup methods
    }

    #endregion // Adding and Fixup rules
}

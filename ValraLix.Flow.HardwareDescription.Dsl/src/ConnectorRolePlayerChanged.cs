namespace ValraLix.Flow.HardwareDescription {
	
	#region Using Directives
	
	using System;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	using System.Collections.ObjectModel;
	
	#endregion

	/// <summary>
	/// Registered for both link types but initially disabled, so it only runs once something
	/// enables it; it fires at local commit so the whole change is in place first.
	/// </summary>
	[RuleOn(typeof(EnableableRelationship), FireTime = TimeToFire.LocalCommit, InitiallyDisabled = true, Priority = 300100)]
	[RuleOn(typeof(CommentReferencesEnableableDomainClasses), FireTime = TimeToFire.LocalCommit, InitiallyDisabled = true, Priority = 300100)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule {
		#region Methods
        public override void RolePlayerChanged(RolePlayerChangedEventArgs e) {
            if (e == null) {
                throw new ArgumentNullException("e");
            }

            // One model link may be shown by several connector shapes, for example one per
            // diagram, and each is remapped on its own.
            ReadOnlyCollection<PresentationViewsSubject> presentationViewsSubjects = PresentationViewsSubject.GetLinksToPresentation(e.ElementLink);
            foreach (PresentationViewsSubject presentationViewsSubject in presentationViewsSubjects) {
                BinaryLinkShape connectorShape = presentationViewsSubject.Presentation as BinaryLinkShape;
                if (connectorShape != null) {
                    HardwareDescriptionDiagram diagram = connectorShape.Diagram as HardwareDescriptionDiagram;
                    if (diagram != null) {
                        if (e.NewRolePlayer != null) {
                            // Remap connector shapes on role player change.
                            NodeShape sourceShape;
                            NodeShape targetShape;
                            // The diagram decides which node shapes now stand for the link ends;
                            // either may come back null.
                            diagram.GetSourceAndTargetForConnector(connectorShape, out sourceShape, out targetShape);
                            if (sourceShape != null && targetShape != null) {
                                // Assign only on a real change, so an unchanged end adds no extra
                                // work to the transaction.
                                if (!Object.Equals(sourceShape, connectorShape.FromShape)) {
                                    connectorShape.FromShape = sourceShape;
                                }
                                // The target end follows the same rule as the source end: assign
                                // only when it differs.
                                if (!Object.Equals(connectorShape.ToShape, targetShape)) {
                                    connectorShape.ToShape = targetShape;
                                }
                            }
                            else {
                                // This should not happen; but just in case it did delete the diagram entities to avoid running into another weird situation.
                                connectorShape.Delete();
                            }
                        }
                        else {
                            // If the role player was removed, don't display the link. The links need to be deleted though; as otherwise one 
                            // would get buggy behavior on undo etc.
                            connectorShape.Delete();
                        }
                    }
                }
            }
        }
		#endregion
	}
}

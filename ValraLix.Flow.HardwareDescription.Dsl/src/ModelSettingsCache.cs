using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Caches several settings (currently shape positions) of a model that can be restored later on.
    /// </summary>
    /// <remarks>
    /// This cache is required because converting new files using Resave&Regenerate will not preserve shapes and other
    /// settings.
    /// </remarks>
    internal class ModelSettingsCache
    {
        /// <summary>
        /// Maps shape positions by guids
        /// </summary>
        private Dictionary<Guid, RectangleD> shapePositions = null;

        /// <summary>
        /// Store enableable relationships in local cache because there source/target info will be lost
        /// when they are destroyed by clearing the diagram.
        /// </summary>
        private RelationshipInfo[] enableableRelationships = null;

        /// <summary>
        /// Store comments in local cache because there <see cref="CommentReferencesEnableableDomainClasses"/> relationships are destroyed when the model is regenerated.
        /// </summary>
        private CommentInfo[] comments = null;

        /// <summary>
        /// Initializes the cache with current model settings. 
        /// </summary>
        /// <param name="model">The model.</param>
        public void InitFromModel(HardwareDescriptionModel model)
        {
            // Positions are keyed by element guid because shapes and elements are recreated on
            // regeneration, while guids are kept.
            shapePositions = new Dictionary<Guid, RectangleD>();

            // cache shapes as they'll be destroyed on regeneration
            foreach (var shape in model.Store.ElementDirectory.FindElements(VariableShape.DomainClassId))
            {
                Variable dm = (shape as VariableShape).ModelElement as Variable;
                if (dm != null)
                    shapePositions.Add(dm.Guid, (shape as VariableShape).Bounds);
            }

            foreach (var shape in model.Store.ElementDirectory.FindElements(PortShapeBase.DomainClassId))
            {
                Port dm = (shape as PortShape).ModelElement as Port;
                 if (dm != null)
                    shapePositions.Add(dm.Guid, (shape as PortShape).Bounds);
            }

            // Cache enableable relationships
            var links = from link in model.Partition.ElementDirectory.FindElements(EnableableRelationship.DomainClassId).Cast<EnableableRelationship>()
                        select new RelationshipInfo
                        {
                            // Only guids are copied, since the source and target element objects
                            // do not survive regeneration.
                            SourceGuid = link.Source.Guid,
                            SourceEntry = link.SourceEntry,
                            TargetGuid = link.Target.Guid,
                            TargetEntry = link.TargetEntry
                        };
            enableableRelationships = links.ToArray();

            // Cache comments
            var comms = from comment in model.Partition.ElementDirectory.FindElements(Comment.DomainClassId).Cast<Comment>()
                        select new CommentInfo {
                            // The comment object itself is kept and reused; only its references
                            // are rebuilt from guids.
                            Comment = comment,
                            RefClasses = comment.EnableableDomainClasses.Select(e => e.Guid).ToArray()
                        };
            comments = comms.ToArray();
        }

        /// <summary>
        /// Writes the cached model settings back into <paramref name="model"/>.
        /// </summary>
        /// <param name="model">The model.</param>
        public void RestoreSettings(HardwareDescriptionModel model)
        {
            // restore shape positions
            foreach (var shape in model.Store.ElementDirectory.FindElements(VariableShape.DomainClassId))
            {
                Variable dm = (shape as VariableShape).ModelElement as Variable;
                if (dm != null)
                    if (shapePositions.ContainsKey(dm.Guid))
                        (shape as VariableShape).Bounds = shapePositions[dm.Guid];
            }

            foreach (var shape in model.Store.ElementDirectory.FindElements(PortShapeBase.DomainClassId))
            {
                Port dm = (shape as PortShape).ModelElement as Port;
                 if (dm != null)
                      if (shapePositions.ContainsKey(dm.Guid))
                      {
                          RectangleD b = shapePositions[dm.Guid];
                          // Only position and width are restored; height keeps the new shape's
                          // value because the cached height can be wrong after pasting.
                          RectangleD bounds = new RectangleD(b.X, b.Y, b.Width, (shape as PortShape).Bounds.Height); // there seems to be a bug
                          (shape as PortShape).Bounds = bounds;                                                      // when copying the complete pasted shape bounds
                      }                                                                                              // are reported incorrectly as empty
            }

            // restore enableable relationships
            var shapes = model.Partition.ElementDirectory.FindElements(EnableableShapeMappedDomainClass.DomainClassId).Cast<EnableableShapeMappedDomainClass>();
            foreach (var info in enableableRelationships)
            {
                // A missing element gives null, which the check below rejects, so links to deleted
                // elements are dropped.
                EnableableShapeMappedDomainClass source = shapes.FirstOrDefault(e => e.Guid.Equals(info.SourceGuid));

                if (!IsEnableableRelationshipValidInNewModel(source, info.SourceEntry))
                    continue;

                EnableableShapeMappedDomainClass target = shapes.FirstOrDefault(e => e.Guid.Equals(info.TargetGuid));

                if (!IsEnableableRelationshipValidInNewModel(target, info.TargetEntry))
                    continue;


                // Creating the link in the new model relies on the caller having an open
                // transaction.
                EnableableRelationship link = new EnableableRelationship(source, target);
                link.SourceEntry = info.SourceEntry;
                link.TargetEntry = info.TargetEntry;
            }

            // restore comments
            foreach (var info in comments)
            {
                foreach (var shapeguid in info.RefClasses)
                {
                    // References to elements that no longer exist are skipped silently.
                    EnableableShapeMappedDomainClass shape = shapes.FirstOrDefault(e => e.Guid.Equals(shapeguid));

                    if (shape != null)
                        new CommentReferencesEnableableDomainClasses(info.Comment, shape);
                }
            }

        }


        /// <summary>
        /// Enableable relationships have direct references to model containers of the related model entries and entry fields.
        /// Those references are not valid anymore when the model is regenerated and have been replaced by copys. This function checks
        /// if a related element still exists in it's copy (e.g. after Resave&Regenerate). 
        /// </summary>
        /// <param name="element">The element (may be a shape) representing an enableable model entry.</param>
        /// <param name="entry">Guid of the entry field.</param>
        /// <returns></returns>
        private bool IsEnableableRelationshipValidInNewModel(EnableableShapeMappedDomainClass element, Guid entry)
        {
            if (element == null)
                return false;

            // A whole-shape link needs only the element to exist.
            if (entry.Equals(Guid.Empty))
                return true;

            if (element is Input && !(element as Input).Fields.Any(f => f.Guid.Equals(entry)))
                return false;

            if (element is Output && !(element as Output).Fields.Any(f => f.Guid.Equals(entry)))
                return false;

            if (element is Event && !(element as Event).Fields.Any(f => f.Guid.Equals(entry)))
                return false;

            // Element types other than Input, Output or Event are accepted with any entry guid.
            return true;
        }


        private struct RelationshipInfo
        {
            public Guid SourceGuid;
            public Guid SourceEntry;
            public Guid TargetGuid;
            public Guid TargetEntry;
        }

        private struct CommentInfo
        {
            public Comment Comment;
            public Guid[] RefClasses;
        }
    }
}

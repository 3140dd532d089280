using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Dsl.CompartmentMapping
{
    /// <summary>
    /// A compartment shape that follows the mouse over its compartments, so a connection can start
    /// or end at a single compartment entry.
    /// </summary>
    public interface ICompartmentMouseActionTrackable
    {
        CompartmentMouseTrack MouseTrack { get; }
    }

    /// <summary>
    /// Follows the mouse over the element-list compartments of one shape and keeps the part last
    /// pointed at: a compartment entry, or a compartment as a whole. The connection builders read it
    /// (<see cref="GetSelection"/>) to know which part of the shape a connection starts or ends at.
    /// </summary>
    public class CompartmentMouseTrack
    {
        private static long sequenceCounter;

        private readonly HashSet<ElementListCompartment> attached = new HashSet<ElementListCompartment>();
        private CompartmentShape shape;

        /// <summary>The shape followed; null until <see cref="ShapeInserted{TShape}"/>.</summary>
        public CompartmentShape Shape
        {
            get { return shape; }
        }

        /// <summary>Whether a part was pointed at since the shape was inserted or the track reset.</summary>
        public bool HasSelection { get; private set; }

        /// <summary>The part last pointed at (<see cref="SelectedCompartmentPartType.SelectedEntireElement"/> when none).</summary>
        public SelectedCompartmentPartType PartType { get; private set; }

        /// <summary>The entry last pointed at, when <see cref="PartType"/> is an entry.</summary>
        public ModelElement Entry { get; private set; }

        /// <summary>Orders the selections of all tracks, the latest highest.</summary>
        internal long Sequence { get; private set; }

        /// <summary>
        /// Starts following the mouse over the compartments of the shape, which was just added to a
        /// diagram.
        /// </summary>
        public void ShapeInserted<TShape>(TShape shape) where TShape : CompartmentShape
        {
            this.shape = shape;
            Reset();
            AttachCompartments();
        }

        /// <summary>Records the part the user points at.</summary>
        public void Select(SelectedCompartmentPartType partType, ModelElement entry)
        {
            if (partType == SelectedCompartmentPartType.SelectedCompartmentEntry && entry == null)
                partType = SelectedCompartmentPartType.SelectedEntireFieldsCompartment;
            PartType = partType;
            Entry = partType == SelectedCompartmentPartType.SelectedCompartmentEntry ? entry : null;
            HasSelection = true;
            Sequence = Interlocked.Increment(ref sequenceCounter);
        }

        /// <summary>Forgets the part pointed at: the shape counts as picked as a whole again.</summary>
        public void Reset()
        {
            HasSelection = false;
            PartType = SelectedCompartmentPartType.SelectedEntireElement;
            Entry = null;
        }

        /// <summary>
        /// Subscribes to the compartments of the shape not yet followed (compartments may be made
        /// after the shape was inserted).
        /// </summary>
        internal void AttachCompartments()
        {
            if (shape == null)
                return;
            foreach (ElementListCompartment compartment in shape.NestedChildCompartments.OfType<ElementListCompartment>())
            {
                if (attached.Add(compartment))
                    compartment.MouseMove += OnCompartmentMouseMove;
            }
        }

        private void OnCompartmentMouseMove(object sender, DiagramMouseEventArgs e)
        {
            ElementListCompartment compartment = sender as ElementListCompartment;
            if (compartment == null)
                return;
            ModelElement entry = null;
            DiagramItem item = e == null ? null : e.HitDiagramItem;
            if (item != null && item.RepresentedElements != null)
            {
                foreach (object represented in item.RepresentedElements)
                {
                    ModelElement element = represented as ModelElement;
                    if (element != null && compartment.Items.Contains(element))
                    {
                        entry = element;
                        break;
                    }
                }
            }
            Select(entry != null ? SelectedCompartmentPartType.SelectedCompartmentEntry : SelectedCompartmentPartType.SelectedEntireFieldsCompartment, entry);
        }

        /// <summary>
        /// The part of the element last pointed at, over all the tracked shapes that show it; the
        /// element as a whole when none of its shapes is tracked or pointed at.
        /// </summary>
        public static SelectedCompartmentPartType GetSelection(ModelElement element, out ModelElement entry)
        {
            entry = null;
            CompartmentMouseTrack latest = null;
            if (element != null)
            {
                foreach (PresentationElement presentation in PresentationViewsSubject.GetPresentation(element))
                {
                    ICompartmentMouseActionTrackable trackable = presentation as ICompartmentMouseActionTrackable;
                    CompartmentMouseTrack track = trackable == null ? null : trackable.MouseTrack;
                    if (track == null)
                        continue;
                    track.AttachCompartments();
                    if (track.HasSelection && (latest == null || track.Sequence > latest.Sequence))
                        latest = track;
                }
            }
            if (latest == null)
                return SelectedCompartmentPartType.SelectedEntireElement;
            entry = latest.Entry;
            return latest.PartType;
        }
    }
}

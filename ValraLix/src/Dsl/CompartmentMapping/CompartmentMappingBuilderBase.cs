using System;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Dsl.CompartmentMapping
{
    /// <summary>
    /// Builds links between compartment entries: a link of type <typeparamref name="TLink"/> runs
    /// from a source element (as a whole, one of its compartments, or one entry of it) to a target
    /// element (likewise). Which part the user picked comes from the shapes' mouse tracks; the
    /// derived builder says which ends it accepts, and makes the link with the picked parts.
    /// </summary>
    public abstract class CompartmentMappingBuilderBase<TSourceElement, TSourceEntry, TLink, TTargetElement, TTargetEntry>
        where TSourceElement : ModelElement
        where TSourceEntry : ModelElement
        where TLink : ElementLink
        where TTargetElement : ModelElement
        where TTargetEntry : ModelElement
    {
        private readonly bool allowSourceEntries;
        private readonly bool allowTargetEntries;
        private readonly bool allowSelfConnection;
        private readonly bool allowDuplicateConnection;

        /// <summary>The source part picked when the source was last offered.</summary>
        private ModelElement pickedSource;
        private SelectedCompartmentPartType pickedSourcePart;
        private ModelElement pickedSourceEntry;

        /// <param name="allowSourceEntries">Whether a link may start at a single entry (otherwise an entry counts as its compartment).</param>
        /// <param name="allowTargetEntries">Whether a link may end at a single entry.</param>
        /// <param name="allowSelfConnection">Whether a link may run from an element to itself.</param>
        /// <param name="allowDuplicateConnection">Whether a second link may join the same two parts.</param>
        protected CompartmentMappingBuilderBase(bool allowSourceEntries, bool allowTargetEntries, bool allowSelfConnection, bool allowDuplicateConnection)
        {
            this.allowSourceEntries = allowSourceEntries;
            this.allowTargetEntries = allowTargetEntries;
            this.allowSelfConnection = allowSelfConnection;
            this.allowDuplicateConnection = allowDuplicateConnection;
        }

        #region Overridables

        /// <summary>The links of type <typeparamref name="TLink"/> between the two elements.</summary>
        protected abstract ReadOnlyCollection<TLink> GetLinks(TSourceElement source, TTargetElement target);

        /// <summary>Makes the link between the picked parts.</summary>
        protected abstract ElementLink CreateElementLink(TSourceElement source, SelectedCompartmentPartType sourcePartType, TSourceEntry sourceEntry,
            TTargetElement target, SelectedCompartmentPartType targetPartType, TTargetEntry targetEntry);

        /// <summary>Whether the link starts at the entry (null: at its element as a whole).</summary>
        public abstract bool IsEntryConnectionSource(TSourceEntry entry, TLink connection);

        /// <summary>Whether the link ends at the entry (null: at its element as a whole).</summary>
        public abstract bool IsEntryConnectionTarget(TTargetEntry entry, TLink connection);

        protected virtual bool CanAcceptAsCompartmentSource(TSourceElement candidate, SelectedCompartmentPartType partType, TSourceEntry candidateEntry)
        {
            return true;
        }

        protected virtual bool CanAcceptAsCompartmentTarget(TTargetElement candidate, SelectedCompartmentPartType partType, TTargetEntry candidateEntry)
        {
            return true;
        }

        protected virtual bool CanAcceptAsCompartmentSourceAndTarget(TSourceElement sourceElement, SelectedCompartmentPartType sourcePartType, TSourceEntry sourceEntry,
            TTargetElement targetElement, SelectedCompartmentPartType targetPartType, TTargetEntry targetEntry)
        {
            return true;
        }

        #endregion

        #region Connection builder

        /// <summary>Whether the element, at the part the user points at, may start a link.</summary>
        public bool CanAcceptSource(ModelElement candidate)
        {
            TSourceElement source = candidate as TSourceElement;
            if (source == null)
                return false;
            TSourceEntry entry;
            SelectedCompartmentPartType part = Pick(candidate, allowSourceEntries, out entry);
            // The part under the mouse when the source is offered is the one the link starts at,
            // whatever the mouse crosses on its way to the target.
            pickedSource = candidate;
            pickedSourcePart = part;
            pickedSourceEntry = entry;
            return CanAcceptAsCompartmentSource(source, part, entry);
        }

        /// <summary>Whether the element, at the part the user points at, may end a link.</summary>
        public bool CanAcceptTarget(ModelElement candidate)
        {
            TTargetElement target = candidate as TTargetElement;
            if (target == null)
                return false;
            TTargetEntry entry;
            SelectedCompartmentPartType part = Pick(candidate, allowTargetEntries, out entry);
            return CanAcceptAsCompartmentTarget(target, part, entry);
        }

        /// <summary>
        /// Whether a link may join the picked part of the source and the part of the target the
        /// user points at; with no target yet, whether the source may start one.
        /// </summary>
        public bool CanAcceptSourceAndTarget(ModelElement candidateSource, ModelElement candidateTarget)
        {
            if (candidateSource == null)
                return false;
            if (candidateTarget == null)
                return CanAcceptSource(candidateSource);

            TSourceElement source = candidateSource as TSourceElement;
            TTargetElement target = candidateTarget as TTargetElement;
            if (source == null || target == null)
                return false;
            SelectedCompartmentPartType sourcePart, targetPart;
            TSourceEntry sourceEntry;
            TTargetEntry targetEntry;
            PickEnds(source, target, out sourcePart, out sourceEntry, out targetPart, out targetEntry);
            return Accepts(source, sourcePart, sourceEntry, target, targetPart, targetEntry);
        }

        /// <summary>Makes the link between the picked parts of the two elements.</summary>
        public ElementLink Connect(ModelElement source, ModelElement target)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (target == null)
                throw new ArgumentNullException("target");
            TSourceElement sourceElement = source as TSourceElement;
            TTargetElement targetElement = target as TTargetElement;
            if (sourceElement == null || targetElement == null)
                throw new InvalidOperationException("A " + typeof(TLink).Name + " cannot join a " + source.GetType().Name + " and a " + target.GetType().Name + ".");

            SelectedCompartmentPartType sourcePart, targetPart;
            TSourceEntry sourceEntry;
            TTargetEntry targetEntry;
            PickEnds(sourceElement, targetElement, out sourcePart, out sourceEntry, out targetPart, out targetEntry);
            if (!Accepts(sourceElement, sourcePart, sourceEntry, targetElement, targetPart, targetEntry))
                throw new InvalidOperationException("The parts picked cannot be joined by a " + typeof(TLink).Name + ".");

            ElementLink link = CreateElementLink(sourceElement, sourcePart, sourceEntry, targetElement, targetPart, targetEntry);
            pickedSource = null;
            return link;
        }

        private bool Accepts(TSourceElement source, SelectedCompartmentPartType sourcePart, TSourceEntry sourceEntry,
            TTargetElement target, SelectedCompartmentPartType targetPart, TTargetEntry targetEntry)
        {
            if (!allowSelfConnection && ReferenceEquals(source, target))
                return false;
            if (!CanAcceptAsCompartmentSource(source, sourcePart, sourceEntry))
                return false;
            if (!CanAcceptAsCompartmentTarget(target, targetPart, targetEntry))
                return false;
            if (!allowDuplicateConnection)
            {
                foreach (TLink existing in GetLinks(source, target))
                {
                    if (IsEntryConnectionSource(sourceEntry, existing) && IsEntryConnectionTarget(targetEntry, existing))
                        return false;
                }
            }
            return CanAcceptAsCompartmentSourceAndTarget(source, sourcePart, sourceEntry, target, targetPart, targetEntry);
        }

        private void PickEnds(TSourceElement source, TTargetElement target,
            out SelectedCompartmentPartType sourcePart, out TSourceEntry sourceEntry,
            out SelectedCompartmentPartType targetPart, out TTargetEntry targetEntry)
        {
            if (ReferenceEquals(pickedSource, source))
            {
                sourcePart = pickedSourcePart;
                sourceEntry = pickedSourceEntry as TSourceEntry;
            }
            else
            {
                sourcePart = Pick(source, allowSourceEntries, out sourceEntry);
            }
            targetPart = Pick(target, allowTargetEntries, out targetEntry);
        }

        /// <summary>
        /// The part of the element the user points at. An entry of another type than the ends take,
        /// or an entry where entries are not allowed, counts as its compartment.
        /// </summary>
        private static SelectedCompartmentPartType Pick<TEntry>(ModelElement element, bool allowEntries, out TEntry entry)
            where TEntry : ModelElement
        {
            ModelElement picked;
            SelectedCompartmentPartType part = CompartmentMouseTrack.GetSelection(element, out picked);
            entry = picked as TEntry;
            if (part == SelectedCompartmentPartType.SelectedCompartmentEntry && (entry == null || !allowEntries))
            {
                entry = null;
                part = SelectedCompartmentPartType.SelectedEntireFieldsCompartment;
            }
            return part;
        }

        #endregion

        #region Entries of links

        /// <summary>The entry of the source element the link starts at; null when it starts at the element as a whole.</summary>
        public TSourceEntry GetSourceEntry(TLink link, TSourceElement source)
        {
            if (link == null || source == null || IsEntryConnectionSource(null, link))
                return null;
            foreach (TSourceEntry entry in CompartmentMappingUtil.EmbeddedEntries<TSourceEntry>(source))
            {
                if (IsEntryConnectionSource(entry, link))
                    return entry;
            }
            return null;
        }

        /// <summary>The entry of the target element the link ends at; null when it ends at the element as a whole.</summary>
        public TTargetEntry GetTargetEntry(TLink link, TTargetElement target)
        {
            if (link == null || target == null || IsEntryConnectionTarget(null, link))
                return null;
            foreach (TTargetEntry entry in CompartmentMappingUtil.EmbeddedEntries<TTargetEntry>(target))
            {
                if (IsEntryConnectionTarget(entry, link))
                    return entry;
            }
            return null;
        }

        #endregion
    }
}

using System;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Diagrams.GraphObject;

namespace ValraLix.Dsl.CompartmentMapping
{
    /// <summary>
    /// Routes a connector of a compartment-mapped link: an end at a compartment entry is fixed on
    /// the side of the shape that faces the other end, at the height of the entry's row; an end at
    /// an element as a whole is left to the normal routing.
    /// </summary>
    internal interface ICompartmentMappingRouter
    {
        Type LinkType { get; }

        bool Reroute(BinaryLinkShape connector);
    }

    public abstract class CompartmentMappingRouterBase<TSourceElement, TSourceEntry, TLink, TTargetElement, TTargetEntry> : ICompartmentMappingRouter
        where TSourceElement : ModelElement
        where TSourceEntry : ModelElement
        where TLink : ElementLink
        where TTargetElement : ModelElement
        where TTargetEntry : ModelElement
    {
        /// <summary>The builder that knows which entries a link joins.</summary>
        protected abstract CompartmentMappingBuilderBase<TSourceElement, TSourceEntry, TLink, TTargetElement, TTargetEntry> GetBuilderInstance();

        Type ICompartmentMappingRouter.LinkType
        {
            get { return typeof(TLink); }
        }

        /// <summary>
        /// Fixes the ends of the connector that join single entries, and frees those that join
        /// elements as a whole. Returns false when the connector does not show a
        /// <typeparamref name="TLink"/> or lacks a shape at one end.
        /// </summary>
        public virtual bool Reroute(BinaryLinkShape connector)
        {
            PointD? from, to;
            if (!GetEntryEndPoints(connector, out from, out to))
                return false;
            connector.FixedFrom = from.HasValue ? VGFixedCode.Caller : VGFixedCode.NotFixed;
            connector.FixedTo = to.HasValue ? VGFixedCode.Caller : VGFixedCode.NotFixed;
            return true;
        }

        /// <summary>
        /// Where the ends of the connector meet the rows of the entries its link joins; null for an
        /// end at an element as a whole. Returns false when the connector does not show a
        /// <typeparamref name="TLink"/> or lacks a shape at one end.
        /// </summary>
        public bool GetEntryEndPoints(BinaryLinkShape connector, out PointD? from, out PointD? to)
        {
            from = null;
            to = null;
            if (connector == null)
                return false;
            TLink link = connector.ModelElement as TLink;
            ShapeElement fromShape = connector.FromShape;
            ShapeElement toShape = connector.ToShape;
            if (link == null || fromShape == null || toShape == null)
                return false;

            var builder = GetBuilderInstance();
            TSourceEntry sourceEntry = builder.GetSourceEntry(link, fromShape.ModelElement as TSourceElement);
            TTargetEntry targetEntry = builder.GetTargetEntry(link, toShape.ModelElement as TTargetElement);
            from = EntryPoint(fromShape, sourceEntry, toShape);
            to = EntryPoint(toShape, targetEntry, fromShape);
            return true;
        }

        /// <summary>
        /// Where a connector end meets the entry's row: on the left or right side of the shape,
        /// whichever faces the other end. Null when there is no entry or it is not shown.
        /// </summary>
        private static PointD? EntryPoint(ShapeElement shape, ModelElement entry, ShapeElement otherShape)
        {
            CompartmentShape compartmentShape = shape as CompartmentShape;
            if (entry == null || compartmentShape == null)
                return null;
            foreach (ElementListCompartment compartment in compartmentShape.NestedChildCompartments.OfType<ElementListCompartment>())
            {
                int index = compartment.Items.IndexOf(entry);
                if (index < 0)
                    continue;
                RectangleD bounds = compartment.AbsoluteBounds;
                double y;
                if (compartment.IsExpanded && compartment.Items.Count > 0)
                {
                    // The title takes about one row above the entries.
                    double row = bounds.Height / (compartment.Items.Count + 1);
                    y = bounds.Top + row * (index + 1.5);
                }
                else
                {
                    y = bounds.Top + bounds.Height / 2;
                }
                RectangleD shapeBounds = shape.AbsoluteBounds;
                bool otherIsLeft = otherShape.AbsoluteBounds.Center.X < shapeBounds.Center.X;
                return new PointD(otherIsLeft ? shapeBounds.Left : shapeBounds.Right, y);
            }
            return null;
        }
    }
}

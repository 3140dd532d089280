using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow.UserCode.TooltipsForShapes
{
    /// <summary>
    /// Provides tooltips for all the fields within a Dataflow-block shape's Fields compartment.
    /// </summary>
    public class TooltipForFieldsHandler
    {

        #region Members

        /// <summary>
        /// Reference-holder for the tooltip instance.
        /// </summary>
        private ToolTip _tooltip;

        /// <summary>
        /// Forces a tooltip to be hidden after a certain period of time, in the instance the tooltip object refuses to do so.
        /// </summary>
        private Timer _forceToolTipHide;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Field compartments are found once, here; compartments added to the shape later get no
        /// tooltip handler.
        /// </summary>
        public TooltipForFieldsHandler(CompartmentShape shape)
        {

            // Instantiate the tooltip and set some parameters for the way in which it will be presented:
            _tooltip = new ToolTip();
            _tooltip.AutoPopDelay = 2500; // The duration the tooltip will appear on screen, after having been shown
            _tooltip.InitialDelay = 2000; // The delay the mouse must rest on the indicated field element before the tooltip is displayed
            _tooltip.ReshowDelay = 500; // The delay the mouse must rest on a second field element, once the tooltip has already been shown previously, before that second tooltip is displayed

            // Instantiate the timer that will force a tooltip to hide after it has appeared for a certain duration
            _forceToolTipHide = new Timer();
            // Copied once from InitialDelay plus AutoPopDelay (4500 ms), so changing either later does not
            // change the timer.
            _forceToolTipHide.Interval = _tooltip.InitialDelay + _tooltip.AutoPopDelay;
            _forceToolTipHide.Tick += new EventHandler(_forceToolTipHide_Tick);


            // Load all the child diagram items of the current dataflow block, so that its Compartments can be referenced in code:
            List<DiagramItem> childElements = new List<DiagramItem>();

            DiagramItem childItem = null;

            // Children are gathered into a list first and only then scanned for compartments.
            for (childItem = shape.FindFirstChild(false); childItem != null; childItem = shape.FindNextChild(childItem, false))
            {
                childElements.Add(childItem);
            }

            // Step through all the diagram items found within the dataflow block shape, and
            // wherever an ElementListCompartment (Fields) is found, wire up a MouseMove event handler to it:
            foreach (DiagramItem item in childElements)
            {
                if (item.Shape is ElementListCompartment)
                {
                    ElementListCompartment elc = (ElementListCompartment)item.Shape;

                    elc.MouseMove += new DiagramMouseEventHandler(elc_MouseMove);
                }
            }

        }

        #endregion Constructor

        #region Event handlers

        /// <summary>
        /// Hides the indicated tooltip, once <see cref="_forceToolTipHide"/> has elapsed, 
        /// in case the tooltip does not disappear on its own after its display duration.
        /// </summary>
        void _forceToolTipHide_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each Start produce a single tick.
            _forceToolTipHide.Stop();
            _tooltip.RemoveAll(); // Cause the tooltip to be hidden, since that duration value has been exceeded
        }

        /// <summary>
        /// Handles the MouseMove events of the ElementListCompartments (Fields) of the shapes; 
        /// shows a tooltip with the description and data type of the field the mouse is hovering over.
        /// </summary>
        void elc_MouseMove(object sender, DiagramMouseEventArgs e)
        {



            if (_tooltip == null) return;

            // Match the corresponding Field element in the model, for the field within the ElementListCompartment that the mouse is hovering over
            DiagramItem item = e.HitDiagramItem;

            ModelElement lement = null;

            // Only the first ModelElement among the represented elements is used; any others are
            // ignored.
            foreach (object obj in item.RepresentedElements)
            {
                if (obj is ModelElement)
                {
                    lement = (ModelElement)obj;
                    break;
                }
            }

            // Every move over something that is not a described field clears the tooltip, so the
            // previous field's text does not linger.
            if (lement == null)
            {
                _tooltip.RemoveAll();
                return;
            }

            Field fl = lement as Field;

            if (fl == null)
            {
                _tooltip.RemoveAll();
                return;
            }

            if (string.IsNullOrEmpty(fl.Description))
            {
                _tooltip.RemoveAll();
                return;
            }


            // If a field-relevant mouse-move event has occurred within an ElementListCompartment, 
            // generate a ToolTip to show what that field is used for, and display it:
            string dataType = fl.Type.AsDslType(lement.Store).ToString();

            // The tooltip is attached to the whole client view, so one text is shared by all
            // fields. A description "Row count" shows as two lines: "Row count" and "Data type: "
            // followed by the type name.
            _tooltip.SetToolTip(e.DiagramClientView, fl.Description + System.Environment.NewLine + "Data type: "+dataType);


            // Since a new tooltip has been displayed, start the timer that will force it to hide after the 'InitialDelay' plus 'AutoPopDelay',
            // in case it refuses to disappear:
            if (_forceToolTipHide.Enabled) _forceToolTipHide.Stop();
            // Each move over a described field restarts the full 4500 ms countdown.
            _forceToolTipHide.Start();
        }

        #endregion Event handlers

    }
}

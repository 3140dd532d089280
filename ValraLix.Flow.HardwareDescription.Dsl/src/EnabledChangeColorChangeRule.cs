/*
 * Reacts to Enabled changes when the top-level transaction commits. If the element's first shape
 * is a variable or port shape, its background is recolored from the new value. For input and
 * output fields, the owning port's shape is invalidated so it repaints.
 */
using System;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using ValraLix.Dsl;

namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Changes the shapes background color when <see cref="EnableableDomainClass.Enabled"/> is changed.
    /// </summary>
    [RuleOn(typeof(EnableableDomainClass), FireTime = Microsoft.VisualStudio.Modeling.TimeToFire.TopLevelCommit)]
    internal class EnabledChangeColorChangeRule : ChangeRule
    {
        public override void ElementPropertyChanged(ElementPropertyChangedEventArgs e)
        {
            // Changes to any other property are ignored.
            if (e.DomainProperty.Id.Equals(EnableableDomainClass.EnabledDomainPropertyId))
            {
                // Only the first shape is handled. For fields this can be null, so both casts
                // below yield null and nothing is recolored.
                ShapeElement shape = e.ModelElement.GetFirstShape();

                VariableShape variableShape = shape as VariableShape;
                if (variableShape != null)
                    variableShape.SetBackgroundColor((bool)(e.NewValue));

                PortShape portShape = shape as PortShape;
                if (portShape != null)
                    portShape.SetBackgroundColor((bool)(e.NewValue));

                // Fields have no colored shape of their own, so the owning port's shape is redrawn
                // instead to show the change.
                if (e.ModelElement is InputField)
                {
                    Input input = (e.ModelElement as InputField).Input;
                    var portShape2 = input.GetFirstShape();
                    // The port may have no shape on the diagram.
                    if (portShape2 != null)
                        portShape2.Invalidate();
                }

                if (e.ModelElement is OutputField)
                {
                    Output output = (e.ModelElement as OutputField).Output;
                    var portShape2 = output.GetFirstShape();
                    if (portShape2 != null)
                        portShape2.Invalidate();
                }
            }
        }
    }

}

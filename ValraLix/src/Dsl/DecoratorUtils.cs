/*
 * Makes a named text decorator on a diagram shape a fixed-size, wrapping field that stretches over
 * the whole shape, by turning off autosize, turning on multiple lines and anchoring it to all four
 * shape edges.
 */
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Collections.Generic;

namespace ValraLix.Dsl {
    public class DecoratorUtils {
        public static void MakeDecoratorMultiLine( IList<ShapeField> shapeFields, string decoratorName ) {
            TextField textField = ShapeElement.FindShapeField( shapeFields, decoratorName ) as TextField;
            // A missing field, or one that is not a TextField, is ignored.
            if ( textField == null ) {
                return;
            }
            textField.DefaultAutoSize = false;
            textField.DefaultMultipleLine = true;
            // Existing anchors are cleared first so only the four edge anchors below apply.
            textField.AnchoringBehavior.Clear();
            textField.AnchoringBehavior.SetLeftAnchor( AnchoringBehavior.Edge.Left, 0.01 );
            textField.AnchoringBehavior.SetRightAnchor( AnchoringBehavior.Edge.Right, 0.01 );
            textField.AnchoringBehavior.SetBottomAnchor( AnchoringBehavior.Edge.Bottom, 0.01 );
            textField.AnchoringBehavior.SetTopAnchor( AnchoringBehavior.Edge.Top, 0.01 );
        }
    }
}

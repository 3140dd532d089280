using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Dsl
{
    /// <summary>
    /// Shape look-ups for model elements.
    /// </summary>
    public static class ModelElementExtensions
    {
        /// <summary>
        /// The first shape that shows the element (on any diagram), or null when none does.
        /// </summary>
        public static ShapeElement GetFirstShape(this ModelElement element)
        {
            if (element == null)
                return null;
            return PresentationViewsSubject.GetPresentation(element).OfType<ShapeElement>().FirstOrDefault();
        }
    }
}

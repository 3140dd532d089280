namespace ValraLix.Flow.Datastructures
{
    using System.Resources;
    using System.CodeDom.Compiler;
    
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Diagrams;
    
    using ValraLix.Flow.Datastructures;
}

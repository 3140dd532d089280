/*
 * Generator with no hardware model whose behaviour step writes no code.
 */
namespace ValraLix.Flow.CodeGen
{
    public class EmptyGenerator : BlockGeneratorBase
    {
        public EmptyGenerator()
            : base(null, GeneratorTarget.C)
        { }

        public override void generateBehavior()
        {
        }
    }
}

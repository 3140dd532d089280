/*
 * Builds the code generator for each data-flow element by testing the element's runtime type and
 * passing in a name provider for the given scope, the hardware model and the current output
 * target. Name providers are created on first request for a scope string and kept for the
 * factory's lifetime, so every call with the same scope shares one provider. The target is a value
 * copied into each generator when it is built, so a mode switch only affects generators created
 * afterwards. Switching mode also sets the static by-reference prefix on CallArguments, which
 * every user of that class sees. The constructor copies the hardware data-type names onto the
 * data-flow model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;

namespace ValraLix.Flow.CodeGen
{
    public class BlockGeneratorFactory
    {
        /// <summary>
        /// Read only when a generator is built; generators created before SetCSharpMode or SetCMode
        /// keep the target they were given.
        /// </summary>
        BlockGeneratorBase.GeneratorTarget target = BlockGeneratorBase.GeneratorTarget.C;

        /// <summary>
        /// Scope key of the shared provider that Formula and CodeBlock generators receive alongside
        /// their own scope's provider.
        /// </summary>
        public const string GLOBAL = "FunctionNames";

        private Dictionary<string, UniqueNameProvider> nameProviders;

        private HardwareDescriptionModel hardware;

        public BlockGeneratorFactory(HardwareDescriptionModel hardware, DataFlowModel dataflow)
        {
            // Sets the static CallArguments prefix to match the C target, even if another factory
            // had switched it to C# earlier.
            SetCMode();
            nameProviders = new Dictionary<string, UniqueNameProvider>();
            this.hardware = hardware;

            // The Select is deferred, and ToArray turns it into a fixed snapshot that replaces any
            // DataTypes array the model already had.
            var datatypeNames = hardware.DataTypes.Select(t => t.Name);
            dataflow.DataTypes = datatypeNames.ToArray();
        }

        public BlockGeneratorBase GetGenerator(FlowElement flowElement, string nameScope)
        {
            UniqueNameProvider np = GetNameProvider(nameScope);

            // Checks run in order and the first match returns; MasterTrigger yields a generator
            // that writes nothing.
            if (flowElement is ValraLix.Flow.DataFlow.Input) 
                return new InputGenerator(flowElement as ValraLix.Flow.DataFlow.Input, np, hardware, target);
            else if (flowElement is ValraLix.Flow.DataFlow.InputEvent || flowElement is ValraLix.Flow.DataFlow.FunctionCall)
                return new EventGenerator(flowElement as FieldedDefinitionBase, np, hardware, target);
            else if (flowElement is ValraLix.Flow.DataFlow.Output)
                return new OutputGenerator(flowElement as ValraLix.Flow.DataFlow.Output, np, hardware, target);
            else if (flowElement is ValraLix.Flow.DataFlow.OutputEvent || flowElement is ValraLix.Flow.DataFlow.FunctionReturn)
                return new OutputEventGenerator(flowElement as FieldedDefinitionBase, np, hardware, target);
            else if (flowElement is ValraLix.Flow.DataFlow.Record)
            {
                // Only the C and CSharp targets are handled; any other target leaves this branch
                // and reaches the NotImplementedException below.
                if(target == BlockGeneratorBase.GeneratorTarget.C)
                    return new RecordGenerator(flowElement as ValraLix.Flow.DataFlow.Record, np, hardware, target);
                else if (target == BlockGeneratorBase.GeneratorTarget.CSharp)
                    return new RecordGeneratorCSharp(flowElement as ValraLix.Flow.DataFlow.Record, np, hardware, target);
            }
            else if (flowElement is ValraLix.Flow.DataFlow.Variable)
            {
                var variable = flowElement as ValraLix.Flow.DataFlow.Variable;
                // Elements flagged as coming from the hardware description get the hardware-backed
                // generator; all others get the datastructure generator.
                if (variable.FromHardwareDescription)
                    return new HardwareVariableGenerator(variable , np, hardware, target);
                else
                    return new DatastructureVariableGenerator(variable, np, hardware, target);
            }
            else if(flowElement is ValraLix.Flow.DataFlow.Operation)
                return new OperationGenerator(flowElement as ValraLix.Flow.DataFlow.Operation, np , hardware, target);
            else if (flowElement is ValraLix.Flow.DataFlow.Formula)
                return new FormulaGenerator(flowElement as ValraLix.Flow.DataFlow.Formula, np, GetNameProvider(GLOBAL), hardware, target);
            else if (flowElement is ValraLix.Flow.DataFlow.CodeBlock)
                return new CodeBlockGenerator(flowElement as ValraLix.Flow.DataFlow.CodeBlock, np, GetNameProvider(GLOBAL), hardware, target);
            else if(flowElement is ValraLix.Flow.DataFlow.MasterTrigger)
                return new EmptyGenerator();

            // Reached for any element type not listed above.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the concrete type so callers can use event-only members such as
        /// CreateEventRegister and CreateEventCallbackParameter without a cast.
        /// </summary>
        public EventGenerator GetEventGenerator(FieldedDefinitionBase flowElement, string nameScope)
        {
            UniqueNameProvider np = GetNameProvider(nameScope);
            return new EventGenerator(flowElement, np, hardware, target);
        }

        public UniqueNameProvider GetNameProvider(string nameScope)
        {
            // For example, two calls with "main" return the same instance, so names handed out in
            // that scope stay unique across all blocks that use it.
            if (!nameProviders.ContainsKey(nameScope))
                nameProviders.Add(nameScope, new UniqueNameProvider());
            return nameProviders[nameScope];
        }

        public void SetCSharpMode()
        {
            target = BlockGeneratorBase.GeneratorTarget.CSharp;
            // C# passes by-reference arguments with the out keyword.
            CallArguments.ByReferencePrefix = "out ";
        }

        public void SetCMode()
        {
            target = BlockGeneratorBase.GeneratorTarget.C;
            // C passes by-reference arguments by taking their address.
            CallArguments.ByReferencePrefix = "&";
        }
    }
}

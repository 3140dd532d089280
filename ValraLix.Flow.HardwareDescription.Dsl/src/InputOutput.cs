/*
 * Validation rules for Input and Output, run by the modeling store on open, on save and from the
 * validate menu. For each class, ValidateFields hands the field names to a uniqueness check and
 * requires at least one field. ValidateFunctionParameterUniqueness gathers the two parameter
 * positions of every field for a shared check. ValidateCall requires a function name either on the
 * shape or on every field. The rules only log errors to the context and leave the model unchanged.
 */
namespace ValraLix.Flow.HardwareDescription
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ValraLix.Dsl;
    using Microsoft.VisualStudio.Modeling;
    using Microsoft.VisualStudio.Modeling.Validation;



	public partial class Input
	{
        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateFields(ValidationContext context)
        {
            // The string argument is the code under which any error is logged, and the lambda
            // picks the Name that is compared.
            ValidationHelper.CheckNameUniqueness<InputField>(
                context, 
                this.Fields,
                "Input.ValidateFields",
                x => x.Name);

            // This check is needed because ValidateCall accepts an empty field list: All over no
            // fields returns true.
            if (this.Fields.Count == 0) {
                String error = String.Format("The Input '{0}' must contain at least on filed.", this.Name);
                context.LogError(error, "Input.ValidateFields", this);

            }
        }


        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateFunctionParameterUniqueness(ValidationContext context)
        {
            // These are parallel lists with one entry per field, in Fields order. Index i holds
            // field i's ParameterPos in the first list and its EnabledParameterPos in the second.
            var firstLists = new List<Int32>();
            var secondLists = new List<Int32>();

            foreach (var item in this.Fields) {
                var callParameter = item.CallParameter;
                firstLists.Add(callParameter.ParameterPos);
                secondLists.Add(callParameter.EnabledParameterPos);
            }

            // This resolves to the three-argument overload, not to this method, because the
            // argument lists differ.
            ValidateFunctionParameterUniqueness(context, firstLists, secondLists);
        }


        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateCall(ValidationContext context)
        {
            // The CallParameter returned by ValidateInputOutputCall is kept, and HasFunction is
            // tested on it.
            var callParameter = this.ValidateInputOutputCall(context, this.CallParameter);
            // For example, if the shape has no function, field A has one and field B has none, All
            // is false and the error is logged. A function on the shape skips the field check
            // entirely.
            if (callParameter.HasFunction == false) {
                var hasFunctionForFields = this.Fields.All(x => x.CallParameter.HasFunction);
                if (hasFunctionForFields == false) {
                    String error = String.Format("The Call Property of {1} '{0}' is invalid. You must provide a Function Name for the Shape or one for every single Field.", this.Name, this.GetType().Name);
                    context.LogError(error, "Input.ValidateCall", this);
                }
            }
        }



    }

    public partial class Output
    {
        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateFields(ValidationContext context)
        {
            // Mirrors Input.ValidateFields, with OutputField names and the "Output.ValidateFields"
            // code.
            ValidationHelper.CheckNameUniqueness<OutputField>(
                context, 
                this.Fields,
                "Output.ValidateFields",
                x => x.Name);

            // Again needed because ValidateCall lets an Output with no fields pass.
            if (this.Fields.Count == 0) {
                String error = String.Format("The Output '{0}' must contain at least on filed.", this.Name);
                context.LogError(error, "Output.ValidateFields", this);

            }
        }


        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateFunctionParameterUniqueness(ValidationContext context)
        {
            // These are the same parallel per-field position lists as in Input.
            var firstLists = new List<Int32>();
            var secondLists = new List<Int32>();

            foreach (var item in this.Fields) {
                var callParameter = item.CallParameter;
                firstLists.Add(callParameter.ParameterPos);
                secondLists.Add(callParameter.EnabledParameterPos);
            }

            ValidateFunctionParameterUniqueness(context, firstLists, secondLists);
        }


        [ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
        private void ValidateCall(ValidationContext context)
        {
            // Here the returned value is discarded, and HasFunction is read from a new
            // CallParameter built from Call.
            this.ValidateInputOutputCall(context, this.CallParameter);
            if (this.CallParameter.HasFunction == false) {
                var hasFunctionForFields = this.Fields.All(x => x.CallParameter.HasFunction);
                if (hasFunctionForFields == false) {
                    String error = String.Format("The Call Property of {1} '{0}' is invalid. You must provide a Function Name for the Shape or one for every single Field.", this.Name, this.GetType().Name);
                    context.LogError(error, "Output.ValidateCall", this);
                }
            }
        }
    
        
    
    
    
    
    
    }
}

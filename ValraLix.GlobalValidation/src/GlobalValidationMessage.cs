/*
 * Turns plain text into a validation message so rule results flow through the modeling observer;
 * all instances share one static Custom-category context.
 */
using Microsoft.VisualStudio.Modeling.Validation;

namespace ValraLix.GlobalValidation
{
	internal class GlobalValidationMessage : ValidationMessage
	{
		private static readonly ValidationContext context = new ValidationContext(ValidationCategories.Custom, null);

		protected internal GlobalValidationMessage(string description) 
			: base(context, description) 
		{ }
	}
}

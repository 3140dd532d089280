/*
 * Validation rules for the model, picked up through their ValidationMethod attributes. Three rules
 * run on open, save and menu validation. Each hands one or more child collections to a shared
 * helper, together with a key selector. A fourth rule runs on load and menu validation: it feeds
 * every element in the store to its simple moniker resolver, logs each ambiguous moniker, and then
 * resets the resolvers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Validation;

namespace ValraLix.Flow.Datastructures
{
	#region Custom validation

	public partial class DatastructureModel
	{
		#region Validation methods

		/// <summary>
		/// Checks that names of DomainModelObject and subtypes are unique across data structure
		/// </summary>
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateNames(ValidationContext context)
		{
			// Each call covers one collection on its own, and Comments is never passed.
			ValraLix.Dsl.ValidationHelper.CheckNameUniqueness(context, this.Variables, "DatastructureModel.ValidateNames", r => r.Name);
			ValraLix.Dsl.ValidationHelper.CheckNameUniqueness(context, this.Records, "DatastructureModel.ValidateNames", r => r.Name);
			ValraLix.Dsl.ValidationHelper.CheckNameUniqueness(context, this.OutputEvents, "DatastructureModel.ValidateNames", r => r.Name);
			ValraLix.Dsl.ValidationHelper.CheckNameUniqueness(context, this.Functions, "DatastructureModel.ValidateNames", r => r.Name);
		}
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateRecordIds(ValidationContext context)
		{
			// Records are keyed by RecordId, with Name as the second selector.
			ValraLix.Dsl.ValidationHelper.CheckUniqueness(context, this.Records, "Record ID", "DatastructureModel.ValidateRecordIds", r => r.RecordId, r => r.Name);
		}
		[ValidationMethod(ValidationCategories.Open | ValidationCategories.Save | ValidationCategories.Menu)]
		private void ValidateInternalRecordIds(ValidationContext context)
		{
			// Variables, Functions and OutputEvents are pooled, so an InternalRecordId repeated
			// across these kinds is checked as one set, while Records stay out. Cast is deferred
			// and throws on enumeration if an element is not an ExternalVisibleDomainClass.
			var allForeignVisibleDomainClasses = Enumerable.Cast<ExternalVisibleDomainClass>(Variables).Concat<ExternalVisibleDomainClass>(Enumerable.Cast<ExternalVisibleDomainClass>(Functions)).Concat<ExternalVisibleDomainClass>(Enumerable.Cast<ExternalVisibleDomainClass>(OutputEvents));
			ValraLix.Dsl.ValidationHelper.CheckUniqueness(context, allForeignVisibleDomainClasses, "Internal Record ID", "DatastructureModel.ValidateInternalRecordIds", r => r.InternalRecordId, r => r.Name);
		}
		/// <summary>
		/// Detects ambiguous monikers when loaded from file
		/// </summary>
		[ValidationMethod(ValidationCategories.Load | ValidationCategories.Menu)]
		private void ValidateMonikerAmbiguity(ValidationContext context)
		{
			if (Store.InSerializationTransaction)
			{
				return;
			}

			IDictionary<Guid, IMonikerResolver> resolverDict = DatastructuresSerializationHelper.Instance.GetMonikerResolvers(Store);

			foreach (ModelElement e in Store.ElementDirectory.AllElements)
			{
				// The key is the element's domain model id, not its domain class id, so all
				// classes of one model share one resolver.
				Guid domainClassId = e.GetDomainClass().DomainModel.Id;

				IMonikerResolver resolver = null;
				// Elements with no entry or a null resolver are skipped.
				if (resolverDict.TryGetValue(domainClassId, out resolver) && resolver != null)
				{
                    // Resolvers of any other type are ignored.
                    var simpleMonikerResolver = resolver as SimpleMonikerResolver;

                    if (simpleMonikerResolver != null)
                    {
                        try
                        {
                            // The catch sits inside the loop, so each ambiguity is logged and the
                            // pass goes on.
                            simpleMonikerResolver.ProcessAddedElement(e);
                        }
                        catch (AmbiguousMonikerException ambiguousMonikerEx)
                        {
                            // The message comes from the AmbiguousMoniker resource, filled with
                            // the moniker and both element names. The error is tied to this model
                            // and to the element the exception carries.
                            context.LogError(
                                string.Format(
                                    System.Globalization.CultureInfo.CurrentCulture,
                                    DatastructuresDomainModel.SingletonResourceManager.GetString("AmbiguousMoniker"),
                                    ambiguousMonikerEx.Moniker,
                                    SerializationUtilities.GetElementName(e),
                                    SerializationUtilities.GetElementName(ambiguousMonikerEx.Element)
                                ),
                                "AmbiguousMoniker",
                                this,
                                ambiguousMonikerEx.Element);
                        }
                    }
                }
            }
            // Clean up
            foreach (IMonikerResolver resolver in resolverDict.Values)
            {
                // Every SimpleMonikerResolver is reset, including those that no element reached.
                var resolverImpl = resolver as SimpleMonikerResolver;

                if (resolverImpl != null)
                    resolverImpl.Reset();
            }
            // Each run fetches the resolvers again through GetMonikerResolvers.
            resolverDict.Clear();
        }
		#endregion
    }
    #endregion
}

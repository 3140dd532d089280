/*
 * Extends the block generator with the flow element being generated, its name provider, and the
 * model links that enter and leave that element. Link lists are fetched lazily on first use and
 * then cached for the generator's lifetime, so links added to the model afterwards are not seen.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ValraLix.Flow.DataFlow;
using ValraLix.Flow.HardwareDescription;
using ValraLix.Flow.HardwareDescription.Data;

namespace ValraLix.Flow.CodeGen {

	/// <summary>
	/// Base class for data flow block generation
	/// </summary>
	public abstract class DataFlowBlockGenerationBase : BlockGeneratorBase {
		
		protected FlowElement q;
		protected UniqueNameProvider nameProvider;
		
		private ReadOnlyCollection<FlowElementReferencesTargetFlowElements> incommingLinks;
		private ReadOnlyCollection<FlowElementReferencesTargetFlowElements> outgoingLinks;

		protected DataFlowBlockGenerationBase(FlowElement flowElement, UniqueNameProvider nameProvider, HardwareDescriptionModel hardware, GeneratorTarget target) : base(hardware, target) {
			this.q = flowElement;
			this.nameProvider = nameProvider;
		}
		
		/// <summary>
		/// Returns the first incoming link whose TargetEntry matches the given field Guid, or null
		/// when that field is unconnected.
		/// </summary>
		protected FlowElementReferencesTargetFlowElements IncomingLink(Guid field) {
			return IncomingLinks().FirstOrDefault(x => x.TargetEntry.Equals(field));
		}

		protected ReadOnlyCollection<FlowElementReferencesTargetFlowElements> IncomingLinks() {
			if (incommingLinks == null)
				incommingLinks = FlowElementReferencesTargetFlowElements.GetLinksToSourceFlowElements(q);

			return incommingLinks;
		}

		/// <summary>
		/// Returns the first outgoing link whose SourceEntry matches the field Guid, or null if
		/// there is none.
		/// </summary>
		protected FlowElementReferencesTargetFlowElements OutgoingLink(Guid field) {
			return OutgoingLinks().FirstOrDefault(x => x.SourceEntry.Equals(field));
		}

		protected ReadOnlyCollection<FlowElementReferencesTargetFlowElements> OutgoingLinks() {
			if (outgoingLinks == null)
				outgoingLinks = FlowElementReferencesTargetFlowElements.GetLinksToTargetFlowElements(q);
			return outgoingLinks;
		}

	}
}

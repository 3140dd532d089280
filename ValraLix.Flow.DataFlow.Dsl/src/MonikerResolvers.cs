using System;
using System.Resources;

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Flow.DataFlow
{
	/// <summary>
	/// Base class for moniker resolvers
	/// </summary>
	public class DataFlowSerializationBehaviorMonikerResolverBase : SimpleMonikerResolver
	{
		/// <summary>
		/// Serializer lookup table used to decide which domain classes get monikers and how their
		/// qualified names are built; set once in the constructor.
		/// </summary>
		private DomainXmlSerializerDirectory directory;

		/// <summary>
		/// Creates a new instance of the DataFlowSerializationBehaviorMonikerResolverBase.
		/// </summary>
		/// <param name="store">A Store object.</param>
		/// <param name="directory">A <see cref="DomainXmlSerializerDirectory"/>.</param>
		public DataFlowSerializationBehaviorMonikerResolverBase(Store store, DomainXmlSerializerDirectory directory) : base(store)
		{
			// The assert stops a debug build at the faulty caller, and the throw still guards
			// release builds, where asserts are compiled out.
			System.Diagnostics.Debug.Assert(directory != null);
			if(directory == null)
				throw new ArgumentNullException("directory");

			this.directory = directory;
		}

		/// <summary>
		/// Determines if the specified domain class can be resolved by moniker.
		/// </summary>
		/// <param name="domainClassInfo">A <see cref="DomainClassInfo"/>.</param>
		/// <returns>true if the element can be resolved, false otherwise.</returns>
		protected override bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			// Returning false rather than throwing keeps a disposed resolver, or a null class,
			// from being treated as monikerizable.
			if(IsDisposed || directory == null || domainClassInfo == null)
				return false;
			// A class is monikerizable only if its serializer declares a non-empty moniker tag
			// name; a class with no registered serializer is never monikerized.
			DomainClassXmlSerializer serializer = directory.GetSerializer(domainClassInfo.Id);
			if(serializer != null)
				return !string.IsNullOrEmpty(serializer.MonikerTagName);

			return false;
		}

		/// <summary>
		/// Returns canonical, lookup-friendly form of moniker.
		/// </summary>
		/// <param name="mel">ModelElement for which moniker will be calculated.</param>
		/// <returns>Calculated qualified name </returns>
		protected override string CalculateQualifiedName(ModelElement mel)
		{
			// An empty string is returned instead of throwing, so callers get no name when the
			// resolver is disposed or has no element.
			if(IsDisposed || directory == null || mel == null)
				return string.Empty;

			string qualifiedName = string.Empty;
			// The serializer is looked up by the element's runtime domain class, so a derived
			// class uses its own serializer and not its base class's.
			DomainClassXmlSerializer serializer = directory.GetSerializer(mel.GetDomainClass().Id);
			// With no serializer for the class, the empty qualified name is returned unchanged.
			if(serializer != null)
				qualifiedName = serializer.CalculateQualifiedName(directory, mel);

			return qualifiedName;
		}

		/// <summary>
		/// Method is called when the deserialization cannot find an object with moniker.
		/// </summary>
		/// <param name="serializationResult">SerializationResult object.</param>
		/// <param name="moniker">Moniker.</param>
		protected override void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			// A null result means there is nowhere to record the message, so the unresolved
			// moniker is skipped silently rather than throwing.
			if(serializationResult != null)
			{
				DataFlowSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}

		/// <summary>
		/// Method is called when the deserialization finds an object with moniker that is already loaded.
		/// </summary>
		/// <param name="serializationResult">SerializationResult object.</param>
		/// <param name="moniker">Moniker.</param>
		protected override void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			if(serializationResult != null)
			{
				// The warning is recorded first, and then the base handling still runs, so
				// reporting does not replace the default behaviour.
				DataFlowSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}
			base.OnMonikerResolvedToDuplicateLink (serializationResult, moniker);
		}


		/// <summary>
		/// Method is called when the deserialization or serialization cannot figure out which of two objects resolves to a moniker.
		/// </summary>
		/// <param name="context">The SerializationContext.</param>
		/// <param name="moniker">The moniker pointing to the elements.</param>
		/// <param name="element1">The first element that the moniker can resolve to.</param>
		/// <param name="element2">The second element that the moniker can resolve to.</param>
		protected override void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
			// With no context the message is dropped, but the base handler is still called below.
			if(context != null)
			{
				DataFlowSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}
			base.OnAmbiguousMoniker (context, moniker, element1, element2);
		}
		
		/// <summary>
		/// Returns the message that is reported when the deserialization cannot resolve the moniker.
		/// This propery may return null. In this cases all unresolved monikers could be reported as errors
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			// The debugger steps over this getter, and the attribute on the property hides it from
			// variable windows.
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				// Resource key for the message given when an unresolved moniker ends the load; the
				// lookup yields null if the key is missing from the resources.
				return global::ValraLix.Flow.DataFlow.DataFlowSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument");
			}
		}
	}
	/// <summary>MonikerResolver for DataFlowSerializationBehavior domain model.</summary>
	public class DataFlowSerializationBehaviorMonikerResolver : DataFlowSerializationBehaviorMonikerResolverBase
	{
		/// <summary>
		/// Creates a new instance of the DataFlowSerializationBehaviorMonikerResolver.
		/// </summary>
		/// <param name="store">A Store object.</param>
		/// <param name="directory">A <see cref="DomainXmlSerializerDirectory"/>.</param>
		public DataFlowSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory) : base(store, directory)
		{
		}
	}
}

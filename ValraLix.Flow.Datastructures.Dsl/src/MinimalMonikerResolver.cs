namespace ValraLix.Flow.Datastructures
{
	using System;
	using System.Diagnostics;
	using Microsoft.VisualStudio.Modeling;
	using System.IO;

	/// <summary>
	/// Moniker resolver for the MinimalLanguage
	/// </summary>
	public partial class DatastructuresSerializationBehaviorMonikerResolverBase : SimpleMonikerResolver
	{
		// Data Members ---------------------------------

		/// <summary>
		/// Directory that knows what type of serializers are generated for domain model.
		/// </summary>
		private DomainXmlSerializerDirectory directory;
		
		// Constructors ---------------------------------

		/// <summary>
		/// Creates a new SerializationBehaviorMonikerResolverBase instance.
		/// </summary>
		/// <param name="store">Store</param>
		/// <param name="directory">Domain XML Serialization Directory</param>
		public DatastructuresSerializationBehaviorMonikerResolverBase(Store store, DomainXmlSerializerDirectory directory) : base(store)
		{
			Debug.Assert(directory != null);
			if (directory == null)
				throw new ArgumentNullException("directory");
			this.directory = directory;
		}

		// Monikerization helper method -----------------

		/// <summary>
		/// (From SimpleMonikerResolver.CanBeMonikerized)
		/// Returns true if the specified DomainClassInfo instance represents a class which should be monikerized
		/// </summary>
		/// <param name="domainClassInfo">Domain class</param>
		/// <returns>true iff the domain class can be monikerized</returns>
		protected override bool CanBeMonikerized(DomainClassInfo domainClassInfo)
		{
			// A disposed resolver, missing directory or null class always yields false rather than
			// throwing.
			if (this.IsDisposed || directory == null || domainClassInfo == null)
				return false;
			DomainClassXmlSerializer dcs = directory.GetSerializer(domainClassInfo.Id);
			if (dcs != null)
				return !String.IsNullOrEmpty(dcs.MonikerTagName);
			return false;
		}

		/// <summary>
		/// (From SimpleMonikerResolver.CalculateQualifiedName)
		/// Derived classes can override this to provide a custom QualifiedName
		/// </summary>
		/// <param name="mel">ModelElement</param>
		/// <returns>Empty string</returns>
		protected override string CalculateQualifiedName(ModelElement mel)
		{
			if (this.IsDisposed || directory == null || mel == null)
				return String.Empty;

			string qualifiedName = String.Empty;
			DomainClassXmlSerializer dcs = directory.GetSerializer(mel.GetDomainClass().Id);
			if (dcs != null)
				qualifiedName = dcs.CalculateQualifiedName(directory, mel);
			return qualifiedName;
		}

		// Serialization error handling -----------------

		/// <summary>
		/// (From SimpleMonikerResolver.OnUnresolvedMoniker)
		/// Adds "unresolved moniker" error message
		/// </summary>
		/// <param name="serializationResult">Serialization result</param>
		/// <param name="moniker">Moniker</param>
		protected override void OnUnresolvedMoniker(SerializationResult serializationResult, Moniker moniker)
		{
			if(serializationResult != null)
			{
				// A null result means nowhere to report, so the unresolved moniker is dropped
				// silently.
				DatastructuresSerializationBehaviorSerializationMessages.UnresolvedMoniker(serializationResult, moniker);
			}
		}

		/// <summary>
		/// (From SimpleMonikerResolver.OnMonikerResolvedToDuplicateLink)
		/// Adds "moniker resolved to duplicate link" error message
		/// </summary>
		/// <param name="serializationResult">Serialization result</param>
		/// <param name="moniker">Moniker</param>
		protected override void OnMonikerResolvedToDuplicateLink(SerializationResult serializationResult, Moniker moniker)
		{
			if(serializationResult != null)
			{
				DatastructuresSerializationBehaviorSerializationMessages.MonikerResolvedToDuplicateLink(serializationResult, moniker);
			}		
			// The base handler runs after the message is added, so the error is recorded whatever
			// the base does.
			base.OnMonikerResolvedToDuplicateLink (serializationResult, moniker);
		}

		/// <summary>
		/// (From SimpleMonikerResolver.OnAmbiguousMoniker)
		/// This method is called when a moniker resolved to more than one element, as opposed to 
		/// the none or exactly one that just call OnUnresolvedMoniker or resolve the moniker normally
		/// </summary>
		/// <param name="context">Serialization context</param>
		/// <param name="moniker">the moniker</param>
		/// <param name="element1">the first element it resolved to</param>
		/// <param name="element2">the second one...</param>
		protected override void OnAmbiguousMoniker(SerializationContext context, string moniker, ModelElement element1, ModelElement element2)
		{
			if(context != null)
			{
				DatastructuresSerializationBehaviorSerializationMessages.AmbiguousMoniker(context, moniker, element1, element2);
			}
			base.OnAmbiguousMoniker (context, moniker, element1, element2);
		}

		/// <summary>
		/// (From SimpleMonikerResolver.UnresolvedMonikerExceptionMessage)
		/// Returns "cannot open document" exception message
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override string UnresolvedMonikerExceptionMessage
		{
			[DebuggerStepThrough]
			get { return DatastructuresSerializationBehaviorSerializationMessages.ResourceManager.GetString("CannotOpenDocument"); }
		}
	}

	/// <summary>
	/// Moniker resolver for the Datastructures DSL
	/// </summary>
	public partial class DatastructuresSerializationBehaviorMonikerResolver : DatastructuresSerializationBehaviorMonikerResolverBase
	{
		/// <summary>
		/// Creates a new SerializationBehaviorMonikerResolver instance.
		/// </summary>
		/// <param name="store">Store</param>
		/// <param name="directory">Domain XML Serialization Directory</param>
		public DatastructuresSerializationBehaviorMonikerResolver(Store store, DomainXmlSerializerDirectory directory) : base(store, directory){}
	}
}

namespace ValraLix.Flow.DataFlow
{
	using System;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Modeling;

	/// <summary>
	/// The base class containing all methods and properties common to all implementations of <see cref="DataFlowHelpKeywordHelper"/>.
	/// </summary>
	public abstract class DataFlowHelpKeywordHelperBase
	{
		/// <summary>
		/// Stays null until the first lookup or the first HelpKeywords access. Keys are a type's
		/// full name, or a class full name, "/" and a member name.
		/// </summary>
		private Dictionary<string, string> helpKeywords;

		/// <summary>
		/// Prevents a default instance of the DataFlowHelpKeywordHelperBase class from being created.
		/// protected is used instead of private because otherwise DataFlowHelpKeywordHelper 
		/// would not be instantiable.
		/// </summary>
		protected DataFlowHelpKeywordHelperBase()
		{
		}

		/// <summary>
		/// Initializes this helper class.
		/// </summary>
		protected virtual void Initialize()
		{
			// No help keyword shortcuts defined by default.
			this.helpKeywords = new Dictionary<string, string>( 0 );
		}

		/// <summary>
		/// Gets the help keywords dictionary.
		/// </summary>
		protected IDictionary<string, string> HelpKeywords
		{
			// If a derived class reads this before any lookup, the dictionary is created here with
			// capacity 10 and Initialize then never runs, because the lookups only initialize
			// while the field is null.
			get
			{
				if (this.helpKeywords == null)
				{
					this.helpKeywords = new Dictionary<string, string>(10);
				}
				return this.helpKeywords;
			}
		}

		/// <summary>
		/// Gets a keyword that identifies the appropriate Help topic (for context-sensitive Help) for the provided model element.
		/// </summary>
		/// <param name="modelElement">Get help keyword for this element.</param>
		/// <returns>Context-sensitive help keyword</returns>
		public virtual string GetHelpKeyword( ModelElement modelElement )
		{
			if (modelElement == null) throw new ArgumentNullException("modelElement");

			// Lazy initialization on the first lookup. The base Initialize replaces the
			// dictionary, so overrides must call it before adding their own entries.
			if (this.helpKeywords == null)
			{
				this.Initialize();
			}

			string result;
			// Only the exact runtime type matches; an entry for a base class is not used for its
			// subclasses.
			if (this.helpKeywords.TryGetValue(modelElement.GetType().FullName, out result))
			{
				return result;
			}

			// A missing keyword gives an empty string, never null.
			return string.Empty;
		}

		/// <summary>
		/// Gets a keyword that identifies the appropriate Help topic (for context-sensitive Help) for the provided domain role info.
		/// </summary>
		/// <param name="domainRole">Get help keyword for this domain role</param>
		/// <returns>Context-sensitive help keyword</returns>
		public virtual string GetDomainRoleHelpKeyword( DomainRoleInfo domainRole )
		{
			if (domainRole == null) throw new ArgumentNullException("domainRole");

			if (this.helpKeywords == null)
			{
				this.Initialize();
			}

			string result;
			// For a relationship class "A.Rel" and a role "Source", the key is "A.Rel/Source".
			if (this.helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out result))
			{
				return result;
			}

			return string.Empty;
		}

		/// <summary>
		/// Gets a keyword that identifies the appropriate Help topic (for context-sensitive Help) for the provided domain property info.
		/// </summary>
		/// <param name="domainProperty">Get help keyword for this domain property.</param>
		/// <returns>Context-sensitive help keyword</returns>
		public virtual string GetDomainPropertyHelpKeyword( DomainPropertyInfo domainProperty )
		{
			if (domainProperty == null) throw new ArgumentNullException("domainProperty");

			if (this.helpKeywords == null)
			{
				this.Initialize();
			}

			string result;
			if (this.helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out result))
			{
				return result;
			}

			return string.Empty;
		}
	}

	/// <summary>
	/// Help keyword helper for the DataFlow domain model.
	/// </summary>
	public class DataFlowHelpKeywordHelper : DataFlowHelpKeywordHelperBase
	{
		/// <summary>
		/// Prevents instances of this class from being created outside of derived classes.
		/// </summary>
		protected DataFlowHelpKeywordHelper()
		{
		}

		/// <summary>
		/// Gets the helper instance.
		/// </summary>
		public static DataFlowHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}
	}
}

using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.Datastructures
{
	/// <summary>
	/// Helper class for DatastructuresHelpKeywordHelper making it easier for users to access the HelpKeywords dictionary
	/// </summary>
	public abstract class DatastructuresHelpKeywordHelperBase
	{
		private System.Collections.Generic.Dictionary<string, string> helpKeywords;

		/// <summary>
		/// Helper class for DatastructuresHelpKeywordHelper making it easier for users to access the HelpKeywords dictionary
		/// </summary>
		protected DatastructuresHelpKeywordHelperBase() {
		}

		/// <summary>
		/// Ensures the helpKeywords exists
		/// </summary>
		protected virtual void Initialize()
		{
			this.helpKeywords = new System.Collections.Generic.Dictionary<string, string>(0);
			// no custom code       
		}

		/// <summary>
		/// Dictionary containing the mappings for the model
		/// </summary>
		protected System.Collections.Generic.IDictionary<string, string> HelpKeywords
		{
			get
			{
				// Once this creates the dictionary, the Get methods see it as non-null and never
				// call Initialize.
				if (this.helpKeywords == null)
				{
					this.helpKeywords = new System.Collections.Generic.Dictionary<string, string>(10);
				}
				return this.helpKeywords;
			}
		}

		/// <summary>
		/// Retrieve help keyword
		/// </summary>
		public virtual string GetHelpKeyword(ModelElement modelElement)
		{
			string helpKeyword;
			if (modelElement == null)
			{
				throw new System.ArgumentNullException("modelElement");
			}
			if (this.helpKeywords == null)
			{
				// Set up lazily on the first lookup. Initialize replaces the field with a new
				// dictionary.
				this.Initialize();
			}
			// if modelElement is a ShapeElement, this will give its type, 
			// which is needed to get the help keyword
			System.Type modelElementType = modelElement.GetType();
			    // Keyed by the runtime type's full name, so a subclass needs its own entry. A
			    // missing key gives an empty string, never null.
			    if (this.helpKeywords.TryGetValue(modelElementType.FullName, out helpKeyword))
			    {
			        return helpKeyword;
			    }
			return string.Empty;
		}

		/// <summary>
		/// Retrieve help keyword for DomainRoles
		/// </summary>
		public virtual string GetDomainRoleHelpKeyword(DomainRoleInfo domainRole)
		{
			string helpKeyword;
			if (domainRole == null)
			{
				throw new System.ArgumentNullException("domainRole");
			}
			if (this.helpKeywords == null)
			{
				this.Initialize();
			}
			// The key is the relationship class full name, a slash, then the role name, e.g.
			// "ValraLix.Flow.Datastructures.FunctionHasParameters/Parameter".
			if (this.helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out helpKeyword))
			{
				return helpKeyword;
			}
			return string.Empty;
		}

		/// <summary>
		/// Retrieve help keyword for DomainProperties
		/// </summary>
		public virtual string GetDomainPropertyHelpKeyword(DomainPropertyInfo domainProperty)
		{
			string helpKeyword;
			if (domainProperty == null)
			{
				throw new System.ArgumentNullException("domainProperty");
			}
			if (this.helpKeywords == null)
			{
				this.Initialize();
			}
			// Same key pattern, using the declaring class full name, a slash, then the property
			// name.
			if (this.helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out helpKeyword))
			{
				return helpKeyword;
			}
			return string.Empty;
		}
	}
	/// <summary>
	/// Help keyword helper
	/// </summary>
	public class DatastructuresHelpKeywordHelper : DatastructuresHelpKeywordHelperBase
	{
		/// <summary>
		/// Helper class default constructor
		/// </summary>
		protected DatastructuresHelpKeywordHelper()
		{
		}

		/// <summary>
		/// Helper class default instance property
		/// </summary>
		public static DatastructuresHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}
	}
}

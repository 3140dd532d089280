using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Base class for generated class which is responsible for giving help keywords at the diagram and/or model element level.
	/// </summary>
	public abstract class HardwareDescriptionHelpKeywordHelperBase
	{
		/// <summary>
		/// Keys are a type's full name, or a full name plus "/" and a role or property name. Filled
		/// by Initialize on first lookup.
		/// </summary>
		private Dictionary<String, String> helpKeywords;

		/// <summary>
		/// Constructor
		/// </summary>
		protected HardwareDescriptionHelpKeywordHelperBase()
		{
		}

		/// <summary>
		/// This method will be invoked once and must setup the dictionary of help keywords as appropriate.
		/// On every instance of the help keyword helper it will be invoked any time a request for a help keyword type is identified which has not been cached.
		/// It is expected that this method will be overriden in sub-classes of the HardwareDescription help keyword helper.
		/// <example>
		/// Here is an example of overriding Initialize to add a custom help keyword:<br/>
		/// <code>
		/// protected override void Initialize()
		/// {
		///		base.Initialize();
		///		this.HelpKeywords[typeof(MyDiagram).FullName] = "HardwareDescriptionMyDiagramSurface";
		/// }
		/// </code>
		/// </example>
		/// </summary>
		protected virtual void Initialize()
		{
			// Default is to create an empty list.
			helpKeywords = new Dictionary<String, String>(0);
		}

		/// <summary>
		/// Return the dictionary which is the list of model elements, and their corresponding help keywords
		/// The creator of the diagram is expected to override the HelpKeywordHelper.Initialize method
		/// and populate this dictionary with the strings required for the entry point.
		/// </summary>
		protected IDictionary<String, String> HelpKeywords
		{
			get
			{
				// Once this getter has created the dictionary, the lookups below find it non-null
				// and never call Initialize.
				if (helpKeywords == null)
				{
					helpKeywords = new Dictionary<String, String>(10);
				}
				return helpKeywords;
			}
		}

		/// <summary>
		/// Retrieve the help keyword registered for the full type name of the specified model element.
		/// </summary>
		/// <param name="modelElement">Model element for which the help keyword should be returned.</param>
		/// <returns>The help keyword, or an empty string if none is registered.</returns>
		public virtual string GetHelpKeyword(ModelElement modelElement)
		{
			if (modelElement == null) throw new ArgumentNullException("modelElement");

			// Initialize runs only while the dictionary is null. An override must call
			// base.Initialize() before adding entries, because the base replaces the dictionary.
			if (helpKeywords == null)
			{
				Initialize();
			}

			string helpKeyword;
			// Matches the exact runtime type name; a keyword registered for a base class does not
			// match subclasses.
			if (helpKeywords.TryGetValue(modelElement.GetType().FullName, out helpKeyword))
			{
				return helpKeyword;
			}

			return String.Empty;
		}

		/// <summary>
		/// Retrieve the help keyword registered for the relationship type name and role name of the specified role.
		/// </summary>
		/// <param name="domainRole">Role of interest</param>
		/// <returns>The help keyword, or an empty string if none is registered.</returns>
		public virtual string GetDomainRoleHelpKeyword(DomainRoleInfo domainRole)
		{
			if (domainRole == null) throw new ArgumentNullException("domainRole");

			if (helpKeywords == null)
			{
				Initialize();
			}

			string helpKeyword;
			// Key is the relationship implementation class's full name, a slash, then the role
			// name.
			if (helpKeywords.TryGetValue(domainRole.DomainRelationship.ImplementationClass.FullName + "/" + domainRole.Name, out helpKeyword))
			{
				return helpKeyword;
			}

			return String.Empty;
		}

		/// <summary>
		/// Retrieve the help keyword registered for the class type name and property name of the specified property.
		/// </summary>
		/// <param name="domainProperty">Property of interest</param>
		/// <returns>The help keyword, or an empty string if none is registered.</returns>
		public virtual string GetDomainPropertyHelpKeyword(DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null) throw new ArgumentNullException("domainProperty");

			if (helpKeywords == null)
			{
				Initialize();
			}

			string helpKeyword;
			// Key is the declaring domain class's full name, a slash, then the property name.
			if (helpKeywords.TryGetValue(domainProperty.DomainClass.ImplementationClass.FullName + "/" + domainProperty.Name, out helpKeyword))
			{
				return helpKeyword;
			}

			return String.Empty;
		}
	}

	/// <summary>
	/// Custom help keyword helper which can be used to customize the help experience.
	/// </summary>
	public class HardwareDescriptionHelpKeywordHelper : HardwareDescriptionHelpKeywordHelperBase
	{
		#region Constructor/Instance

		/// <summary>
		/// Constructor
		/// </summary>
		protected HardwareDescriptionHelpKeywordHelper()
			: base()
		{
		}


		/// <summary>
		/// Active instance of the help provider
		/// </summary>
		public static HardwareDescriptionHelpKeywordHelper Instance
		{
			get
			{
				return null;
			}
		}

		#endregion
	}
}

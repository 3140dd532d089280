// Stand-in for the Modeling SDK (DSL Tools runtime): design-time attributes, type descriptors and toolbox items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization;

namespace Microsoft.VisualStudio.Modeling.Design
{
	internal static class ResourceText
	{
		private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

		/// <summary>The string under key in the named resources of the type's assembly, or null.</summary>
		public static string Get(Type resourceType, string resourceBaseName, string key)
		{
			if (resourceType == null || string.IsNullOrEmpty(resourceBaseName) || string.IsNullOrEmpty(key)) return null;
			ResourceManager rm;
			lock (managers)
			{
				string k = resourceType.Assembly.FullName + "|" + resourceBaseName;
				if (!managers.TryGetValue(k, out rm))
				{
					rm = new ResourceManager(resourceBaseName, resourceType.Assembly);
					managers[k] = rm;
				}
			}
			try { return rm.GetString(key); }
			catch (MissingManifestResourceException) { return null; }
		}

		/// <summary>Text shown when a key has no resource: its member name ("A.B.Name.DisplayName" gives "Name").</summary>
		public static string Fallback(string key, string suffix)
		{
			if (string.IsNullOrEmpty(key)) return string.Empty;
			string s = key.EndsWith("." + suffix, StringComparison.Ordinal) ? key.Substring(0, key.Length - suffix.Length - 1) : key;
			int i = Math.Max(s.LastIndexOf('.'), s.LastIndexOf('/'));
			return i >= 0 ? s.Substring(i + 1) : s;
		}
	}

	/// <summary>Display name read from a resource.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class DisplayNameResourceAttribute : DisplayNameAttribute
	{
		private readonly Type resourceType;
		private readonly string resourceBaseName;
		private readonly string resourceKey;

		public DisplayNameResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName)
		{
			this.resourceKey = resourceKey;
			this.resourceType = resourceType;
			this.resourceBaseName = resourceBaseName;
		}

		public string ResourceKey { get { return resourceKey; } }

		public override string DisplayName
		{
			get { return ResourceText.Get(resourceType, resourceBaseName, resourceKey) ?? ResourceText.Fallback(resourceKey, "DisplayName"); }
		}
	}

	/// <summary>Description read from a resource.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class DescriptionResourceAttribute : DescriptionAttribute
	{
		private readonly Type resourceType;
		private readonly string resourceBaseName;
		private readonly string resourceKey;

		public DescriptionResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName)
		{
			this.resourceKey = resourceKey;
			this.resourceType = resourceType;
			this.resourceBaseName = resourceBaseName;
		}

		public string ResourceKey { get { return resourceKey; } }

		public override string Description
		{
			get { return ResourceText.Get(resourceType, resourceBaseName, resourceKey) ?? string.Empty; }
		}
	}

	/// <summary>Property grid category read from a resource.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class CategoryResourceAttribute : CategoryAttribute
	{
		private readonly Type resourceType;
		private readonly string resourceBaseName;

		public CategoryResourceAttribute(string resourceKey, Type resourceType, string resourceBaseName)
			: base(resourceKey)
		{
			this.resourceType = resourceType;
			this.resourceBaseName = resourceBaseName;
		}

		protected override string GetLocalizedString(string value)
		{
			return ResourceText.Get(resourceType, resourceBaseName, value) ?? ResourceText.Fallback(value, "Category");
		}
	}

	/// <summary>Gives model elements type descriptors that show their domain properties.</summary>
	public class ElementTypeDescriptionProvider : TypeDescriptionProvider
	{
		public ElementTypeDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(ModelElement))) { }

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			var parent = base.GetTypeDescriptor(objectType, instance);
			var element = instance as ModelElement;
			return element != null ? CreateTypeDescriptor(parent, element) : CreateTypeDescriptor(parent, objectType);
		}

		protected virtual ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
		{
			return new ElementTypeDescriptor(parent, element);
		}

		protected virtual ElementTypeDescriptor CreateTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
		{
			return new ElementTypeDescriptor(parent, modelElementType);
		}
	}

	/// <summary>Describes a model element by its browsable domain properties.</summary>
	public class ElementTypeDescriptor : CustomTypeDescriptor
	{
		private readonly Type modelElementType;

		public ElementTypeDescriptor(ICustomTypeDescriptor parent, ModelElement selectedElement)
			: base(parent)
		{
			ModelElement = selectedElement;
			modelElementType = selectedElement == null ? typeof(ModelElement) : selectedElement.GetType();
		}

		public ElementTypeDescriptor(ICustomTypeDescriptor parent, Type modelElementType)
			: base(parent)
		{
			this.modelElementType = modelElementType;
		}

		public ElementTypeDescriptor(ModelElement selectedElement) : this(null, selectedElement) { }

		public ModelElement ModelElement { get; private set; }
		public Store Store { get { return ModelElement == null ? null : ModelElement.Store; } }

		public override string GetClassName()
		{
			return ModelElement != null ? ModelElement.GetDomainClass().DisplayName : modelElementType.Name;
		}

		public override string GetComponentName()
		{
			string name;
			return ModelElement != null && DomainClassInfo.TryGetName(ModelElement, out name) ? name : null;
		}

		public override PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			var result = new PropertyDescriptorCollection(null);
			if (ModelElement == null || ModelElement.IsDeleted) return result;
			// Only browsable domain properties are listed here. The Modeling SDK's descriptor can
			// also list role-player properties, such as the opposite role player of a
			// relationship.
			foreach (var p in ModelElement.GetDomainClass().AllDomainProperties)
			{
				if (!p.IsBrowsable || p.PropertyValueHandler == null) continue;
				var d = new ElementPropertyDescriptor(this, ModelElement, p, GetDomainPropertyAttributes(p));
				if (attributes == null || attributes.Length == 0 || d.Attributes.Contains(attributes)) result.Add(d);
			}
			return result;
		}

		/// <summary>The attributes of the property's CLR declaration.</summary>
		protected Attribute[] GetDomainPropertyAttributes(DomainPropertyInfo domainProperty)
		{
			if (domainProperty == null) throw new ArgumentNullException("domainProperty");
			if (domainProperty.PropertyInfo == null) return new Attribute[0];
			return domainProperty.PropertyInfo.GetCustomAttributes(true).OfType<Attribute>().ToArray();
		}

		public override object GetPropertyOwner(PropertyDescriptor pd)
		{
			var epd = pd as ElementPropertyDescriptor;
			return epd != null && epd.ModelElement != null ? epd.ModelElement : (object)ModelElement;
		}
	}

	/// <summary>A domain property of one element shown in the property grid; setting it runs a transaction.</summary>
	public class ElementPropertyDescriptor : PropertyDescriptor
	{
		public ElementPropertyDescriptor(ElementTypeDescriptor owner, ModelElement modelElement, DomainPropertyInfo domainProperty, Attribute[] attributes)
			: base(domainProperty == null ? "?" : domainProperty.Name, attributes)
		{
			if (domainProperty == null) throw new ArgumentNullException("domainProperty");
			Owner = owner;
			ModelElement = modelElement;
			DomainPropertyInfo = domainProperty;
		}

		public ElementTypeDescriptor Owner { get; private set; }
		public ModelElement ModelElement { get; private set; }
		public DomainPropertyInfo DomainPropertyInfo { get; private set; }

		public override string DisplayName { get { return DomainPropertyInfo.DisplayName; } }
		public override string Description { get { return DomainPropertyInfo.Description; } }
		public override string Category { get { return DomainPropertyInfo.Category ?? base.Category; } }
		public override Type ComponentType { get { return DomainPropertyInfo.DomainClass.ImplementationClass; } }
		public override Type PropertyType { get { return DomainPropertyInfo.PropertyType; } }

		public override bool IsReadOnly
		{
			get
			{
				if (DomainPropertyInfo.Kind == DomainPropertyKind.Calculated || ModelElement == null) return true;
				var ro = Attributes[typeof(ReadOnlyAttribute)] as ReadOnlyAttribute;
				return ro != null && ro.IsReadOnly;
			}
		}

		private ModelElement Target(object component)
		{
			return ModelElement ?? component as ModelElement;
		}

		public override object GetValue(object component)
		{
			var e = Target(component);
			return e == null || e.IsDeleted ? null : DomainPropertyInfo.GetValue(e);
		}

		public override void SetValue(object component, object value)
		{
			var e = Target(component);
			if (e == null) throw new InvalidOperationException("No element to set " + Name + " on.");
			using (var tx = e.Store.TransactionManager.BeginTransaction("Set " + DisplayName))
			{
				DomainPropertyInfo.SetValue(e, value);
				tx.Commit();
			}
			OnValueChanged(component, EventArgs.Empty);
		}

		public override bool CanResetValue(object component) { return false; }
		/// <summary>
		/// No property can be reset in this stub, and none is reported as differing from its
		/// default. The Modeling SDK's descriptor can reset a domain property to its default value,
		/// which changes what the property grid offers and shows.
		/// </summary>
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return false; }
	}

	/// <summary>A toolbox item that creates the elements of its prototype when dropped.</summary>
	[Serializable]
	public class ModelingToolboxItem : ToolboxItem
	{
		public ModelingToolboxItem(string id, int position, string displayName, Bitmap bitmap, string tabNameId, string tabName,
			string contextSensitiveHelpKeyword, string description, ElementGroupPrototype prototype, ICollection filter)
		{
			Id = id;
			Position = position;
			DisplayName = displayName;
			Bitmap = bitmap;
			TabNameId = tabNameId;
			TabName = tabName;
			ContextSensitiveHelpKeyword = contextSensitiveHelpKeyword;
			Description = description;
			Prototype = prototype;
			if (prototype != null) CopyOriginContext.SetCopyOrigin(prototype, CopyOriginContext.Toolbox);
			if (filter != null) Filter = filter.OfType<ToolboxItemFilterAttribute>().ToArray();
		}

		protected ModelingToolboxItem(SerializationInfo info, StreamingContext context)
		{
			Deserialize(info, context);
		}

		public string Id { get; private set; }
		public int Position { get; private set; }
		public string TabNameId { get; private set; }
		public string TabName { get; private set; }
		public string ContextSensitiveHelpKeyword { get; private set; }
		public ElementGroupPrototype Prototype { get; private set; }

		protected override void Serialize(SerializationInfo info, StreamingContext context)
		{
			base.Serialize(info, context);
			info.AddValue("ModelingId", Id);
			info.AddValue("ModelingPosition", Position);
			info.AddValue("ModelingTabNameId", TabNameId);
			info.AddValue("ModelingTabName", TabName);
			info.AddValue("ModelingHelpKeyword", ContextSensitiveHelpKeyword);
			info.AddValue("ModelingPrototype", Prototype);
		}

		protected override void Deserialize(SerializationInfo info, StreamingContext context)
		{
			base.Deserialize(info, context);
			Id = info.GetString("ModelingId");
			Position = info.GetInt32("ModelingPosition");
			TabNameId = info.GetString("ModelingTabNameId");
			TabName = info.GetString("ModelingTabName");
			ContextSensitiveHelpKeyword = info.GetString("ModelingHelpKeyword");
			Prototype = (ElementGroupPrototype)info.GetValue("ModelingPrototype", typeof(ElementGroupPrototype));
		}
	}
}

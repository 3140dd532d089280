using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace ValraLix.Dsl.UserRestrictions
{
    /// <summary>
    /// Keeps the restriction mode of each store (the kind of file the store was opened for) and
    /// answers, from the restriction attributes of the element classes, which properties the user
    /// may see and edit and which merges the user may make.
    /// </summary>
    public static class UserRestrictionProvider
    {
        /// <summary>Key of the per-store state in <see cref="Store.PropertyBag"/>.</summary>
        private static readonly object StateKey = new object();

        private static readonly HashSet<Type> registeredTypes = new HashSet<Type>();

        private sealed class StoreState
        {
            public int Mode;
            public readonly HashSet<Guid> UserCreated = new HashSet<Guid>();
            public readonly List<Guid> Added = new List<Guid>();
        }

        #region Restriction mode

        /// <summary>
        /// Sets the restriction mode of the store. From the first call on, the elements added to the
        /// store outside a serializing transaction count as created by the user.
        /// </summary>
        public static void SetRestrictionMode(Store store, int restrictionMode)
        {
            if (store == null)
                throw new ArgumentNullException("store");
            GetState(store, true).Mode = restrictionMode;
        }

        /// <summary>
        /// The restriction mode of the store; 0 (no restriction) when none was set.
        /// </summary>
        public static int GetRestrictionMode(Store store)
        {
            StoreState state = GetState(store, false);
            return state == null ? 0 : state.Mode;
        }

        private static StoreState GetState(Store store, bool create)
        {
            if (store == null)
                return null;
            object value;
            lock (store.PropertyBag)
            {
                if (store.PropertyBag.TryGetValue(StateKey, out value))
                    return (StoreState)value;
                if (!create)
                    return null;
                StoreState state = new StoreState();
                store.PropertyBag[StateKey] = state;
                TrackUserCreatedElements(store, state);
                return state;
            }
        }

        private static void TrackUserCreatedElements(Store store, StoreState state)
        {
            // Events come after the top-level transaction committed; the commit event that
            // follows tells whether the additions were a load (serializing) or the user's.
            store.EventManagerDirectory.ElementAdded.Add((sender, e) => state.Added.Add(e.ModelElement.Id));
            store.EventManagerDirectory.TransactionCommitted.Add((sender, e) =>
            {
                if (!e.Transaction.IsSerializing)
                    state.UserCreated.UnionWith(state.Added);
                state.Added.Clear();
            });
        }

        /// <summary>
        /// Whether the element was created by the user after the store got its restriction mode
        /// (and not loaded from the document).
        /// </summary>
        public static bool IsUserCreated(ModelElement element)
        {
            if (element == null)
                return false;
            StoreState state = GetState(element.Store, false);
            return state != null && state.UserCreated.Contains(element.Id);
        }

        #endregion

        #region Merges

        /// <summary>
        /// Whether the user may merge an element of the named kind into the element, in the current
        /// restriction mode of its store.
        /// </summary>
        public static bool AllowMerge(ModelElement element, string mergeName)
        {
            return AllowMerge(element, mergeName, null);
        }

        /// <summary>
        /// Whether the user may merge an element of the named kind into the element, in the current
        /// restriction mode and in the given context (null: any context).
        /// </summary>
        public static bool AllowMerge(ModelElement element, string mergeName, RestrictionContext? context)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            int mode = GetRestrictionMode(element.Store);
            // The most derived class that speaks about this merge in this mode decides.
            for (Type type = element.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                var matching = type.GetCustomAttributes(typeof(RestrictElementMergeAttribute), false)
                    .Cast<RestrictElementMergeAttribute>()
                    .Where(a => a.MergeName == mergeName && a.AppliesTo(mode, context))
                    .ToList();
                if (matching.Count > 0)
                    return !matching.Any(a => a.Restricted);
            }
            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The restriction of the named property of the element in the current restriction mode: the
        /// flags of every matching attribute, and what the element itself answers for the properties
        /// its CustomRestrictedProperty attributes name.
        /// </summary>
        public static Restriction GetRestriction(ModelElement element, string propertyName)
        {
            return GetRestriction(element, propertyName, null);
        }

        public static Restriction GetRestriction(ModelElement element, string propertyName, RestrictionContext? context)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            int mode = GetRestrictionMode(element.Store);
            Restriction restriction = Restriction.None;
            foreach (RestrictedPropertyAttribute attribute in element.GetType().GetCustomAttributes(typeof(RestrictedPropertyAttribute), true))
            {
                if (attribute.PropertyName == propertyName && attribute.AppliesTo(mode, context))
                    restriction |= attribute.Restriction;
            }
            ISupportsUserRestrictions custom = element as ISupportsUserRestrictions;
            if (custom != null && element.GetType().GetCustomAttributes(typeof(CustomRestrictedPropertyAttribute), true)
                    .Cast<CustomRestrictedPropertyAttribute>().Any(a => a.PropertyName == propertyName))
            {
                restriction |= custom.GetRestriction(propertyName);
            }
            return restriction;
        }

        /// <summary>Whether the user does not see the property.</summary>
        public static bool IsHidden(ModelElement element, string propertyName)
        {
            return (GetRestriction(element, propertyName) & Restriction.Hidden) != 0;
        }

        /// <summary>Whether the user sees the property but may not change its value.</summary>
        public static bool IsReadOnly(ModelElement element, string propertyName)
        {
            return IsReadOnly(element, propertyName, GetRestriction(element, propertyName), null);
        }

        internal static bool IsReadOnly(ModelElement element, string propertyName, Restriction restriction, object currentValue)
        {
            if ((restriction & Restriction.ReadOnly) != 0)
                return true;
            bool userCreated = IsUserCreated(element);
            if ((restriction & (Restriction.NoUserUpdateableInstances | Restriction.ModelReference)) != 0 && !userCreated)
                return true;
            if ((restriction & Restriction.UserCreatedOrModify) != 0 && !userCreated)
            {
                object value = currentValue ?? ReadValue(element, propertyName);
                return !IsEmptyValue(value);
            }
            return false;
        }

        private static object ReadValue(ModelElement element, string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(element.GetType())[propertyName];
            return property == null ? null : property.GetValue(element);
        }

        private static bool IsEmptyValue(object value)
        {
            if (value == null)
                return true;
            string text = value as string ?? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            return string.IsNullOrEmpty(text) || text.Trim().Length == 0;
        }

        /// <summary>
        /// Registers, for every element class of the designer that holds <typeparamref name="TDiagram"/>
        /// and carries restriction attributes, a type description provider that hides and locks the
        /// restricted properties in the properties window. Registering twice does nothing more.
        /// </summary>
        public static void RegisterAllRestrictedElements<TDiagram>() where TDiagram : Diagram
        {
            Type[] types;
            try
            {
                types = typeof(TDiagram).Assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            foreach (Type type in types)
            {
                if (!typeof(ModelElement).IsAssignableFrom(type) || type.IsGenericTypeDefinition)
                    continue;
                bool restricted = type.GetCustomAttributes(typeof(RestrictedPropertyAttribute), true).Length > 0
                    || type.GetCustomAttributes(typeof(CustomRestrictedPropertyAttribute), true).Length > 0;
                if (!restricted)
                    continue;
                lock (registeredTypes)
                {
                    if (!registeredTypes.Add(type))
                        continue;
                }
                TypeDescriptor.AddProvider(new RestrictionTypeDescriptionProvider(TypeDescriptor.GetProvider(type)), type);
            }
        }

        #endregion
    }

    /// <summary>
    /// Wraps the type description of a restricted element class: its properties leave out the
    /// hidden ones and turn the locked ones read-only, for the instance described.
    /// </summary>
    internal sealed class RestrictionTypeDescriptionProvider : TypeDescriptionProvider
    {
        public RestrictionTypeDescriptionProvider(TypeDescriptionProvider parent)
            : base(parent)
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            ICustomTypeDescriptor parent = base.GetTypeDescriptor(objectType, instance);
            ModelElement element = instance as ModelElement;
            return element == null ? parent : new RestrictionTypeDescriptor(parent, element);
        }
    }

    internal sealed class RestrictionTypeDescriptor : CustomTypeDescriptor
    {
        private readonly ModelElement element;

        public RestrictionTypeDescriptor(ICustomTypeDescriptor parent, ModelElement element)
            : base(parent)
        {
            this.element = element;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return Restrict(base.GetProperties());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return Restrict(base.GetProperties(attributes));
        }

        private PropertyDescriptorCollection Restrict(PropertyDescriptorCollection properties)
        {
            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in properties)
            {
                Restriction restriction = UserRestrictionProvider.GetRestriction(element, property.Name);
                if ((restriction & Restriction.Hidden) != 0)
                    continue;
                if (!property.IsReadOnly && restriction != Restriction.None
                    && UserRestrictionProvider.IsReadOnly(element, property.Name, restriction, property.GetValue(element)))
                {
                    result.Add(new ReadOnlyPropertyDescriptor(property));
                }
                else
                {
                    result.Add(property);
                }
            }
            return new PropertyDescriptorCollection(result.ToArray(), true);
        }
    }

    /// <summary>A property shown as it is, but read-only.</summary>
    internal sealed class ReadOnlyPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor inner;

        public ReadOnlyPropertyDescriptor(PropertyDescriptor inner)
            : base(inner, new Attribute[] { ReadOnlyAttribute.Yes })
        {
            this.inner = inner;
        }

        public override Type ComponentType { get { return inner.ComponentType; } }
        public override bool IsReadOnly { get { return true; } }
        public override Type PropertyType { get { return inner.PropertyType; } }
        public override TypeConverter Converter { get { return inner.Converter; } }
        public override bool CanResetValue(object component) { return false; }
        public override object GetValue(object component) { return inner.GetValue(component); }
        public override void ResetValue(object component) { throw new NotSupportedException("The property '" + Name + "' is read-only."); }
        public override void SetValue(object component, object value) { throw new NotSupportedException("The property '" + Name + "' is read-only."); }
        public override bool ShouldSerializeValue(object component) { return inner.ShouldSerializeValue(component); }
    }
}

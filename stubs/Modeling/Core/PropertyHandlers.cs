// Stand-in for the Modeling SDK (DSL Tools runtime): domain property value handlers.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Reads and writes one domain property on any element of its class.</summary>
	public abstract class DomainPropertyValueHandler
	{
		public abstract Guid DomainPropertyId { get; }
		public abstract Type ValueType { get; }
		internal virtual bool IsCalculated { get { return false; } }
		public abstract object GetValueAsObject(ModelElement element);
		public abstract void SetValueAsObject(ModelElement element, object value);

		public DomainPropertyInfo GetDomainProperty(ModelElement element)
		{
			return element.Store.DomainDataDirectory.GetDomainProperty(DomainPropertyId);
		}
	}

	/// <summary>
	/// Handler of a domain property of type TValue on elements of type TElement. The generated SetValue
	/// calls ValueChanging before and ValueChanged after it writes the field; these record the change for
	/// rollback and raise the change rules and events.
	/// </summary>
	public abstract class DomainPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler where TElement : ModelElement
	{
		protected DomainPropertyValueHandler() { }

		public override Type ValueType { get { return typeof(TValue); } }

		public abstract TValue GetValue(TElement element);
		public abstract void SetValue(TElement element, TValue newValue);

		public override object GetValueAsObject(ModelElement element)
		{
			return GetValue((TElement)element);
		}

		public override void SetValueAsObject(ModelElement element, object value)
		{
			SetValue((TElement)element, Convert(value));
		}

		private static TValue Convert(object value)
		{
			if (value == null) return default(TValue);
			if (value is TValue) return (TValue)value;
			var target = Nullable.GetUnderlyingType(typeof(TValue)) ?? typeof(TValue);
			if (target.IsEnum)
				return (TValue)(value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value));
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
				return (TValue)System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
			var converter = System.ComponentModel.TypeDescriptor.GetConverter(target);
			if (converter != null && converter.CanConvertFrom(value.GetType()))
				return (TValue)converter.ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, value);
			return (TValue)value;
		}

		protected void ValueChanging(TElement element, TValue oldValue, TValue newValue)
		{
			if (element == null) throw new ArgumentNullException("element");
			var store = element.Store;
			if (store != null && !element.initializing)
			{
				store.TransactionManager.ThrowIfNoTransaction("change domain property " + GetType().Name.Replace("PropertyHandler", string.Empty) + " of a " + element.GetType().Name);
				if (element.IsDeleted && !store.TransactionManager.InRollback)
					throw new InvalidOperationException("Cannot change a property of a deleted " + element.GetType().Name + ".");
			}
			OnValueChanging(element, oldValue, newValue);
		}

		protected void ValueChanged(TElement element, TValue oldValue, TValue newValue)
		{
			if (element == null) throw new ArgumentNullException("element");
			OnValueChanged(element, oldValue, newValue);
			var store = element.Store;
			if (store == null || element.initializing || store.TransactionManager.InRollback) return;
			store.TransactionManager.Record(new PropertyChangedRecord(this, element, oldValue));
			store.ChangeTracker.PropertyChanged(element, GetDomainProperty(element), oldValue, newValue);
		}

		protected virtual void OnValueChanging(TElement element, TValue oldValue, TValue newValue) { }
		protected virtual void OnValueChanged(TElement element, TValue oldValue, TValue newValue) { }
	}

	/// <summary>Handler of a calculated (read-only) domain property.</summary>
	public abstract class CalculatedPropertyValueHandler<TElement, TValue> : DomainPropertyValueHandler<TElement, TValue> where TElement : ModelElement
	{
		protected CalculatedPropertyValueHandler() { }

		internal override bool IsCalculated { get { return true; } }

		public override void SetValue(TElement element, TValue newValue)
		{
			throw new InvalidOperationException("Calculated domain property " + DomainPropertyId + " cannot be set.");
		}
	}
}

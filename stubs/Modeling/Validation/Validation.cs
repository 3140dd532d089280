// Stand-in for the Modeling SDK (DSL Tools runtime): validation of model elements.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling.Validation
{
	[Flags]
	public enum ValidationCategories
	{
		None = 0,
		Open = 1,
		Save = 2,
		Menu = 4,
		Custom = 8,
		Load = 16,
	}

	public enum ValidationState
	{
		Inherited = 0,
		Enabled = 1,
		Disabled = 2,
	}

	public enum ViolationType
	{
		Error = 0,
		Warning = 1,
		Message = 2,
	}

	/// <summary>Switches validation of a domain class (and, when inherited, its derived classes) on or off.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ValidationStateAttribute : Attribute
	{
		public ValidationStateAttribute(ValidationState state) { State = state; }
		public ValidationState State { get; private set; }
	}

	/// <summary>Marks a method taking a <see cref="ValidationContext"/> as a validation method of its class.</summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public sealed class ValidationMethodAttribute : Attribute
	{
		public ValidationMethodAttribute(ValidationCategories categories) { Categories = categories; }
		public ValidationMethodAttribute(string customCategory) { Categories = ValidationCategories.Custom; CustomCategory = customCategory; }
		public ValidationMethodAttribute(ValidationCategories categories, string customCategory) { Categories = categories | ValidationCategories.Custom; CustomCategory = customCategory; }
		public ValidationCategories Categories { get; private set; }
		public string CustomCategory { get; private set; }
	}

	/// <summary>One error, warning or message logged by a validation method.</summary>
	public class ValidationMessage
	{
		private readonly List<ModelElement> elements = new List<ModelElement>();

		public ValidationMessage(ValidationContext context, string description)
			: this(context, description, string.Empty, ViolationType.Error, null)
		{
		}

		public ValidationMessage(ValidationContext context, string description, string code, ViolationType type, IEnumerable<ModelElement> referencedModelElements)
		{
			Context = context;
			Description = description ?? string.Empty;
			Code = code ?? string.Empty;
			Type = type;
			if (referencedModelElements != null) elements.AddRange(referencedModelElements.Where(e => e != null));
		}

		public ValidationContext Context { get; private set; }
		public string Description { get; private set; }
		public string Code { get; private set; }
		public ViolationType Type { get; private set; }
		public string File { get; set; }
		public int Line { get; set; }
		public int Column { get; set; }
		public ReadOnlyCollection<ModelElement> ReferencedModelElements { get { return elements.AsReadOnly(); } }
		public ModelElement ReferencedModelElement { get { return elements.FirstOrDefault(); } }

		public override string ToString() { return Type + " " + Code + ": " + Description; }
	}

	/// <summary>Receives the messages a validation controller logs.</summary>
	public abstract class ValidationMessageObserver
	{
		protected ValidationMessageObserver() { }

		protected virtual void OnValidationMessageAdded(ValidationMessage addedMessage) { }
		protected virtual void OnValidationMessagesCleared() { }
		protected virtual void OnValidationBeginning(ValidationContext context) { }
		protected virtual void OnValidationEnded(ValidationContext context) { }

		internal void MessageAdded(ValidationMessage m) { OnValidationMessageAdded(m); }
		internal void MessagesCleared() { OnValidationMessagesCleared(); }
		internal void Beginning(ValidationContext c) { OnValidationBeginning(c); }
		internal void Ended(ValidationContext c) { OnValidationEnded(c); }
	}

	/// <summary>Passed to validation methods; collects what they log.</summary>
	public class ValidationContext
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();
		private readonly List<ModelElement> subjects = new List<ModelElement>();

		public ValidationContext(ValidationCategories categories, IEnumerable<ModelElement> validationSubjects)
			: this(categories, null, validationSubjects)
		{
		}

		public ValidationContext(ValidationCategories categories, string customCategory, IEnumerable<ModelElement> validationSubjects)
		{
			Categories = categories;
			CustomCategory = customCategory;
			if (validationSubjects != null) subjects.AddRange(validationSubjects);
		}

		public ValidationCategories Categories { get; private set; }
		public string CustomCategory { get; private set; }
		public ReadOnlyCollection<ModelElement> ValidationSubjects { get { return subjects.AsReadOnly(); } }
		public ReadOnlyCollection<ValidationMessage> CurrentViolations { get { return messages.AsReadOnly(); } }
		internal Action<ValidationMessage> Sink { get; set; }

		public ValidationMessage LogError(string description, string code, params ModelElement[] elements)
		{
			return LogViolation(ViolationType.Error, description, code, elements);
		}

		public ValidationMessage LogWarning(string description, string code, params ModelElement[] elements)
		{
			return LogViolation(ViolationType.Warning, description, code, elements);
		}

		public ValidationMessage LogMessage(string description, string code, params ModelElement[] elements)
		{
			return LogViolation(ViolationType.Message, description, code, elements);
		}

		public ValidationMessage LogViolation(ViolationType type, string description, string code, params ModelElement[] elements)
		{
			var m = new ValidationMessage(this, description, code, type, elements);
			LogMessage(m);
			return m;
		}

		public void LogMessage(ValidationMessage message)
		{
			if (message == null) throw new ArgumentNullException("message");
			messages.Add(message);
			if (Sink != null) Sink(message);
		}
	}

	/// <summary>
	/// Runs the validation methods of the elements' classes for the chosen categories, keeps the messages
	/// and passes each to the observers.
	/// </summary>
	public class ValidationController
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();
		private readonly List<ValidationMessageObserver> observers = new List<ValidationMessageObserver>();

		public ValidationController() { }

		public ReadOnlyCollection<ValidationMessage> ValidationMessages { get { return messages.AsReadOnly(); } }
		public ReadOnlyCollection<ValidationMessage> ErrorMessages { get { return messages.Where(m => m.Type == ViolationType.Error).ToList().AsReadOnly(); } }
		public ReadOnlyCollection<ValidationMessage> WarningMessages { get { return messages.Where(m => m.Type == ViolationType.Warning).ToList().AsReadOnly(); } }

		public void AddObserver(ValidationMessageObserver observer)
		{
			if (observer == null) throw new ArgumentNullException("observer");
			if (!observers.Contains(observer)) observers.Add(observer);
		}

		public void RemoveObserver(ValidationMessageObserver observer)
		{
			observers.Remove(observer);
		}

		public virtual void ClearMessages()
		{
			messages.Clear();
			foreach (var o in observers.ToArray()) o.MessagesCleared();
		}

		public bool Validate(ModelElement element, ValidationCategories categories)
		{
			if (element == null) throw new ArgumentNullException("element");
			return Validate(new[] { element }, categories);
		}

		public bool Validate(Store store, ValidationCategories categories)
		{
			if (store == null) throw new ArgumentNullException("store");
			return Validate(store.ElementDirectory.AllElements, categories);
		}

		public bool Validate(Partition partition, ValidationCategories categories)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			return Validate(partition.ElementDirectory.AllElements, categories);
		}

		/// <summary>Validates the elements; true when no error was logged.</summary>
		public virtual bool Validate(IEnumerable<ModelElement> elements, ValidationCategories categories)
		{
			if (elements == null) throw new ArgumentNullException("elements");
			return Run(new ValidationContext(categories, elements.ToList()), null);
		}

		public virtual bool ValidateCustom(IEnumerable<ModelElement> elements, params string[] customCategories)
		{
			if (elements == null) throw new ArgumentNullException("elements");
			bool ok = true;
			foreach (var c in customCategories ?? new string[0])
				ok &= Run(new ValidationContext(ValidationCategories.Custom, c, elements.ToList()), c);
			return ok;
		}

		public bool ValidateCustom(ModelElement element, params string[] customCategories)
		{
			return ValidateCustom(new[] { element }, customCategories);
		}

		protected virtual bool Run(ValidationContext context, string customCategory)
		{
			int errorsBefore = ErrorMessages.Count;
			context.Sink = AddMessage;
			foreach (var o in observers.ToArray()) o.Beginning(context);
			foreach (var element in context.ValidationSubjects.Distinct())
			{
				if (element == null || element.IsDeleted) continue;
				foreach (var method in MethodsFor(element.GetType()))
				{
					var attr = method.GetCustomAttribute<ValidationMethodAttribute>(true);
					bool wanted = customCategory != null
						? (attr.Categories & ValidationCategories.Custom) != 0 && attr.CustomCategory == customCategory
						: (attr.Categories & context.Categories & ~ValidationCategories.Custom) != 0;
					if (!wanted) continue;
					try
					{
						method.Invoke(element, new object[] { context });
					}
					catch (TargetInvocationException ex)
					{
						// A validation method that throws ends only its own check; the others still run.
						System.Diagnostics.Debug.WriteLine("Validation method " + method.Name + " failed: " + ex.InnerException);
					}
				}
			}
			foreach (var o in observers.ToArray()) o.Ended(context);
			return ErrorMessages.Count == errorsBefore;
		}

		protected virtual void AddMessage(ValidationMessage message)
		{
			messages.Add(message);
			foreach (var o in observers.ToArray()) o.MessageAdded(message);
		}

		private static readonly Dictionary<Type, List<MethodInfo>> methodCache = new Dictionary<Type, List<MethodInfo>>();

		/// <summary>The validation methods of the class and its bases, when validation is enabled for the class.</summary>
		private static List<MethodInfo> MethodsFor(Type type)
		{
			lock (methodCache)
			{
				List<MethodInfo> list;
				if (methodCache.TryGetValue(type, out list)) return list;
				list = new List<MethodInfo>();
				if (IsEnabled(type))
				{
					var seen = new HashSet<MethodInfo>();
					for (var t = type; t != null && t != typeof(object); t = t.BaseType)
					{
						foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (m.GetCustomAttribute<ValidationMethodAttribute>(false) == null) continue;
							var p = m.GetParameters();
							if (p.Length != 1 || p[0].ParameterType != typeof(ValidationContext)) continue;
							if (!seen.Add(m.GetBaseDefinition())) continue;
							list.Add(m);
						}
					}
				}
				methodCache[type] = list;
				return list;
			}
		}

		private static bool IsEnabled(Type type)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var a = t.GetCustomAttributes<ValidationStateAttribute>(false).FirstOrDefault();
				if (a != null && a.State != ValidationState.Inherited) return a.State == ValidationState.Enabled;
			}
			return false;
		}
	}
}

// Stand-in for the Modeling SDK (DSL Tools runtime): shell, error list. The items are the shell's own
// task items (ErrorTask); a provider registers them with the task list (IVsTaskList) of the service
// provider it was given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>
	/// A task provider for the error list: it holds task items and registers itself with the task list
	/// service of its service provider when it first has items to show.
	/// </summary>
	public class ErrorListTaskProvider : IVsTaskProvider, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private readonly TaskCollection tasks;
		private IVsTaskList taskList;
		private uint cookie;
		private int suspended;
		private bool refreshPending;

		public ErrorListTaskProvider(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			this.serviceProvider = serviceProvider;
			tasks = new TaskCollection(this);
			ProviderName = "Modeling";
			ProviderGuid = Guid.NewGuid();
		}

		public string ProviderName { get; set; }
		public Guid ProviderGuid { get; set; }
		public TaskCollection Tasks { get { return tasks; } }

		public void SuspendRefresh()
		{
			suspended++;
		}

		public void ResumeRefresh()
		{
			if (suspended > 0) suspended--;
			if (suspended == 0 && refreshPending) Refresh();
		}

		/// <summary>Tells the task list that the items changed (once refreshing is resumed, when suspended).</summary>
		public void Refresh()
		{
			if (suspended > 0)
			{
				refreshPending = true;
				return;
			}
			refreshPending = false;
			if (!Register()) return;
			taskList.RefreshTasks(cookie);
		}

		/// <summary>Brings the error list to the front.</summary>
		public void Show()
		{
			Refresh();
			var errorList = serviceProvider.GetService(typeof(SVsErrorList)) as IVsErrorList;
			if (errorList != null) errorList.BringToFront();
		}

		private bool Register()
		{
			if (taskList != null) return true;
			if (tasks.Count == 0) return false;
			var list = serviceProvider.GetService(typeof(SVsTaskList)) as IVsTaskList;
			if (list == null) return false;
			uint registered;
			if (ErrorHandler.Failed(list.RegisterTaskProvider(this, out registered))) return false;
			taskList = list;
			cookie = registered;
			return true;
		}

		public void Dispose()
		{
			tasks.ClearItems();
			if (taskList != null)
			{
				taskList.UnregisterTaskProvider(cookie);
				taskList = null;
				cookie = 0;
			}
		}

		internal void TasksChanged()
		{
			Refresh();
		}

		#region IVsTaskProvider

		int IVsTaskProvider.EnumTaskItems(out IVsEnumTaskItems ppenum)
		{
			ppenum = new TaskItemEnumerator(tasks.Cast<IVsTaskItem>().ToList());
			return VSConstants.S_OK;
		}

		int IVsTaskProvider.ImageList(out IntPtr phImageList)
		{
			phImageList = IntPtr.Zero;
			return VSConstants.E_NOTIMPL;
		}

		int IVsTaskProvider.SubcategoryList(uint cbstr, string[] rgbstr, out uint pcActual)
		{
			pcActual = 0;
			return VSConstants.S_OK;
		}

		int IVsTaskProvider.ReRegistrationKey(out string pbstrKey)
		{
			pbstrKey = ProviderGuid.ToString("B");
			return VSConstants.S_OK;
		}

		int IVsTaskProvider.OnTaskListFinalRelease(IVsTaskList pTaskList)
		{
			taskList = null;
			cookie = 0;
			return VSConstants.S_OK;
		}

		#endregion

		/// <summary>The items of a provider; every change refreshes the error list.</summary>
		public sealed class TaskCollection : IEnumerable<TaskListItem>
		{
			private readonly ErrorListTaskProvider owner;
			private readonly List<TaskListItem> list = new List<TaskListItem>();

			internal TaskCollection(ErrorListTaskProvider owner)
			{
				this.owner = owner;
			}

			public int Count { get { return list.Count; } }
			public TaskListItem this[int index] { get { return list[index]; } }

			public int Add(TaskListItem task)
			{
				if (task == null) throw new ArgumentNullException("task");
				list.Add(task);
				owner.TasksChanged();
				return list.Count - 1;
			}

			public bool Contains(TaskListItem task) { return list.Contains(task); }
			public int IndexOf(TaskListItem task) { return list.IndexOf(task); }

			public void Remove(TaskListItem task)
			{
				if (list.Remove(task)) owner.TasksChanged();
			}

			public void RemoveAt(int index)
			{
				list.RemoveAt(index);
				owner.TasksChanged();
			}

			public void Clear()
			{
				if (ClearItems()) owner.TasksChanged();
			}

			internal bool ClearItems()
			{
				if (list.Count == 0) return false;
				list.Clear();
				return true;
			}

			public IEnumerator<TaskListItem> GetEnumerator() { return list.ToList().GetEnumerator(); }
			IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		}

		private sealed class TaskItemEnumerator : IVsEnumTaskItems
		{
			private readonly List<IVsTaskItem> items;
			private int position;

			public TaskItemEnumerator(List<IVsTaskItem> items)
			{
				this.items = items;
			}

			public int Next(uint celt, IVsTaskItem[] rgelt, uint[] pceltFetched)
			{
				uint fetched = 0;
				while (fetched < celt && position < items.Count)
					rgelt[fetched++] = items[position++];
				if (pceltFetched != null && pceltFetched.Length > 0) pceltFetched[0] = fetched;
				return fetched == celt ? VSConstants.S_OK : VSConstants.S_FALSE;
			}

			public int Skip(uint celt)
			{
				position = (int)Math.Min(items.Count, position + celt);
				return position < items.Count ? VSConstants.S_OK : VSConstants.S_FALSE;
			}

			public int Reset()
			{
				position = 0;
				return VSConstants.S_OK;
			}

			public int Clone(out IVsEnumTaskItems ppenum)
			{
				ppenum = new TaskItemEnumerator(items) { position = position };
				return VSConstants.S_OK;
			}
		}
	}

	/// <summary>An error list item with the given text, file, priority and category.</summary>
	public class SimpleErrorListItem : ErrorTask
	{
		public SimpleErrorListItem(string text, string fileName, TaskPriority priority, TaskErrorCategory category)
		{
			Text = text ?? string.Empty;
			Document = fileName;
			Priority = priority;
			ErrorCategory = category;
			Category = TaskCategory.BuildCompile;
		}
	}

	/// <summary>An error list item for a message of loading or saving a file.</summary>
	public class SerializationErrorListItem : ErrorTask
	{
		public SerializationErrorListItem(IServiceProvider serviceProvider, SerializationMessage message)
		{
			if (message == null) throw new ArgumentNullException("message");
			ServiceProvider = serviceProvider;
			Message = message;
			Text = message.Message;
			Document = message.Location;
			// The file's lines and columns count from 1, the error list's from 0.
			Line = Math.Max(0, message.Line - 1);
			Column = Math.Max(0, message.Column - 1);
			Category = TaskCategory.BuildCompile;
			switch (message.Kind)
			{
				case SerializationMessageKind.Error: ErrorCategory = TaskErrorCategory.Error; Priority = TaskPriority.High; break;
				case SerializationMessageKind.Warning: ErrorCategory = TaskErrorCategory.Warning; Priority = TaskPriority.Normal; break;
				default: ErrorCategory = TaskErrorCategory.Message; Priority = TaskPriority.Low; break;
			}
		}

		public IServiceProvider ServiceProvider { get; private set; }
		public SerializationMessage Message { get; private set; }
	}

	/// <summary>An error list item for a validation message; its file is the document of the elements it names.</summary>
	public class ValidationTask : ErrorTask
	{
		public ValidationTask(ValidationMessage message)
		{
			if (message == null) throw new ArgumentNullException("message");
			ValidationMessage = message;
			Text = string.IsNullOrEmpty(message.Code) ? message.Description : message.Code + ": " + message.Description;
			Category = TaskCategory.BuildCompile;
			switch (message.Type)
			{
				case ViolationType.Error: ErrorCategory = TaskErrorCategory.Error; Priority = TaskPriority.High; break;
				case ViolationType.Warning: ErrorCategory = TaskErrorCategory.Warning; Priority = TaskPriority.Normal; break;
				default: ErrorCategory = TaskErrorCategory.Message; Priority = TaskPriority.Low; break;
			}
			Line = Math.Max(0, message.Line - 1);
			Column = Math.Max(0, message.Column - 1);
			Document = !string.IsNullOrEmpty(message.File) ? message.File : DocumentOf(message);
		}

		public ValidationMessage ValidationMessage { get; private set; }

		private static string DocumentOf(ValidationMessage message)
		{
			foreach (var element in message.ReferencedModelElements)
			{
				if (element == null || element.Store == null) continue;
				var docData = DocumentRegistry.Find(element.Store);
				if (docData != null) return docData.FileName;
			}
			return null;
		}
	}

	/// <summary>The document data that holds each store (for finding the file of an element).</summary>
	internal static class DocumentRegistry
	{
		private static readonly ConditionalWeakTable<Store, ModelingDocData> documents = new ConditionalWeakTable<Store, ModelingDocData>();

		internal static void Add(Store store, ModelingDocData docData)
		{
			documents.Remove(store);
			documents.Add(store, docData);
		}

		internal static void Remove(Store store)
		{
			documents.Remove(store);
		}

		internal static ModelingDocData Find(Store store)
		{
			ModelingDocData docData;
			return documents.TryGetValue(store, out docData) ? docData : null;
		}
	}

	/// <summary>Puts the messages of a validation controller on the error list of its service provider.</summary>
	public class ErrorListObserver : ValidationMessageObserver, IDisposable
	{
		private readonly IServiceProvider serviceProvider;
		private ErrorListTaskProvider taskProvider;
		// The items this observer made from messages; clearing the messages takes only these off the list.
		private readonly List<ValidationTask> messageTasks = new List<ValidationTask>();

		public ErrorListObserver(IServiceProvider serviceProvider)
		{
			if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
			this.serviceProvider = serviceProvider;
		}

		public IServiceProvider ServiceProvider { get { return serviceProvider; } }

		public ErrorListTaskProvider TaskProvider
		{
			get
			{
				if (taskProvider == null)
					taskProvider = new ErrorListTaskProvider(serviceProvider) { ProviderName = "Validation" };
				return taskProvider;
			}
		}

		protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
		{
			var task = new ValidationTask(addedMessage);
			messageTasks.Add(task);
			TaskProvider.Tasks.Add(task);
		}

		protected override void OnValidationMessagesCleared()
		{
			if (taskProvider == null || messageTasks.Count == 0) return;
			taskProvider.SuspendRefresh();
			try
			{
				foreach (var task in messageTasks) taskProvider.Tasks.Remove(task);
			}
			finally
			{
				messageTasks.Clear();
				taskProvider.ResumeRefresh();
			}
		}

		protected override void OnValidationBeginning(ValidationContext context)
		{
			TaskProvider.SuspendRefresh();
		}

		protected override void OnValidationEnded(ValidationContext context)
		{
			TaskProvider.ResumeRefresh();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && taskProvider != null)
			{
				taskProvider.Dispose();
				taskProvider = null;
			}
		}
	}

	/// <summary>
	/// The validation controller of the shell: a validation run first takes the messages of the earlier run
	/// off the list (and off the error list, through the observers).
	/// </summary>
	public class VsValidationController : ValidationController
	{
		public VsValidationController(IServiceProvider serviceProvider)
			: this(serviceProvider, null)
		{
		}

		public VsValidationController(IServiceProvider serviceProvider, Type toolWindowType)
		{
			ServiceProvider = serviceProvider;
			ToolWindowType = toolWindowType;
		}

		public IServiceProvider ServiceProvider { get; private set; }
		/// <summary>The model explorer that shows the elements of a message.</summary>
		public Type ToolWindowType { get; private set; }

		public override bool Validate(IEnumerable<ModelElement> elements, ValidationCategories categories)
		{
			ClearMessages();
			return base.Validate(elements, categories);
		}

		public override bool ValidateCustom(IEnumerable<ModelElement> elements, params string[] customCategories)
		{
			ClearMessages();
			return base.ValidateCustom(elements, customCategories);
		}
	}
}

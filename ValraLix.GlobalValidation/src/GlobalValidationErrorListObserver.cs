/*
 * Collects validation messages as error list tasks in a private buffer and pushes them to the
 * error list only when Write is called. Each task is tagged with a document path and the current
 * project hierarchy. Filename and Project act as shared state: messages that arrive without an
 * explicit file take whatever Filename holds at that moment, so callers set it before each run.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Modeling.Validation;
using Microsoft.VisualStudio.Shell.Interop;

namespace ValraLix.GlobalValidation
{
	public class GlobalValidationErrorListObserver : ErrorListObserver
	{
		/// <summary>
		/// Pending tasks since the last Clear; Count reports their number, and Write copies them to
		/// the task provider without emptying the list.
		/// </summary>
		List<ValidationTask> tasks;
		string filename;
		IVsHierarchy project;

		public string Filename
		{
			get { return filename; }
			set { filename = value; }
		}

		public IVsHierarchy Project
		{
			get { return project; }
			set { project = value; }
		}

		public GlobalValidationErrorListObserver(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
			Clear();
		}

		public void AddMessage(string text)
		{
			var message = new GlobalValidationMessage(text);
			OnValidationMessageAdded(message);
		}

		public void AddMessage(string text, string file)
		{
			var message = new GlobalValidationMessage(text);
			OnValidationMessageAdded(message, file);
		}

		protected override void OnValidationMessageAdded(ValidationMessage addedMessage)
		{
			// Messages raised by the modeling validation framework arrive here and are bound to
			// the current Filename value.
			OnValidationMessageAdded(addedMessage, filename);
		}

		void OnValidationMessageAdded(ValidationMessage addedMessage, string file)
		{
			var task = new ValidationTask(addedMessage) {
				Document = file,
				HierarchyItem = Project
			};

			tasks.Add(task);
		}
		
		public int Count 
		{
			get
			{
				return tasks.Count;
			}
		}

		public void Clear()
		{
			// Replacing the list leaves tasks already written to the error list in place.
			tasks = new List<ValidationTask>();
		}

		public void Write()
		{
			// Suspending refresh around the loop lets the error list redraw once instead of once
			// per task.
			TaskProvider.SuspendRefresh();
			foreach (var task in tasks)
			{
				TaskProvider.Tasks.Add(task);
			}
			TaskProvider.ResumeRefresh();
		}
	}
}

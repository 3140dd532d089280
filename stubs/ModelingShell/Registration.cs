// Stand-in for the Modeling SDK (DSL Tools runtime): shell, registration attributes of the designer
// packages. Each writes its keys through the registration context of the shell's package registration.
using System;
using System.Globalization;
using System.IO;
using Microsoft.VisualStudio.Shell;

namespace Microsoft.VisualStudio.Modeling.Shell
{
	/// <summary>How a related file is handled by the project system.</summary>
	[Flags]
	public enum RelatedFileType
	{
		None = 0,
		/// <summary>The related file is named after the main file.</summary>
		FileName = 1,
		/// <summary>The related file gets the build action of the main file.</summary>
		BuildAction = 2,
		/// <summary>The related file is shown under the main file.</summary>
		IsDependentFile = 4,
		/// <summary>The related file is opened, renamed and removed with the main file.</summary>
		OpenWithProjectBehavior = 8,
	}

	/// <summary>Registers a file that goes with the designer's files (the diagram of a model file) for a project system.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideRelatedFileAttribute : RegistrationAttribute
	{
		public ProvideRelatedFileAttribute(string primaryFileExtension, string relatedFileExtension)
		{
			if (string.IsNullOrEmpty(primaryFileExtension)) throw new ArgumentNullException("primaryFileExtension");
			if (string.IsNullOrEmpty(relatedFileExtension)) throw new ArgumentNullException("relatedFileExtension");
			PrimaryFileExtension = primaryFileExtension;
			RelatedFileExtension = relatedFileExtension;
		}

		public string PrimaryFileExtension { get; private set; }
		public string RelatedFileExtension { get; private set; }
		/// <summary>The GUID of the project system ("{...}").</summary>
		public string ProjectSystem { get; set; }
		public RelatedFileType FileOptions { get; set; }

		private string KeyName
		{
			get { return string.Format(CultureInfo.InvariantCulture, @"Projects\{0}\RelatedFiles\{1}", ProjectSystem, PrimaryFileExtension); }
		}

		public override void Register(RegistrationContext context)
		{
			using (var key = context.CreateKey(KeyName))
				key.SetValue(RelatedFileExtension, (int)FileOptions);
		}

		public override void Unregister(RegistrationContext context)
		{
			context.RemoveValue(KeyName, RelatedFileExtension);
		}
	}

	/// <summary>Registers the package as a designer built on the modeling tools.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public sealed class RegisterAsDslToolsEditorAttribute : RegistrationAttribute
	{
		private static string KeyName(RegistrationContext context)
		{
			return @"DSLTools\Packages\" + context.ComponentType.GUID.ToString("B");
		}

		public override void Register(RegistrationContext context)
		{
			using (var key = context.CreateKey(KeyName(context)))
				key.SetValue(string.Empty, context.ComponentType.FullName);
		}

		public override void Unregister(RegistrationContext context)
		{
			context.RemoveKey(KeyName(context));
		}
	}

	/// <summary>Registers the package's folder as a folder the shell binds assemblies from.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideBindingPathAttribute : RegistrationAttribute
	{
		/// <summary>A sub-folder of the package's folder; the folder itself when empty.</summary>
		public string SubPath { get; set; }

		private static string KeyName(RegistrationContext context)
		{
			return @"BindingPaths\" + context.ComponentType.GUID.ToString("B");
		}

		public override void Register(RegistrationContext context)
		{
			string folder = context.ComponentPath;
			if (!string.IsNullOrEmpty(SubPath)) folder = Path.Combine(folder ?? string.Empty, SubPath);
			using (var key = context.CreateKey(KeyName(context)))
				key.SetValue(folder ?? string.Empty, string.Empty);
		}

		public override void Unregister(RegistrationContext context)
		{
			context.RemoveKey(KeyName(context));
		}
	}

	/// <summary>
	/// Registers the designer's editor with the XML editor chooser, so files of the designer open in the
	/// designer, side by side with the XML editor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute : RegistrationAttribute
	{
		public ProvideXmlEditorChooserBlockSxSWithXmlEditorAttribute(string name, Type editorFactoryType)
		{
			if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("name");
			if (editorFactoryType == null) throw new ArgumentNullException("editorFactoryType");
			Name = name;
			EditorFactoryType = editorFactoryType;
		}

		public string Name { get; private set; }
		public Type EditorFactoryType { get; private set; }

		private string KeyName
		{
			get { return @"XmlChooserFactory\" + Name; }
		}

		public override void Register(RegistrationContext context)
		{
			using (var key = context.CreateKey(KeyName))
			{
				key.SetValue("Editor", EditorFactoryType.GUID.ToString("B"));
				key.SetValue("SideBySideWithXmlEditor", 1);
			}
		}

		public override void Unregister(RegistrationContext context)
		{
			context.RemoveKey(KeyName);
		}
	}
}

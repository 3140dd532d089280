// Stand-in for WPF's PresentationFramework (runtime only): the template part attribute that controls
// of the shell assemblies carry; Mono reads it when the types of those assemblies are searched for
// attributes (the dataflow designer's formulas, through Dynamic LINQ, search every loaded assembly).
namespace System.Windows
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class TemplatePartAttribute : Attribute
	{
		public string Name { get; set; }
		public Type Type { get; set; }
	}
}

// Stand-in for WPF's PresentationFramework (runtime only): the theme attribute that the shell
// assemblies carry; Mono reads their assembly attributes on load.
namespace System.Windows
{
	public enum ResourceDictionaryLocation
	{
		None = 0,
		SourceAssembly = 1,
		ExternalAssembly = 2
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ThemeInfoAttribute : Attribute
	{
		public ThemeInfoAttribute(ResourceDictionaryLocation themeDictionaryLocation, ResourceDictionaryLocation genericDictionaryLocation)
		{
			ThemeDictionaryLocation = themeDictionaryLocation;
			GenericDictionaryLocation = genericDictionaryLocation;
		}

		public ResourceDictionaryLocation ThemeDictionaryLocation { get; private set; }
		public ResourceDictionaryLocation GenericDictionaryLocation { get; private set; }
	}
}

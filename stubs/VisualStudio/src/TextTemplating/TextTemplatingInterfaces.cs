// Stand-in for the Visual Studio T4 service interfaces (STextTemplating, ITextTemplating,
// ITextTemplatingCallback), written from their callers; the service is TextTemplatingService.
using System.Text;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.TextTemplating.VSHost
{
    /// <summary>Service type under which the T4 service is requested.</summary>
    public interface STextTemplating
    {
    }

    /// <summary>The T4 service: transforms a template's text into its output.</summary>
    public interface ITextTemplating
    {
        /// <summary>
        /// Transforms the template text (inputFile names the template, for relative paths and
        /// includes) and returns the output; the callback hears of errors, the output extension and
        /// encoding. hierarchy is the project the template belongs to, or null.
        /// </summary>
        string ProcessTemplate(string inputFile, string content, ITextTemplatingCallback callback = null, IVsHierarchy hierarchy = null);

        /// <summary>Starts collecting errors of several transformations together.</summary>
        void BeginErrorSession();

        /// <summary>Ends the error session; true when any transformation in it reported an error.</summary>
        bool EndErrorSession();
    }

    /// <summary>What a transformation tells its caller about its output.</summary>
    public interface ITextTemplatingCallback
    {
        void ErrorCallback(bool warning, string message, int line, int column);
        void SetFileExtension(string extension);
        void SetOutputEncoding(Encoding encoding, bool fromOutputDirective);
    }
}

namespace Microsoft.VisualStudio.TextTemplating.Interfaces._10
{
    // Only named by using directives.
    internal static class NamespaceMarker
    {
    }
}

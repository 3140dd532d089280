using System.Diagnostics;
using System.Text;
using Microsoft.VisualStudio.TextTemplating.VSHost;

namespace ValraLix.Flow.UiSupportPackage
{
    /// <summary>
    /// A simple ITextTemplatingCallback implementation which allows CustomTextTemplatingHost
    /// to callback into VS to resolve assembly names, get type information and etc.
    /// </summary>
    class TextTemplatingCallback : ITextTemplatingCallback
    {
        public string FileExtension { get; private set; }

        public Encoding Encoding { get; private set; }

        public int ErrorCount { get; private set; }

        public TextTemplatingCallback()
        {
            Encoding = System.Text.Encoding.UTF8;
        }
        
        public void ErrorCallback(bool warning, string message, int line, int column)
        {
            if (!string.IsNullOrEmpty(message))
                Debug.WriteLine("Flow.TextTemplating.Error " + message);
            // Warnings are logged but not counted, so ErrorCount reflects only real errors.
            if (!warning) ++this.ErrorCount;
        }

        public void SetFileExtension(string extension)
        {
            FileExtension = extension;
        }

        public void SetOutputEncoding(Encoding encoding, bool fromOutputDirective)
        {
            // An encoding from an output directive always wins; otherwise the UTF-8 default is
            // kept, so a guess from the template file does not override it.
            if (fromOutputDirective)
                Encoding = encoding;
        }
    }
}

// Stand-in for Visual Studio (host program): the option pages (Tools > Options) of the packages.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;

namespace Flow.VisualStudioStandIn
{
    /// <summary>
    /// One instance of each option page type, made on first request; values are set by the host
    /// program (for example from its command line) through <see cref="Set"/>. The pages hold plain
    /// properties; the shell's DialogPage constructor, which needs the shell's UI thread (WPF), is not
    /// run, so a page is made without constructors and its properties start at their defaults.
    /// Values kept with <see cref="Store"/> are read back when a page is made, from where a dialog page
    /// keeps them in Visual Studio: the user's registry, DialogPage\&lt;page type&gt; under the packages'
    /// registry root.
    /// </summary>
    public class OptionPages
    {
        private const string StorageKey = @"Software\Microsoft\VisualStudio\10.0\DialogPage\";
        private readonly Dictionary<Type, object> pages = new Dictionary<Type, object>();

        public object Get(Type pageType)
        {
            object page;
            if (!pages.TryGetValue(pageType, out page))
            {
                page = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(pageType);
                pages[pageType] = page;
                using (var key = Registry.CurrentUser.OpenSubKey(StorageKey + pageType.FullName))
                    foreach (var name in key == null ? new string[0] : key.GetValueNames())
                        Set(pageType, name, (string)key.GetValue(name));
            }
            return page;
        }

        public T Get<T>() where T : class
        {
            return (T)Get(typeof(T));
        }

        /// <summary>Sets a page property from its text form, converted by the property's type converter.</summary>
        public void Set(Type pageType, string property, string value)
        {
            var page = Get(pageType);
            var descriptor = TypeDescriptor.GetProperties(page)[property];
            if (descriptor == null)
                throw new ArgumentException(string.Format("The option page {0} has no property {1}.", pageType.Name, property));
            descriptor.SetValue(page, descriptor.Converter.ConvertFromInvariantString(value));
        }

        /// <summary>Keeps a page property's value for the next runs, as Tools > Options does.</summary>
        public void Store(Type pageType, string property)
        {
            var descriptor = TypeDescriptor.GetProperties(Get(pageType))[property];
            using (var key = Registry.CurrentUser.CreateSubKey(StorageKey + pageType.FullName))
                key.SetValue(property, descriptor.Converter.ConvertToInvariantString(descriptor.GetValue(Get(pageType))));
        }
    }
}

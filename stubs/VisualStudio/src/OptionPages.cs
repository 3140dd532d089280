// Stand-in for Visual Studio (host program): the option pages (Tools > Options) of the packages.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Flow.VisualStudioStandIn
{
    /// <summary>
    /// One instance of each option page type, made on first request; values are set by the host
    /// program (for example from its command line) through <see cref="Set"/>. The pages hold plain
    /// properties; the shell's DialogPage constructor, which needs the shell's UI thread (WPF), is not
    /// run, so a page is made without constructors and its properties start at their defaults.
    /// </summary>
    public class OptionPages
    {
        private readonly Dictionary<Type, object> pages = new Dictionary<Type, object>();

        public object Get(Type pageType)
        {
            object page;
            if (!pages.TryGetValue(pageType, out page))
            {
                page = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(pageType);
                pages[pageType] = page;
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
    }
}

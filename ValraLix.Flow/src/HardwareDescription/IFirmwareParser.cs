/*
 * Declares a COM-visible contract with one method that takes a Visual Studio automation
 * ProjectItem and returns nothing.
 */
using EnvDTE;
using System;
using System.Runtime.InteropServices;

namespace ValraLix.Flow.HardwareDescription
{
    [ComVisible(true)]
    [Guid("5A4EC550-38D4-4A43-A57F-E48B43BA872F")]
    public interface IFirmwareParser
    {
        void ParseFirmwareCommandInvoke(ProjectItem projectItem);
    }
}

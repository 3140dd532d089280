/*
 * Declares a COM-visible driver import contract whose signatures chain together: the list returned
 * by GetAvaiableDriverInfos is the parameter type of GetUsersSelection, whose result type
 * ImportDriverToProject takes.
 */
using EnvDTE;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace ValraLix.Flow.HardwareDescription
{

    [Guid("FD9443BF-2A6C-4027-AFEE-B3F113CCD15A")]
    [ComVisible(true)]
    public interface IImportDriverService
    {
        List<IDriverInformation> GetAvaiableDriverInfos();
        IDriverInformation GetUsersSelection(List<IDriverInformation> drivers);
        void ImportDriverToProject(IDriverInformation driverInfo);
    }
}

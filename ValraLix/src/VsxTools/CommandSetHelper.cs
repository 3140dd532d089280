/*
 * Removes the first menu command whose CommandID equals the given one from the list; if none
 * matches, the list is left unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

namespace ValraLix.VsxTools
{
    public class CommandSetHelper
    {
        public static void RemoveFromCommandSet(IList<MenuCommand> cmdList, CommandID commandID)
        {
            var toRemove = cmdList.FirstOrDefault(c => Equals(c.CommandID, commandID));
            if (toRemove != null)
                cmdList.Remove(toRemove);
        }
    }
}

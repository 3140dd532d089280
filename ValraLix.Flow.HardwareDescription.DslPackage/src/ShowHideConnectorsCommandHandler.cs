using System.ComponentModel.Design;
using System.Diagnostics;
using ValraLix.Dsl.CommandHandling;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.Modeling.Shell;
using Microsoft.VisualStudio.Shell;

namespace ValraLix.Flow.HardwareDescription
{
	/// <summary>
	/// Handles the ShowHideConnectorsCommand command.
	/// </summary>
    internal class ShowHideConnectorsCommandHandler
	{
		#region member variables
		/// <summary>
		/// The id of the command.
		/// </summary>
        public const uint cmdId = 0x2000;
		#endregion

		#region methods
		/// <summary>
		/// Called when the command's status is to be queried.
		/// </summary>
		/// <param name="sender">Sender of the command.</param>
		public static void QueryStatus(object sender, bool isHardwaredescription, bool isSwimlaneSelected)
		{
			MenuCommand menuCommand = sender as MenuCommand;
			Debug.Assert(menuCommand != null, "sender is not a MenuCommand");

            // Enabled and visible only in a hardware description document with exactly one or more
            // swimlanes and nothing else selected.
            menuCommand.Enabled = menuCommand.Visible = isHardwaredescription && isSwimlaneSelected;
		}

		/// <summary>
		/// Called when the command is to be invoked.
		/// </summary>
		/// <param name="sender">Sender of the command.</param>
        public static void Invoke(object sender, SwimlaneShape swimlane)
		{
			MenuCommand menuCommand = sender as MenuCommand;
			Debug.Assert(menuCommand != null, "sender is not a MenuCommand");

			// The checked state is flipped first, and the new state decides whether every
			// connector is shown or hidden.
			menuCommand.Checked = !(menuCommand.Checked);

			// Acts on every such connector in the swimlane's partition, not only those attached to
			// this swimlane.
			foreach (var modelElement in swimlane.Partition.ElementDirectory.FindElements(EnableableRelationshipConnector.DomainClassId))
			{
                EnableableRelationshipConnector connector = (EnableableRelationshipConnector)modelElement;
                if (menuCommand.Checked)
                    connector.Show();
                else
                    connector.Hide();
            }
            // Repaints the whole diagram so the changed connector visibility appears at once.
            swimlane.Diagram.Invalidate(true);
            swimlane.Diagram.Show();
        }
		#endregion
	}
}

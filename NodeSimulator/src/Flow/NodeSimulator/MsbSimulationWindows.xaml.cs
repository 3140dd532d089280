/*
 * Shows a node simulator's window: a message list with the newest entry on top, plus buttons that
 * hand their work to the MsbNodeBase it is given. The window keeps no simulation state of its own.
 * Start, stop, close, view changes and node id edits all go to that node object. Closing the
 * window by any means also stops the node.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Flow.NodeSimulator
{
    public partial class SimulationWindow : Window
    {
        private readonly MsbNodeBase nodeBase;

        public SimulationWindow(MsbNodeBase nodeBase)
        {
            this.Closing += window_Closing;
            InitializeComponent();

            this.nodeBase = nodeBase;
            this.PrintMessage("Info", "The simulator is ready");
            PowerOnButton.IsDefault = true;
        }

        public void PrintMessage(string type, string text)
        {
            if (text == null) return;
            // Inserting at index 0 puts new messages above older ones. Null text is dropped, but a
            // null type is still listed.
            Console_Box.Items.Insert(0, new { Type = type, Text = text });
        }

        public void ClearMessages()
        {
            this.Console_Box.Items.Clear();
        }


        /// <summary>
        /// Runs on every close, not just the Close button. The node is stopped and its status set
        /// to "closing" before updateFields is called.
        /// </summary>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            nodeBase.Stop();
            nodeBase.Status = "closing";

            nodeBase.updateFields();

        }

        private void Button_ClearSerialTextBox(object sender, RoutedEventArgs e)
        {
            this.ClearMessages();
        }

        private void Button_ShowFileSystem(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            nodeBase.CloseSimulator();
        }

        private void Button_Start_Click(object sender, RoutedEventArgs e)
        {
            // One button both starts and stops, chosen by the node's Started flag.
            if (nodeBase.Started)
                nodeBase.Stop();
            else
                nodeBase.Start();
        }

        private void ChangeView_Click(object sender, RoutedEventArgs e)
        {
            nodeBase.ChangeView();
        }

        private void idfield_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Fires on each text change, and the new text is not passed on.
            nodeBase.changeNodeId();
        }
    }
}

/*
 * Provides the GUI control for a simulated MSB430H node. It holds the SD card's state in two
 * flags, inserted and write-locked, which setStateBox turns into the status text and the lock
 * button's enabled state. The card's contents are a directory object, shown in a modal FileViewer.
 * Pin checkbox changes reach the node only while it is started. changeView swaps which of the
 * first two children of Stack is visible.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Flow.NodeSimulator;
using Flow.Simulator;

namespace NodeBaseWPF {
	public partial class Msb430h : UserControl, NodeBaseWPF.IModule {
		// This class is the GUI part of an MSB430H

		private readonly MsbNodeBase nodeBase;

		public bool FlashWriteLock = false;
		public MsbNodeBase.directory FlashStorage = null;
		public bool FlashInserted = true;

		public Msb430h(MsbNodeBase nodeBase) {
			InitializeComponent();
			this.nodeBase = nodeBase;
			// The field initializer has already set FlashStorage to null, so this always creates a
			// new directory with an empty name.
			if (this.FlashStorage == null)
			{
				FlashStorage = new MsbNodeBase.directory("");
			}
        }


		/// <summary>
		/// Pin changes made while the node is stopped are ignored, not queued.
		/// </summary>
		private void chkPin_CheckedChanged(object sender, RoutedEventArgs e) {
			if (nodeBase.Started)
				nodeBase.chkPin_CheckedChanged(sender, e);
        }


        public bool register(Collection<NodeBaseWPF.IModule> modules) {
            return true;
        }

        public bool Active { get; set; }
        public bool pictureView { get; set; }

        public void changeView()
        {
            pictureView = !pictureView;
            // The first child of Stack is taken as the picture and the second as the detailed
            // view. With fewer than two children, Current is read past the end and throws.
            System.Collections.IEnumerator ie = Stack.Children.GetEnumerator();
            ie.Reset();
            ie.MoveNext();
            UIElement imageElement = (UIElement) ie.Current;
            ie.MoveNext();
            UIElement hugeElement = (UIElement) ie.Current;
            if (pictureView) {
                imageElement.Visibility = Visibility.Visible;
                hugeElement.Visibility = Visibility.Collapsed;
            } else {
                imageElement.Visibility = Visibility.Collapsed;
                hugeElement.Visibility = Visibility.Visible;
            }
        }

        public string name
        {
            get { return "Simulated MSB430H"; }
        }


		private void Button_Open_FileViewer(object sender, RoutedEventArgs e)
		{
			FileViewer fileViewer = new FileViewer(FlashStorage);
			fileViewer.ShowDialog();
		}

		private void FlashStateButton_Click(object sender, RoutedEventArgs e)
		{
			// Clicking flips the card between inserted and removed. The button label names the
			// next action.
			FlashInserted = !FlashInserted;
			FlashStateButton.Content = FlashInserted ? "Reject" : "Insert";
			setStateBox();

			// If the Flash is removed or rejected it is unlocked
			if(!FlashInserted)
				FlashLockButton_Click(null, null);
		}

		private void setStateBox(){

			if(FlashInserted) {
				FlashLockButton.IsEnabled = true;
				FlashStateBox.Text = FlashWriteLock ? "SD-Card inserted and locked" : "SD-Card inserted and unlocked";
			} else {
				FlashLockButton.IsEnabled = false;
				FlashStateBox.Text = "SD-Card rejected";
			}
        }

		/// <summary>
		/// Toggles the lock only while a card is inserted. Otherwise it just clears the lock.
		/// </summary>
		private void FlashLockButton_Click(object sender, RoutedEventArgs e)
		{
			if(FlashInserted) {
				FlashWriteLock = !FlashWriteLock;
				FlashLockButton.Content = FlashWriteLock ? "Unlock" : "Lock";
			} else {
				FlashLockButton.Content = "Lock";
				FlashWriteLock = false;
			}
			setStateBox();
		}
	}
}

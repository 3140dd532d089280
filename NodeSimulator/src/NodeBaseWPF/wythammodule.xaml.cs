/*
 * Panel for a Wytham module on an MsbNodeBase. It labels five sensor boxes with the node's tag
 * ids, lets the user choose how many are shown, shows the RFID state, and forwards button presses
 * and typed tag ids to the node. Button handlers act only while the node is Started. The
 * sensor-count choice is written to the node whether or not it runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Flow.NodeSimulator;
using System.Windows.Media;

namespace NodeBaseWPF
{
    /// <summary>
    /// Interaction logic for wythammodule.xaml
    /// </summary>
    public partial class WythamModule : UserControl, IModule
    {
        private readonly MsbNodeBase nodeBase;

        public WythamModule(MsbNodeBase nodeBase)
        {
            // Set before InitializeComponent, so the node is already available to any handler
            // raised while the XAML loads.
            this.nodeBase = nodeBase;
            InitializeComponent();
            // Runs after InitializeComponent because the sensor controls exist only from then on.
            // Each header gets its tag id appended in parentheses.
            sensor1.Header += " (" + nodeBase.TagId1 + ")";
            sensor2.Header += " (" + nodeBase.TagId2 + ")";
            sensor3.Header += " (" + nodeBase.TagId3 + ")";
            sensor4.Header += " (" + nodeBase.TagId4 + ")";
            sensor5.Header += " (" + nodeBase.TagId5 + ")";
        }
        public bool Active { get; set; }
        public bool pictureView { get; set; }

        public void changeView()
        {
            pictureView = !pictureView;
            var toBeHidden = Stack.Children.GetEnumerator();
            toBeHidden.Reset();
            toBeHidden.MoveNext();
            object miniView = toBeHidden.Current;
            toBeHidden.MoveNext();
            object fullView = toBeHidden.Current;
            if (pictureView)
            {
                ((UIElement)miniView).Visibility = Visibility.Visible;
                ((UIElement)fullView).Visibility = Visibility.Hidden;
            }
            else
            {
                ((UIElement)miniView).Visibility = Visibility.Hidden;
                ((UIElement)fullView).Visibility = Visibility.Visible;
            }
        }

        public string name
        {
            get { return "Wytham Module"; }
        }

        private void Button_Wytham_Click(object sender, RoutedEventArgs e)
        {
            if (nodeBase.Started)
            {
                nodeBase.Wytham_ButtonPressed_Click();
            }
        }

        /// <summary>
        /// False until the first SelectionChanged; that event only sets this flag and is otherwise
        /// dropped.
        /// </summary>
        private bool ready; 

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!ready)
            {
                ready = true;
                return;
            }
            // The selected index is the number of visible sensors, so index 3 shows sensor1 to
            // sensor3 and hides 4 and 5. The index is also stored as sensorCount, and
            // sensorNrChanged is set. An index outside 0 to 5, such as -1 when nothing is
            // selected, changes no visibility but is still written.
            int index = ComboNumberSensors.SelectedIndex;
            nodeBase.sensorNrChanged = true;
            nodeBase.sensorCount = index;
            switch (index)
            {
                case 0:
                    sensor1.Visibility = sensor2.Visibility = sensor3.Visibility = sensor4.Visibility = sensor5.Visibility = Visibility.Hidden;
                    break;
                case 1:
                    sensor1.Visibility = Visibility.Visible;
                    sensor2.Visibility = sensor3.Visibility = sensor4.Visibility = sensor5.Visibility = Visibility.Hidden;
                    break;
                case 2:
                    sensor1.Visibility = sensor2.Visibility = Visibility.Visible;
                    sensor3.Visibility = sensor4.Visibility = sensor5.Visibility = Visibility.Hidden;
                    break;
                case 3:
                    sensor1.Visibility = sensor2.Visibility = sensor3.Visibility = Visibility.Visible;
                    sensor4.Visibility = sensor5.Visibility = Visibility.Hidden;
                    break;
                case 4:
                    sensor1.Visibility = sensor2.Visibility = sensor3.Visibility = sensor4.Visibility = Visibility.Visible;
                    sensor5.Visibility = Visibility.Hidden;
                    break;
                case 5:
                    sensor1.Visibility = sensor2.Visibility = sensor3.Visibility = sensor4.Visibility = sensor5.Visibility = Visibility.Visible;
                    break;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shows "on" with a green border when enabled, and "off" with a red border otherwise.
        /// </summary>
        public void RFIDEnabled(bool enabled)
        {
            VoltageIndicator.Text = enabled ? "on" : "off";
            VoltageIndicator.BorderBrush = enabled ? new SolidColorBrush(Colors.Green) : new SolidColorBrush(Colors.Red);
        }

        private void Detect_Tag_Button(object sender, RoutedEventArgs e)
        {
            if (nodeBase.Started)
            {
                // The tag id is passed exactly as typed.
                String tagId = this.NewTagName.Text;
                nodeBase.Wytham_RFID_Tag_Click(tagId);
            }
        }
    }
}

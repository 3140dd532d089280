/*
 * Control panel for an MSB430S node that forwards its button clicks to the MsbNodeBase it was
 * built with, and switches between two views. Each click handler acts only while the node reports
 * Started, so clicks on a stopped node are dropped.
 */
using System.Windows;
using System.Windows.Controls;
using Flow.NodeSimulator;

namespace NodeBaseWPF
{
    /// <summary>
    /// Interaction logic for msb430s.xaml
    /// </summary>
    public partial class Msb430s : UserControl, IModule
    {
        private readonly MsbNodeBase nodeBase;

        public Msb430s(MsbNodeBase nodeBase)
        {
            InitializeComponent();
            this.nodeBase = nodeBase;
        }

        private void Do_Movement_Click(object sender, RoutedEventArgs e)
        {
            if (nodeBase.Started)
            {
                nodeBase.pir_Movement_Detected();
            }
        }

        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            if (nodeBase.Started)
            {
                nodeBase.btnLeft_Click(sender, e);
            }
        }

        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            if (nodeBase.Started)
            {
                nodeBase.btnRight_Click(sender, e);
            }
        }
        public bool Active { get; set; }
        public bool pictureView { get; set; }

        /// <summary>
        /// Flips pictureView and takes the first two children of Stack as the mini view and the
        /// full view, so Stack must hold at least two children in that order. When pictureView is
        /// true the first is shown and the second hidden, otherwise the reverse; Hidden still
        /// reserves layout space.
        /// </summary>
        public void changeView()
        {
            pictureView = !pictureView;
            var toBeHidden = Stack.Children.GetEnumerator();
            // Reset puts the enumerator before the first child, so the first MoveNext yields child
            // 0.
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

        /// <summary>
        /// Fixed label for this module type.
        /// </summary>
        public string name
        {
            get { return "MSB430S"; }
        }
    }
}

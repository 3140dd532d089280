/*
 * Main window that lists simulator types found in assemblies and controls the nodes built from
 * them. At construction it scans the working directory for .exe and .dll files, passes each
 * through App.OpenAssembly and adds the returned types to assemblyBox. More types can come from
 * the file dialog or from App.OnStartup. Creating a node goes back to App.CreateNode, and the
 * start, stop and refresh handlers act on App's shared NodeCollection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using NodeBaseWPF;
using System.Collections.ObjectModel;

namespace Flow.NodeSimulator
{
    public partial class MainWindow
    {

        /// <summary>
        /// Cast of the running Application, so the application object must be this App.
        /// </summary>
        public App MainApp = (App)Application.Current;

        public MainWindow()
        {
            InitializeComponent();

            // The process ends when this window closes, even if other windows are still open.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

            string[] files = Directory.GetFiles(Environment.CurrentDirectory);
            foreach (string file in files)
            {
                if (file.EndsWith("exe") || file.EndsWith("dll"))
                {
                    try
                    {
                        InsertAssemblies(MainApp.OpenAssembly(file));
                    }
                    catch (Exception)
                    {
                        // Files that cannot be loaded as assemblies are skipped.
                    }
                }
            }
            // Preselects the first found type, so a node can be created without picking a type
            // first.
            if (assemblyBox.Items.Count > 0)
            {
                assemblyBox.SelectedIndex = 0;
            }
            // Makes the create button react to Enter.
            createInstanceButton.IsDefault = true;
        }

        public void InsertAssemblies(Collection<Type> collection)
        {
            foreach (Type simulatorType in collection)
            {
                assemblyBox.Items.Add(simulatorType);
            }
        }

        public void ParametersChanged(ISimulator s)
        {
            System.Console.Out.WriteLine("Got update command");
            // Removing the node and re-inserting it at the same index raises collection-change
            // events, so bound views redraw its changed fields. A node whose status is "closing"
            // is then removed for good.
            int pos = App.NodeCollection.IndexOf(s);
            App.NodeCollection.Remove(s);
            App.NodeCollection.Insert(pos, s);
            if (s.Status.Equals("closing"))
            {
                App.NodeCollection.Remove(s);
            }
        }

        private void Add_Assembly_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Title = "Open Assembly";
            ofd.Filter = "Assemblies (*.dll;*.exe)|*.dll;*.exe|All Files|*.*";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                InsertAssemblies(MainApp.OpenAssembly(ofd.FileName));
            }
        }

        private void Open_assembly(object sender, RoutedEventArgs e)
        {

            Type simulatorType = assemblyBox.SelectedItem as Type;
            if (simulatorType != null)
            {
                MainApp.CreateNode(simulatorType, this);
            }
        }

        private void Start_all(object sender, RoutedEventArgs e)
        {
            // Count is read once before the loop, and each node is reached by index through
            // ElementAt.
            int count = App.NodeCollection.Count();
            for (int i = 0;i <count; i++)
            {
                App.NodeCollection.ElementAt(i).Start();
            }
        }

        private void Stop_all(object sender, RoutedEventArgs e)
        {
            int count = App.NodeCollection.Count();
            for (int i = 0; i < count; i++)
            {
                App.NodeCollection.ElementAt(i).Stop();
            }
        }

        private void Stop_Sim(object sender, RoutedEventArgs e)
        {
        }

        private void List_Box_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click toggles a node between started and stopped; rows whose content is not
            // an MsbNodeBase are ignored.
            var item = ((ListViewItem)sender).Content as MsbNodeBase;
            if (item != null)
            {
                if (!item.Started)
                {
                    item.Start();
                }
                else
                {
                    item.Stop();
                }
            }
        }
    }
}

/*
 * Window that shows a node's simulated file system as a flat list of full paths and displays a
 * file's content on double-click. The constructor keeps the root directory and fills the list
 * once. Reading content goes back to that root's openFile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Flow.NodeSimulator;
using System.IO;

namespace Flow.Simulator
{
    /// <summary>
    /// Interaction logic for FileViewer.xaml
    /// </summary>
    public partial class FileViewer : Window
    {
        private Flow.NodeSimulator.MsbNodeBase.directory rt;

        public class myFile
        {
            public string Name { get; set; }
            public string Type { get; set; }
            public string Date { get; set; }
        }

        public FileViewer(MsbNodeBase.directory root)
        {
            InitializeComponent();
            rt = root;
            FillData(root);
        }

        /// <summary>
        /// A null root leaves the list as the XAML built it; otherwise the list is cleared and the
        /// walk starts with path "\".
        /// </summary>
        void FillData(MsbNodeBase.directory root)
        {
            if (root != null)
            {
                DirectoryView.Items.Clear();
                _recursiveFind(root, @"\");
            }
        }

        /// <summary>
        /// Depth-first: a directory's own files come before its subdirectories' files. Paths grow
        /// by name plus a backslash, so file "a" in subdirectory "logs" under the root becomes
        /// "\logs\a".
        /// </summary>
        void _recursiveFind(MsbNodeBase.directory dir, string path)
        {
            foreach (MsbNodeBase.file f in dir.files)
            {
                DirectoryView.Items.Add(new myFile()
                {
                    Name = path + f.name,
                    Type = "File",
                    Date = f.lastChanged.ToString()
                });
            }
            foreach (MsbNodeBase.directory d in dir.subdirectories) { _recursiveFind(d, path + d.name + @"\"); }
        }

        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = ((ListViewItem)sender).Content as myFile;
            if (!item.Type.Equals("Folder"))
            {
                // The full listed path is passed to openFile. When it returns null the content box
                // keeps its previous text, but the name box still updates.
                var content = rt.openFile(item.Name);
                if (content != null)
                {
                    FileContentBox.Text = content;
                }
                FileNameBox.Text = item.Name;
            }
        }
    }
}

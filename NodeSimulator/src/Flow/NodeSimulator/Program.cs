/*
 * Starts the simulator's WPF application: creates App, shows MainWindow, and then runs the message
 * loop until exit.
 */
using System;
using System.Windows;

namespace Flow.NodeSimulator
{
    static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            App app = new App();
            app.MainWindow = new MainWindow();
            app.MainWindow.Show();
            app.Run();
        }
    }
}

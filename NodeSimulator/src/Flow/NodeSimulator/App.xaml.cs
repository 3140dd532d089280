/*
 * Loads assemblies, keeps each concrete type that implements ISimulator, and creates simulator
 * nodes from those types on request. The main window receives the type lists from OpenAssembly and
 * later calls CreateNode with a chosen type. Each new node gets a number from a per-App counter
 * and joins the shared static NodeCollection. TagIdValidationRule checks ten-character hexadecimal
 * tag ids, and MyId holds one such id with a fixed default.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Reflection;
using System.Windows.Controls;

namespace Flow.NodeSimulator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Static, so all code reaches one list of live simulators, either through this field or
        /// through the NodeCollection property.
        /// </summary>
        public static ObservableCollection<ISimulator> _NodeCollection = new ObservableCollection<ISimulator>();
        /// <summary>
        /// Last id handed out; CreateNode increments it before use, so the first node gets 1 and
        /// the second gets 2.
        /// </summary>
        int nodeId = 0;

        public static ObservableCollection<ISimulator> NodeCollection
        {
            get { return _NodeCollection; }
        }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            Console.Out.WriteLine("Starte App ...");
            MainWindow mainWindow = new MainWindow();

            // Each command-line argument is loaded as an assembly path, with no try block here.
            foreach (string arg in e.Args)
            {
                Console.Out.WriteLine("Argumente: " + arg);
                mainWindow.InsertAssemblies(OpenAssembly(arg));
            }
        }

        public void App2(string[] args)
        {
            foreach (string arg in args)
            {
                OpenAssembly(arg);
            }
        }

        public Collection<Type> OpenAssembly(string fileName)
        {
            Assembly assembly = Assembly.LoadFile(fileName);
            return OpenAssembly(assembly);
        }

        public Collection<Type> OpenAssembly(Assembly assembly)
        {
            // A type qualifies only if it implements ISimulator and is not abstract, so interfaces
            // and abstract bases are left out.
            Type[] types = assembly.GetTypes();
            Collection<Type> simulatorTypes = new Collection<Type>();
            foreach (Type t in types)
            {
                if (HasInterface(t, typeof(ISimulator)) && !t.IsAbstract)
                {
                    simulatorTypes.Add(t);
                }
            }
            return simulatorTypes;
        }

        public bool HasInterface(Type type, Type interfaceType)
        {
            // FindInterfaces returns each interface the type implements, inherited ones included,
            // that passes the filter. The filter keeps only exact matches with interfaceType, so a
            // non-empty result means the type implements it.
            Type[] iTypes = type.FindInterfaces(delegate(Type typeObj, Object criteriaObj)
            { return typeObj.Equals((Type)criteriaObj); }, interfaceType);
            return iTypes.Length > 0;
        }

        public void CreateNode(Type t, MainWindow window)
        {
            try
            {
                // Needs a public parameterless constructor. Id, status and window are set before
                // the node is added and before Initialize runs, so collection observers and
                // Initialize already see them.
                ISimulator instance = (ISimulator)t.GetConstructor(Type.EmptyTypes).Invoke(null);
                instance.NodeId = nodeId += 1;
                instance.Status = "initializing";
                instance.OriginWindow = window;
                _NodeCollection.Add(instance);
                instance.Initialize();
            }
            catch (TargetInvocationException ex)
            {
                // Invoke wraps constructor exceptions in TargetInvocationException, and rethrowing
                // the innermost cause gives callers the real error. Exceptions from Initialize are
                // not wrapped and pass through unchanged.
                throw ex.InnerException.GetBaseException();
            }
        }
    }

    public class TagIdValidationRule : ValidationRule
    {
        /// <summary>
        /// Accepts exactly ten characters, each a hex digit in either case. For example
        /// "0A1b2C3d4E" passes, a nine-character string fails on length, and "0A1b2C3d4G" fails on
        /// the G.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            String hex_chars = "abcdefABCDEF0123456789";
            String s;
            s = value as string;
            if (s.Length != 10)
            {
                return new ValidationResult(false, "No valid hexadecimal tag id");
            }
            foreach (char c in s)
            {
                if (!hex_chars.Contains(c))
                {
                    return new ValidationResult(false, "No valid hexadecimal tag id");
                }
            }
            return new ValidationResult(true, "");
        }
    }

    public class MyId
    {
        public MyId()
        {
            // Starts with a fixed ten-character hex id, the form TagIdValidationRule accepts.
            _id = "04141966D7";
        }

        private String _id;

        public String Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}

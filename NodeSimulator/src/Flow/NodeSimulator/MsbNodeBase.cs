/*
 * Simulates a sensor node in its own WPF window and gives subclasses a hardware-like API made of
 * protected methods. The constructor builds the window and the core Msb430h module, shows the
 * window, then calls the virtual Init, where a subclass wires timers, pin interrupts, a radio
 * receive handler, LEDs, and optionally the sensor board or Wytham board. Extra boards are created
 * lazily and added through _addModule. Start powers the node on: it runs Start_Module, registers
 * the radio with every other node in App.NodeCollection, fires the power-on callback, then starts
 * all timers. Stop halts the timers and forgets registered peers. Radio records travel by raising
 * RecordSend, whose subscribers are the peers' recordReceivedHelper methods; flash writes go to an
 * in-memory directory tree held by the core module.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Flow.NodeSimulator;
using NodeBaseWPF;

namespace Flow.NodeSimulator
{
    /// <summary>
    /// The main class that simulates MSB functionality. This class implements the interface named 'ISimulator'.
    /// </summary>
    public abstract class MsbNodeBase : ISimulator
    {
        #region Central Components
        /// <summary>
        /// Stores all installed plug-in modules
        /// </summary>
        private readonly Collection<IModule> modules = new Collection<IModule>();

        /// <summary>
        /// The main window instance
        /// </summary>
        private readonly SimulationWindow win;

        /// <summary>
        /// Ids of the nodes whose radio is registered at this node
        /// </summary>
        private readonly List<int> registeredNodes = new List<int>();

        /// <summary>
        /// The running application
        /// </summary>
        public App MainApp = (App)Application.Current;
        #endregion

        /// <summary>
        /// A reference to MSB430H module. Every simulator has access to this module, because it includes the core serial, radio and LCD functionality
        /// </summary>
        private readonly Msb430h msbh;

        #region Interface Element Definitions (Mandatory)

        /// <summary>
        /// The ID field contains the ID of this node
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// status changed - update textbox!
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// contains reference to main window
        /// </summary>
        public MainWindow OriginWindow { get; set; }

        /// <summary>
        /// here the interface view gets initialised
        /// </summary>
        public void Initialize()
        {
                // Status is set before updateFields so the status box and OriginWindow see
                // "Ready". updateFields dereferences OriginWindow, so it must be assigned before
                // Initialize is called.
                Status = "Ready";
                updateFields();
                win.idfield.Text = NodeId.ToString();
        }

        /// <summary>
        /// True while the node is powered on
        /// </summary>
        public bool Started { get; set; }

        /// <summary>
        /// Powers the node on: starts the modules, registers the radio and starts all timers
        /// </summary>
        public void Start()
        {
            // A second Start while powered on returns here, so timers are not started twice and
            // Start_Module does not run again.
            if (Started) return;
            Started = true;
            // The id box is locked while powered on, because radio registration and message
            // filtering compare against NodeId.
            win.idfield.IsReadOnly = true;
            // This must precede the timer loop, because with a Wytham board it adds a periodic
            // timer that the loop below then starts.
            Start_Module();
            // Registration happens before the power-on callback, so a record sent from that
            // callback already reaches the peers registered here.
            RegisterNetworkEvents();
            if (powerOnCallback != null) powerOnCallback();
            // count only feeds the console message below.
            int count = 0;
            foreach (DispatcherTimer timer in timers)
            {
                timer.Start();
                count++;
            }
            Console.WriteLine(count + " timer started.\n");
            // The message log is cleared first, so it starts with the "Simulation started!" line.
            win.ClearMessages();
            win.PrintMessage("Status", "Simulation started!");
            Status = "Powered On";
            updateFields();
            // Started is true at this point, so the button offers "Power Off".
            win.PowerOnButton.Content = (Started ? "Power Off" : "Power On");
        }

        /// <summary>
        /// Powers the node off and stops all timers
        /// </summary>
        public void Stop()
        {
            // Timers are stopped first, so no periodic callback runs after the node reports itself
            // powered off.
            foreach (DispatcherTimer timer in timers)
                timer.Stop();
            win.PrintMessage("Status", "Simulation stopped!");
            Status = "Powered Off";
            win.idfield.IsReadOnly = false;
            updateFields();
            Started = false;
            // Emptying the id list lets registerMyRadio accept the same peers again on the next
            // Start. Handlers already added to RecordSend are not touched here.
            registeredNodes.Clear();
            // Started is false here, so the button offers "Power On".
            win.PowerOnButton.Content = (Started ? "Power Off" : "Power On");
        }

        public void CloseSimulator()
        {
            win.Close();
        }

        /// <summary>
        /// Lets every installed module switch its own view.
        /// </summary>
        public void ChangeView()
        {
            foreach (IModule module in modules)
                module.changeView();
        }

        /// <summary>
        /// int.Parse throws on text that is not an integer, in which case NodeId keeps its old
        /// value and OriginWindow is not notified.
        /// </summary>
        public void changeNodeId()
        {
            NodeId = int.Parse(win.idfield.Text);
            OriginWindow.ParametersChanged(this);
        }

        /// <summary>
        /// Registers the radio of another node at this node and registers this node at the other one
        /// </summary>
        public void registerMyRadio(ISimulator simulator, EventHandler<RadioEventArgs> eventHandler)
        {
            // The id check ends a mutual handshake. Trace: A calls B.registerMyRadio(A, A.helper).
            // B adds A and subscribes A.helper, then calls A.registerMyRadio(B, B.helper). A adds
            // B and subscribes B.helper, then calls B.registerMyRadio(A, …), which returns here
            // because B already holds A. Each side ends with exactly one subscription to the
            // other.
            if (registeredNodes.Contains(simulator.NodeId)) return;
            registeredNodes.Add(simulator.NodeId);
            // eventHandler belongs to the peer, so each RecordSend raised here delivers this
            // node's records to that peer.
            RecordSend += eventHandler;
            simulator.registerMyRadio(this, recordReceivedHelper);
        }
        #endregion

        /// <summary>
        /// The window is created first, because _addModule writes into it. Init runs last so a
        /// subclass sees a ready window and core module. Because Init is virtual and runs inside
        /// the base constructor, an override runs before the subclass constructor body.
        /// </summary>
        public MsbNodeBase()
        {
            win = new SimulationWindow(this);
            msbh = new Msb430h(this);
            _addModule(msbh);
            win.Show();

            Init();
        }

        /// <summary>
        /// The Active flag makes repeated calls for the same module a no-op, which
        /// ActivateSensorBoard and Wytham_Board_Init rely on. Each module must be a UserControl, or
        /// the cast throws. Title example: adding modules named "A" and then "B" gives "A" and then
        /// "A + B".
        /// </summary>
        private void _addModule(IModule module)
        {
            if (module.Active) return;
            modules.Add(module);
            win.StackForModules.Children.Add((UserControl)module);
            if (win.Title.Equals(""))
                win.Title = module.name;
            else
                win.Title += " + " + module.name;
            module.Active = true;
        }

        /// <summary>
        /// Returns or sets the program's name. Important: this property must hold the correct programme name.
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// This event is fired whenever you want to send a record to the radio or your radio receives a record
        /// </summary>
        public event EventHandler<RadioEventArgs> RecordSend;

        #region Core Methods

        /// <summary>
        /// This method is called when the simulation starts. Use this method to initialize your simulation.
        /// </summary>
        public virtual void Init()
        {
            // Only a fallback message. Subclasses override Init to call the *_Init methods.
            Console.Out.WriteLine("Attention: Virtual init() is used!");
        }

        /// <summary>
        /// Method for updating fields in main window.
        /// </summary>
        public void updateFields()
        {
            // Pushes Status into the window and tells OriginWindow that this node's parameters
            // changed, so it needs OriginWindow set.
            win.statusfield.Text = Status;
            OriginWindow.ParametersChanged(this);
        }

        /// <summary>
        /// delay is in seconds. With delay 3 the timer waits 3000 ms, then calls Stop. The same
        /// timer is rearmed for 2000 ms, and on that tick Start powers the node back on.
        /// </summary>
        protected void Core_ResetDevice(int delay)
        {
            win.PrintMessage("Status", "Restarting ...");
            var t = new DispatcherTimer();
            double d = delay*1000;
            t.Interval = TimeSpan.FromMilliseconds(d);
            // The handlers capture t itself, so the same timer object provides both the delay and
            // the restart pause.
            t.Tick += delegate
                        {
                            t.Stop();
                            Stop();
                            t.Interval = TimeSpan.FromMilliseconds(2000);
                            t.Tick += (q, r) =>
                                        {
                                            t.Stop();
                                            Start();
                                        };
                            t.Start();
                        };
            t.Start();
        }


        /// <summary>
        /// Sets, for all eight P1 checkboxes, whether the user may click them; these act as input
        /// pins. Calling this after DigitalIO_P1_Set_Init re-enables pins that the set-init
        /// disabled, so the set-init should come second.
        /// </summary>
        protected void Core_DigitalIO_P1_Get_Init(bool enabled0, bool enabled1, bool enabled2, bool enabled3,bool enabled4, bool enabled5, bool enabled6, bool enabled7)
        {
            msbh.chkP10.IsEnabled = enabled0;
            msbh.chkP11.IsEnabled = enabled1;
            msbh.chkP12.IsEnabled = enabled2;
            msbh.chkP13.IsEnabled = enabled3;
            msbh.chkP14.IsEnabled = enabled4;
            msbh.chkP15.IsEnabled = enabled5;
            msbh.chkP16.IsEnabled = enabled6;
            msbh.chkP17.IsEnabled = enabled7;
        }

        /// <summary>
        /// Only disables the boxes whose flag is true (pins driven by code) and leaves every other
        /// box as it was. A false flag does not re-enable a box.
        /// </summary>
        protected void DigitalIO_P1_Set_Init(bool enabled0, bool enabled1, bool enabled2, bool enabled3, bool enabled4, bool enabled5, bool enabled6, bool enabled7)
        {
            if (enabled0) msbh.chkP10.IsEnabled = false;
            if (enabled1) msbh.chkP11.IsEnabled = false;
            if (enabled2) msbh.chkP12.IsEnabled = false;
            if (enabled3) msbh.chkP13.IsEnabled = false;
            if (enabled4) msbh.chkP14.IsEnabled = false;
            if (enabled5) msbh.chkP15.IsEnabled = false;
            if (enabled6) msbh.chkP16.IsEnabled = false;
            if (enabled7) msbh.chkP17.IsEnabled = false;
        }

        /// <summary>
        /// Same as the P1 get-init, for checkboxes P4.0 to P4.7.
        /// </summary>
        protected void DigitalIO_P4_Get_Init(bool enabled0, bool enabled1, bool enabled2, bool enabled3, bool enabled4, bool enabled5, bool enabled6, bool enabled7)
        {
            msbh.chkP40.IsEnabled = enabled0;
            msbh.chkP41.IsEnabled = enabled1;
            msbh.chkP42.IsEnabled = enabled2;
            msbh.chkP43.IsEnabled = enabled3;
            msbh.chkP44.IsEnabled = enabled4;
            msbh.chkP45.IsEnabled = enabled5;
            msbh.chkP46.IsEnabled = enabled6;
            msbh.chkP47.IsEnabled = enabled7;
        }

        /// <summary>
        /// Same as the P1 set-init, for port 4: a true flag disables that box, a false flag leaves
        /// it alone.
        /// </summary>
        protected void DigitalIO_P4_Set_Init(bool enabled0, bool enabled1, bool enabled2, bool enabled3, bool enabled4, bool enabled5, bool enabled6, bool enabled7)
        {
            if (enabled0) msbh.chkP40.IsEnabled = false;
            if (enabled1) msbh.chkP41.IsEnabled = false;
            if (enabled2) msbh.chkP42.IsEnabled = false;
            if (enabled3) msbh.chkP43.IsEnabled = false;
            if (enabled4) msbh.chkP44.IsEnabled = false;
            if (enabled5) msbh.chkP45.IsEnabled = false;
            if (enabled6) msbh.chkP46.IsEnabled = false;
            if (enabled7) msbh.chkP47.IsEnabled = false;
        }

        /// <summary>
        /// Each of these setters writes one pin level into its checkbox, so the user sees the
        /// output state.
        /// </summary>
        protected void DigitalIO_P10_Set(bool value)
        {
            msbh.chkP10.IsChecked = value;
        }

        protected void DigitalIO_P11_Set(bool value)
        {
            msbh.chkP11.IsChecked = value;
        }

        protected void DigitalIO_P12_Set(bool value)
        {
            msbh.chkP12.IsChecked = value;
        }

        protected void DigitalIO_P13_Set(bool value)
        {
            msbh.chkP13.IsChecked = value;
        }
        protected void DigitalIO_P14_Set(bool value)
        {
            msbh.chkP14.IsChecked = value;
        }

        protected void DigitalIO_P15_Set(bool value)
        {
            msbh.chkP15.IsChecked = value;
        }

        protected void DigitalIO_P16_Set(bool value)
        {
            msbh.chkP16.IsChecked = value;
        }

        protected void DigitalIO_P17_Set(bool value)
        {
            msbh.chkP17.IsChecked = value;
        }

        protected void DigitalIO_P40_Set(bool value)
        {
            msbh.chkP40.IsChecked = value;
        }

        protected void DigitalIO_P41_Set(bool value)
        {
            msbh.chkP41.IsChecked = value;
        }

        protected void DigitalIO_P42_Set(bool value)
        {
            msbh.chkP42.IsChecked = value;
        }

        protected void DigitalIO_P43_Set(bool value)
        {
            msbh.chkP43.IsChecked = value;
        }
        protected void DigitalIO_P44_Set(bool value)
        {
            msbh.chkP44.IsChecked = value;
        }

        protected void DigitalIO_P45_Set(bool value)
        {
            msbh.chkP45.IsChecked = value;
        }

        protected void DigitalIO_P46_Set(bool value)
        {
            msbh.chkP46.IsChecked = value;
        }

        protected void DigitalIO_P47_Set(bool value)
        {
            msbh.chkP47.IsChecked = value;
        }

        /// <summary>
        /// IsChecked is a nullable bool. GetValueOrDefault maps an indeterminate checkbox to false,
        /// so every pin reads as a plain level.
        /// </summary>
        protected void Core_DigitalIO_P1_Get(out bool b0, out bool b1, out bool b2, out bool b3, out bool b4, out bool b5, out bool b6, out bool b7)
        {
            b0 = msbh.chkP10.IsChecked.GetValueOrDefault();
            b1 = msbh.chkP11.IsChecked.GetValueOrDefault();
            b2 = msbh.chkP12.IsChecked.GetValueOrDefault();
            b3 = msbh.chkP13.IsChecked.GetValueOrDefault();
            b4 = msbh.chkP14.IsChecked.GetValueOrDefault();
            b5 = msbh.chkP15.IsChecked.GetValueOrDefault();
            b6 = msbh.chkP16.IsChecked.GetValueOrDefault();
            b7 = msbh.chkP17.IsChecked.GetValueOrDefault();
        }

        protected void DigitalIO_P4_Get(out bool b0, out bool b1, out bool b2, out bool b3, out bool b4, out bool b5, out bool b6, out bool b7)
        {
            b0 = msbh.chkP40.IsChecked.GetValueOrDefault();
            b1 = msbh.chkP41.IsChecked.GetValueOrDefault();
            b2 = msbh.chkP42.IsChecked.GetValueOrDefault();
            b3 = msbh.chkP43.IsChecked.GetValueOrDefault();
            b4 = msbh.chkP44.IsChecked.GetValueOrDefault();
            b5 = msbh.chkP45.IsChecked.GetValueOrDefault();
            b6 = msbh.chkP46.IsChecked.GetValueOrDefault();
            b7 = msbh.chkP47.IsChecked.GetValueOrDefault();
        }


        /// <summary>
        /// Here digital interrupt events are managed
        /// </summary>
        private readonly Hashtable hashPinAction = new Hashtable();
        private readonly Hashtable hashPinEdge = new Hashtable();

        /// <summary>
        /// Hashtable.Add throws ArgumentException for a key that is already present, so each pin
        /// can be given an interrupt only once.
        /// </summary>
        private void AddEventPin(object pin, bool raisingEdge, Action callback)
        {
            hashPinAction.Add(pin, callback);
            hashPinEdge.Add(pin, raisingEdge);
        }

        /// <summary>
        /// Each of these event-inits binds one P1 checkbox to a callback. The callback only runs
        /// when chkPin_CheckedChanged is raised for that checkbox.
        /// </summary>
        protected void DigitalIO_P10_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP10, raisingEdge, callback);
        }

        protected void DigitalIO_P11_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP11, raisingEdge, callback);
        }

        protected void DigitalIO_P12_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP12, raisingEdge, callback);
        }

        protected void DigitalIO_P13_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP13, raisingEdge, callback);
        }

        protected void DigitalIO_P14_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP14, raisingEdge, callback);
        }

        protected void DigitalIO_P15_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP15, raisingEdge, callback);
        }

        protected void DigitalIO_P16_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP16, raisingEdge, callback);
        }

        protected void DigitalIO_P17_Event_Init(bool raisingEdge, Action callback)
        {
            AddEventPin(msbh.chkP17, raisingEdge, callback);
        }

        /// <summary>
        /// This interrupt method is called whenever one defined checkbox changes its value
        /// </summary>
        public void chkPin_CheckedChanged(object sender, EventArgs e)
        {
            // The Hashtable indexer returns null for an unknown key, so changes on checkboxes
            // without a registered interrupt are ignored.
            var callback = (Action)hashPinAction[sender];
            if (callback != null)
            {
                bool raisingEdge = (bool)hashPinEdge[sender];
                bool value = ((CheckBox)sender).IsChecked.GetValueOrDefault();
                // A rising-edge pin fires when its box becomes checked, a falling-edge pin when it
                // becomes unchecked. For example, with raisingEdge false, checking the box does
                // nothing and unchecking it calls the callback.
                if ((raisingEdge && (value.Equals(true))) || (!raisingEdge && (value.Equals(false))))
                    callback();
            }
        }

        /// <summary>
        /// enabledShape overrides both flags: when it is false, both sliders end up disabled
        /// whatever was passed.
        /// </summary>
        protected void AD12bit_Init(bool enabled64, bool enabled65, bool enabledShape)
        {
            if (!enabledShape)
                enabled64 = enabled65 = false;
            msbh.slider64.IsEnabled = enabled64;
            msbh.slider65.IsEnabled = enabled65;
        }

        protected void AD12bit_Get(out int p64, out int p65)
        {
            // Convert.ToInt32 on a double rounds to the nearest integer, with halves going to the
            // even one. A slider value of 2.5 reads as 2 and 3.5 reads as 4.
            p64 = Convert.ToInt32(msbh.slider64.Value);
            p65 = Convert.ToInt32(msbh.slider65.Value);
        }

        /// <summary>
        /// Initializes the internal led
        /// </summary>
        /// <param name="enabled">Hide/Show Module</param>
        /// <param name="enabledShape">affects enabled parameter</param>
        protected void InitStatusLed(bool enabled, bool enabledShape)
        {
            // The LED is switched off before the enabled state is applied. SetStatusLed writes
            // "off" into the text, so the "n/a" for a disabled LED must come after it.
            if (!enabledShape)
                enabled = false;
            SetStatusLed(false); //ensure that led is off before initialization
            msbh.ledStatus.IsEnabled = enabled;
            if (!enabled)
                msbh.ledStatus.Text = "n/a";
        }

        /// <summary>
        /// Keeps the large and mini LED checkboxes and the text label in step.
        /// </summary>
        protected void SetStatusLed(bool value)
        {
            msbh.statusLED.IsChecked = value;
            msbh.statusLEDMini.IsChecked = value;
            msbh.ledStatus.Text = (value ? "on" : "off");
        }

        public void ReadNodeID(out int id)
        {
            // Gives subclasses the current id through an out parameter. SetNodeID changes it
            // without touching the id text box.
            id = NodeId;
        }

        public void SetNodeID(int id) { NodeId = id; }

        /// <summary>
        /// This method registers a node at all other nodes in the simulation environment. This method is called at start. 
        /// This method registers the event methodes in other nodes of the simulation.
        /// </summary>
        private void RegisterNetworkEvents()
        {
            // A node with no receive handler registers with nobody, so only peers that registered
            // with it get its records. Peers are skipped by id, so two nodes sharing an id never
            // register with each other.
            if (recordReceived == null) return;
            foreach (ISimulator node in App.NodeCollection)
            {
                if (node.NodeId.Equals(NodeId)) continue;
                node.registerMyRadio(this, recordReceivedHelper);
                Console.Out.WriteLine("Node " + NodeId + " : Registered at event handler of node " + node.NodeId);
            }
        }

        /// <summary>
        /// This method sends the data to other radio modules. It fires the action in all other nodes.
        /// </summary>
        /// <param name="destination">0 = Broadcast.</param>
        /// <param name="data">The record to send to the other radio modules.</param>
        protected void Record_ToRadio(int destination, Record data)
        {
            // With no registered peers nothing is sent and nothing is logged. Destination 0 means
            // broadcast, and Sender lets receivers drop their own broadcasts.
            if (RecordSend == null) return;
            var args = new RadioEventArgs { Destination = destination, Sender = NodeId, Data = data };
            RecordSend(this, args);
            win.PrintMessage("Radio", "Line added: <" + data.ToString() + ">");
        }

        // Helper for Network Event
        private void recordReceivedHelper(object sender, RadioEventArgs args)
        {
            // Filters on the receiving side. If node 3 sends to 5, node 5 gets (false, 3, data).
            // If node 3 sends to 0, node 5 gets (true, 3, data). If node 3 sends to 7, node 5 gets
            // nothing. The Sender check keeps a node from taking its own broadcast.
            if (recordReceived == null) return;
            if (args.Destination.Equals(NodeId))
                recordReceived(false, args.Sender, args.Data);
            if (args.Destination.Equals(0))
                if (!args.Sender.Equals(NodeId))
                    recordReceived(true, args.Sender, args.Data); 
        }


        /// <summary>
        /// This function receives the event messages of the other nodes.
        /// </summary>
        /// <param name="isBroadcast">true if it is a broadcast and false if it is unicast original send for this node.</param>
        /// <param name="source">The id of the sending node.</param>
        /// <param name="data">The record itself.</param>
        Action<bool, int, Record> recordReceived;
        private bool receiveBroadcasts;

        /// <summary>
        /// With enabled false nothing is stored, so RegisterNetworkEvents skips this node. It has
        /// to be called before Start, usually from Init, for registration to happen.
        /// </summary>
        protected void Record_ReceivedFromRadio_Init(bool enabled, bool receiveBroadcasts, Action<bool, int, Record> eventHandler)
        {
            if (enabled)
            {
                recordReceived = eventHandler;
                this.receiveBroadcasts = receiveBroadcasts;
            }
        }


        #region Power On

        /// <summary>
        /// Runs on every Start, after radio registration and before the timers start.
        /// </summary>
        Action powerOnCallback;
        protected void PowerOnEvent_Init(Action callback)
        {
            powerOnCallback = callback;
        }

        #endregion

        /// <summary>
        /// Every timer in this list is started by Start and stopped by Stop.
        /// </summary>
        private readonly List<DispatcherTimer> timers = new List<DispatcherTimer>();
        
        /// <summary>
        /// delay is in seconds: 5 gives a 5000 ms interval. The timer is only listed here and first
        /// ticks after the next Start. DispatcherTimer ticks run on the dispatcher thread, so
        /// callbacks may touch the UI.
        /// </summary>
        protected void PeriodicTimers_Init(int delay, Action callback)
        {
            var dt = new DispatcherTimer();
            double d = delay*1000;
            dt.Interval = TimeSpan.FromMilliseconds(d);
            dt.Tick += (e, n) => callback();
            timers.Add(dt);            
        }

        private void PeriodicTimers_Callback()
        {
        }

        /// <summary>
        /// text is passed by ref but not changed. It is printed under the "Serial" heading.
        /// </summary>
        protected void PrintLine(ref string text)
        {
            win.PrintMessage("Serial", text);
        }

        #region Serial Writer

        protected void UART_Output_Init(int baudrate)
        {
        
        }
        #endregion

        #region output


        /// <summary>
        /// The record's ToString text is what appears in the serial log.
        /// </summary>
        protected void Record_ToSerial(Record record)
        {
            win.PrintMessage("Serial", record.ToString());
        }
        #endregion

        #region Serial Reader

        protected void LineReceived_Init(bool enabled, int baudrate, Action<string> eventHandler)
        {
            
        } 

        protected void LineReceived_Callback(string line)
        {
        }

        /// <summary>
        /// Reads the local clock: month 1–12, day 1–31, ms 0–999.
        /// </summary>
        protected void GetCurrentTime(out int hour, out int minute, out int second, out int ms, out int day, out int month, out int year)
        {
            DateTime now = DateTime.Now;
            hour = now.Hour;
            minute = now.Minute;
            second = now.Second;
            ms = now.Millisecond;
            day = now.Day;
            month = now.Month;
            year = now.Year;
        }

        protected void ModifyCurrentTime(int hour, int minute, int second, int day, int month, int year)
        {
            
        }

        /// <summary>
        /// ToShortDateString and ToLongTimeString follow the current culture, so the string format
        /// differs between machines.
        /// </summary>
        protected void GetCurrentTimeAsString(out string output)
        {
            var now = DateTime.Now;
            output = now.ToShortDateString() + " " + now.ToLongTimeString();
        }

        protected void GetCurrentRawTime(out int timestamp)
        {
            // Counts whole seconds from 1970-01-01 to the local DateTime.Now. The cast to int
            // drops the fractional second.
            double now = DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
            timestamp = (int)now;
        }

        protected void SetRawTime(int timestamp)
        {
            
        }

        #endregion



        #region File Writer

        /// <summary>
        /// Refusals are checked in order: no flash inserted first, then the write lock. Each prints
        /// a reason and returns before anything is written.
        /// </summary>
        protected void File_SaveLine(string path, string text)
        {
            if (!msbh.FlashInserted)
            {
                win.PrintMessage("Plain File", "Write request refused: No Flash Storage inserted");
                return;
            }
            else if (msbh.FlashWriteLock)
            {
                win.PrintMessage("Plain File", "Write request refused: WriteLock enabled");
                return;
            }
            else
            {
                if (msbh.FlashStorage!=null) msbh.FlashStorage.saveFile(path, text);
            }
            win.PrintMessage("Plain File", "Line added: \"" + text + "\"");
        }

        /// <summary>
        /// The stored line has the form "date time : record", using the culture-dependent string
        /// from GetCurrentTimeAsString, and the same line is logged.
        /// </summary>
        protected void Record_ToFileWithTimestamp(string path, Record record)
        {
            if (!msbh.FlashInserted)
            {
                win.PrintMessage("CSV-File", "Write request refused: No Flash Storage inserted");
                return;
            }
            else if (msbh.FlashWriteLock)
            {
                win.PrintMessage("CSV-File", "Write request refused: WriteLock enabled");
                return;
            }
            else
            {
                GetCurrentTimeAsString(out string time);
                if (msbh.FlashStorage!=null) msbh.FlashStorage.saveFile(path, time + " : " + record);
                win.PrintMessage("CSV-File", "Line added: <" + time + " : " + record + ">");
            }
        }

        /// <summary>
        /// Same checks as Record_ToFileWithTimestamp, but stores only the record text.
        /// </summary>
        protected void Record_ToFile(string path, Record record)
        {
            if (!msbh.FlashInserted)
            {
                win.PrintMessage("CSV-File", "Write request refused: No Flash Storage inserted");
                return;
            }
            else if (msbh.FlashWriteLock)
            {
                win.PrintMessage("CSV-File", "Write request refused: WriteLock enabled");
                return;
            }
            else
            {
                if (msbh.FlashStorage!=null) msbh.FlashStorage.saveFile(path, record.ToString());
                win.PrintMessage("CSV-File", "Line added: <" + record.ToString() + ">");
            }
        }
        #endregion
        #endregion

        #region MSB430H Extensions
        /// <summary>
        /// Carries one radio record. Destination 0 is broadcast, and Sender is the sending node's
        /// id.
        /// </summary>
        public class RadioEventArgs : EventArgs
        {
            public int Destination { get; set; }
            public int Sender { get; set; }
            public Record Data { get; set; }
        }

        /// <summary>
        /// An in-memory folder tree used as flash storage. Paths are backslash-separated and
        /// resolved one segment per level of recursion.
        /// </summary>
        public class directory
        {
            public directory(string n)
            {
                name = n;
                files = new List<file>();
                subdirectories = new List<directory>();
            }
            public void saveFile(string path, string val)
            {
                // Leading and trailing backslashes are trimmed. Example: "\logs\a.csv" becomes
                // "logs\a.csv" and splits into [logs, a.csv]. Recursion passes "\a.csv" to the
                // logs folder, whose own Trim drops the leading backslash left by Remove.
                path = path.Trim('\\');
                string[] a = path.Split('\\');
                if (a.Length == 1)
                {
                    file f = GetFile(a[0]);
                    if (f != null)
                    {
                        // An existing file gets the value appended after a newline, so repeated
                        // saves build a multi-line file.
                        f.value += "\n" + val;
                        f.lastChanged = DateTime.Now;
                    }
                    else
                    {
                        // Only one segment is left here, so path equals a[0] and becomes the file
                        // name.
                        f = new file(path);
                        f.value = val;
                        f.lastChanged = DateTime.Now;
                        this.files.Add(f);
                    }
                }
                else
                {
                    directory d = GetSubDir(a[0]);
                    if (d != null) d.saveFile(path.Remove(0, a[0].Length), val);
                    else
                    {
                        // Missing folders are created on the way down, so a save to a deep path
                        // builds all the intermediate folders.
                        d= new directory(a[0]);
                        subdirectories.Add(d);
                        d.saveFile(path.Remove(0, a[0].Length), val);
                    }
                }
            }
            /// <summary>
            /// Walks the path the same way as saveFile but never creates anything. It returns null
            /// as soon as a folder or the file is missing.
            /// </summary>
            public string openFile(string path)
            {
                path = path.Trim('\\');
                string[] a = path.Split('\\');
                if (a.Length == 1)
                {
                    file f = GetFile(a[0]);
                    if (f != null) return f.value;
                    else return null;
                }
                else
                {
                    directory d = GetSubDir(a[0]);
                    if (d != null) return d.openFile(path.Remove(0, a[0].Length));
                    else return null;
                }
            }
            /// <summary>
            /// Linear, case-sensitive search that returns the first folder with an exactly equal
            /// name, or null.
            /// </summary>
            public directory GetSubDir(string n)
            {
                foreach (directory d in this.subdirectories)
                {
                    if (d.name.Equals(n)) return d;
                }
                return null;
            }
            /// <summary>
            /// Same lookup as GetSubDir, over the files of this folder.
            /// </summary>
            public file GetFile(string n)
            {
                foreach (file f in this.files)
                {
                    if (f.name.Equals(n)) return f;
                }
                return null;
            }
            public string name { get; set; }
            public List<file> files { get; set; }
            public List<directory> subdirectories { get; set; }
        }

        public class @file
        {
            public @file(string n)
            {
                name = n;
            }
            public string name { get; set; }
            public string value { get; set; }
            public DateTime lastChanged { get; set; }
        }
        #endregion

        #region MSB430S

        /// <summary>
        /// Creates and shows the sensor board on first use, stores the handler and enables the
        /// button. btnRight_Click invokes the handler only if one is set.
        /// </summary>
        protected void RightButtonPressed_Init(Action eventHandler)
        {
            ActivateSensorBoard();
            rightButtonCallback = eventHandler;
            msbs.ButtonRight.IsEnabled = true;
        }

        public void btnRight_Click(object sender, EventArgs e)
        {
            if (rightButtonCallback != null)
            {
                rightButtonCallback();
            }
        }

        Action rightButtonCallback;

        /// <summary>
        /// Same pattern as the right button, for the left button.
        /// </summary>
        protected void LeftButtonPressed_Init(Action eventHandler)
        {
            ActivateSensorBoard();
            leftButtonCallback = eventHandler;
            msbs.ButtonLeft.IsEnabled = true;
        }

        public void btnLeft_Click(object sender, EventArgs e)
        {
            if (leftButtonCallback != null)
            {
                leftButtonCallback();
            }
        }

        Action leftButtonCallback;

        /// <summary>
        /// Same pattern for the motion sensor. pir_Movement_Detected forwards to the stored handler
        /// when there is one.
        /// </summary>
        protected void PIR_Init(Action eventHandler)
        {
            ActivateSensorBoard();
            pirCallback = eventHandler;
            msbs.ButtonMovement.IsEnabled = true;
        }

        public void pir_Movement_Detected()
        {
            if (pirCallback != null)
            {
                pirCallback();
            }
        }
        Action pirCallback;


        private void PIR_Callback()
        {

        }

        private void RightButtonPressed_Callback()
        {

        }

        private void LeftButtonPressed_Callback()
        {

        }

        /// <summary>
        /// The status LED lives on the core module, but the three coloured LEDs live on the sensor
        /// board. ActivateSensorBoard must run before InitLedRed and the others, which use the
        /// board without creating it.
        /// </summary>
        protected void MSB430S_LEDs_Init()
        {
            InitStatusLed(true, true);
            ActivateSensorBoard();
            InitLedRed(true, true);
            InitLedGreen(true, true);
            InitLedYellow(true, true);
        }

        /// <summary>
        /// Needs the sensor board to be active already. As with the status LED, the LED is turned
        /// off before "n/a" can overwrite its text.
        /// </summary>
        protected void InitLedRed(bool enabled, bool enabledShape)
        {
            if (!enabledShape)
                enabled = false;
            MSB430S_LEDs_redSet(false); //ensure that led is off before initialization
            msbs.ledRedStatus.IsEnabled = enabled;
            if (!enabled)
                msbs.ledRedStatus.Text = "n/a";
        }

        /// <summary>
        /// Keeps both red LED checkboxes and the label in step.
        /// </summary>
        protected void MSB430S_LEDs_redSet(bool value)
        {
            msbs.redLED.IsChecked = value;
            msbs.redLEDMini.IsChecked = value;
            msbs.ledRedStatus.Text = (value ? "on" : "off");
        }


        protected void InitLedGreen(bool enabled, bool enabledShape)
        {
            if (!enabledShape)
                enabled = false;
            MSB430S_LEDs_greenSet(false); //ensure that led is off before initialization
            msbs.ledgreenStatus.IsEnabled = enabled;
            if (!enabled)
                msbs.ledgreenStatus.Text = "n/a";
        }

        /// <summary>
        /// Keeps both green LED checkboxes and the label in step.
        /// </summary>
        protected void MSB430S_LEDs_greenSet(bool value)
        {
            msbs.greenLED.IsChecked = value;
            msbs.greenLEDMini.IsChecked = value;
            msbs.ledgreenStatus.Text = (value ? "on" : "off");
        }


        protected void InitLedYellow(bool enabled, bool enabledShape)
        {
            if (!enabledShape)
                enabled = false;
            MSB430S_LEDs_yellowSet(false); //ensure that led is off before initialization
            msbs.ledyellowStatus.IsEnabled = enabled;
            if (!enabled)
                msbs.ledyellowStatus.Text = "n/a";
        }

        /// <summary>
        /// Keeps both yellow LED checkboxes and the label in step.
        /// </summary>
        protected void MSB430S_LEDs_yellowSet(bool value)
        {
            msbs.yellowLED.IsChecked = value;
            msbs.yellowLEDMini.IsChecked = value;
            msbs.ledyellowStatus.Text = (value ? "on" : "off");
        }

        protected void Beeper_Init()
        {
            ActivateSensorBoard();
            msbs.beeperStatus.Text = "off";
        } 

        /// <summary>
        /// false only resets the label. true sets the label to "on", plays the console beep and
        /// logs "BEEP". The label stays "on" until a later call passes false.
        /// </summary>
        protected void Beeper_Beep(bool beep)
        {
            if (!beep)
            {
                msbs.beeperStatus.Text = "off";
                return;
            }
            msbs.beeperStatus.Text = "on";
            Console.Beep();
            win.PrintMessage("Beeper","BEEP");
        }
        #endregion

        #region MSB430S
        private Msb430s msbs;
        /// <summary>
        /// Creates the board once and keeps the instance. Later calls reach _addModule, which
        /// returns early because the module is already Active.
        /// </summary>
        private void ActivateSensorBoard()
        {
            if (msbs == null)
                msbs = new Msb430s(this);
            _addModule(msbs);
        }
        #endregion

        #region Wytham Module
        private WythamModule wytham;
        private bool rfidPowerSupply;

        /// <summary>
        /// Called from Start before the timers start. When a Wytham board exists, it adds a timer
        /// that polls checkForNewSensors every 5 seconds.
        /// </summary>
        protected void Start_Module()
        {
            if (wytham != null)
            {
                PeriodicTimers_Init(5, checkForNewSensors);
            }
        }

        /// <summary>
        /// Public flag polled by checkForNewSensors.
        /// </summary>
        public bool sensorNrChanged;

        protected void checkForNewSensors()
        {
            // The flag is cleared before the handler runs, so several changes between two polls
            // raise only one callback.
            if (sensorNrChanged)
            {
                sensorNrChanged = false;
                if (Wytham_OneWireBusChange_Detected!=null) Wytham_OneWireBusChange_Detected();
            }
        }

        private Action Wytham_OneWireBusChange_Detected;
        /// <summary>
        /// Each Wytham init first ensures the board exists, because later calls use wytham
        /// directly.
        /// </summary>
        protected void Wytham_OneWireBusChange_Detected_Init(Action eventHandler)
        {
            Wytham_Board_Init();
            Wytham_OneWireBusChange_Detected = eventHandler;
        }

        private Action Wytham_ButtonPressed;
        protected void Wytham_ButtonPressed_Init(Action eventHandler)
        {
            Wytham_Board_Init();
            Wytham_ButtonPressed = eventHandler;
            // Needs wytham, which Wytham_Board_Init above has just guaranteed.
            wytham.ButtonWytham.IsEnabled = true;                      
        }

        public void Wytham_ButtonPressed_Click()
        {
            if (Wytham_ButtonPressed!=null) Wytham_ButtonPressed();
        }

        private Action<string> Wytham_RFID_Tag_Detected;
        protected void Wytham_RFID_Tag_Detected_Init(Action<string> eventHandler)
        {
            Wytham_Board_Init();
            Wytham_RFID_Tag_Detected = eventHandler;
            wytham.RFID_Sensor.IsEnabled = true;
        }

        /// <summary>
        /// When the RFID supply is off, only a message is printed. When it is on but no handler was
        /// set, nothing happens at all.
        /// </summary>
        public void Wytham_RFID_Tag_Click(string tag)
        {
            if (rfidPowerSupply)
            {
                if (Wytham_RFID_Tag_Detected != null)
                {
                    win.PrintMessage("RFID", "Tag \"" + tag + "\" detected");
                    Wytham_RFID_Tag_Detected(tag);
                }
            }
            else win.PrintMessage("RFID", "Power supply off!");
        }
        /// <summary>
        /// These five fixed strings are returned as device serials by Wytham_OneWireBusStatus_Get.
        /// </summary>
        public readonly string TagId1 = "D50000000E4D4D41";
        public readonly string TagId2 = "050000000E6A6741";
        public readonly string TagId3 = "B40000000D7C8541";
        public readonly string TagId4 = "A5000000010DFC41";
        public readonly string TagId5 = "E10000000017AB41";

        /// <summary>
        /// Needs the Wytham board to exist. rfidPowerSupply gates Wytham_RFID_Tag_Click.
        /// </summary>
        protected void Wytham_RFIDEnabled_Set(bool enabled)
        {
            wytham.RFIDEnabled(enabled);
            rfidPowerSupply = enabled;
        }
        
        protected void Wytham_BatteryVoltage_Get(out int voltage)
        {
           // The voltage is the slider value rounded by Convert.ToInt32, halves to even.
           voltage = Convert.ToInt32(wytham.sliderVoltage.Value);
        }

        /// <summary>
        /// Number of simulated one-wire sensors. The two getters below fill at most five entries.
        /// </summary>
        public int sensorCount = 1;
        protected void Wytham_OneWireBusEnvironmentalSensors_Get(out int temp1, out int hum1, out int temp2, out int hum2, out int temp3, out int hum3, out int temp4,
            out int hum4, out int temp5, out int hum5)
        {
            // Everything starts at 0, so unused sensors read 0. With sensorCount 2, only temp1,
            // hum1, temp2 and hum2 come from the sliders. Zero or a negative count leaves all ten
            // at 0.
            temp1=temp2=temp3=temp4=temp5=hum1=hum2=hum3=hum4=hum5 = 0;
            if (sensorCount>0)
            {
                temp1 = Convert.ToInt32(wytham.Sen1temp.Value);
                hum1 = Convert.ToInt32(wytham.Sen1hum.Value);
                if (sensorCount > 1)
                {
                    temp2 = Convert.ToInt32(wytham.Sen2temp.Value);
                    hum2 = Convert.ToInt32(wytham.Sen2hum.Value);
                    if (sensorCount > 2)
                    {
                        temp3 = Convert.ToInt32(wytham.Sen3temp.Value);
                        hum3 = Convert.ToInt32(wytham.Sen3hum.Value);
                        if (sensorCount > 3)
                        {
                            temp4 = Convert.ToInt32(wytham.Sen4temp.Value);
                            hum4 = Convert.ToInt32(wytham.Sen4hum.Value);
                            if (sensorCount > 4)
                            {
                                temp5 = Convert.ToInt32(wytham.Sen5temp.Value);
                                hum5 = Convert.ToInt32(wytham.Sen5hum.Value);
                            }
                        }
                    }
                }
            }
        }

        protected void Wytham_OneWireBusStatus_Get( out int nrDev, out int type1, out string serial1, out int type2, out string serial2,
                    out int type3, out string serial3, out int type4, out string serial4, out int type5, out string serial5)
        {
            //anzahl sensoren abfragen
            nrDev = sensorCount;
            // Unused entries stay type 0 with an empty serial. nrDev is sensorCount as given,
            // while at most five entries are filled. The fifth sensor reports type 1, like the
            // first.
            type1 = type2 = type3 = type4 = type5 = 0;
            serial1 = serial2 = serial3 = serial4 = serial5 = "";
            if (sensorCount > 0)
            {
                type1 = 1;
                serial1 = TagId1;
                if (sensorCount > 1)
                {
                    type2 = 2;
                    serial2 = TagId2;
                    if (sensorCount > 2)
                    {
                        type3 = 3;
                        serial3 = TagId3;
                        if (sensorCount > 3)
                        {
                            type4 = 4;
                            serial4 = TagId4;
                            if (sensorCount > 4)
                            {
                                type5 = 1;
                                serial5 = TagId5;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Reads the same local-clock fields as GetCurrentTime.
        /// </summary>
        protected void Wytham_CurrentTime_Get(out int hour, out int minute, out int second, out int ms, out int day, out int month, out int year)
        {
            DateTime now = DateTime.Now;
            hour = now.Hour;
            minute = now.Minute;
            second = now.Second;
            ms = now.Millisecond;
            day = now.Day;
            month = now.Month;
            year = now.Year;
        }

        /// <summary>
        /// Same culture-dependent format as GetCurrentTimeAsString.
        /// </summary>
        protected void Wytham_CurrentTimeAsString_Get(out string output)
        {
            var now = DateTime.Now;
            output = now.ToShortDateString() + " " + now.ToLongTimeString();
        }

        protected void Wytham_CurrentRawTime_Get(out int timestamp)
        {
            // Same computation as GetCurrentRawTime: whole seconds since 1970 on the local clock.
            double now = DateTime.Now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
            timestamp = (int)now;
        }

        /// <summary>
        /// Creates the board once and adds it once. Every call disables all eight P1 checkboxes, so
        /// a P1 get-init that should survive must come after the Wytham inits.
        /// </summary>
        protected void Wytham_Board_Init()
        {
            if (wytham == null)
                wytham = new WythamModule(this);
            _addModule(wytham);
            Core_DigitalIO_P1_Get_Init(false, false, false, false, false, false, false, false);
        }


        #endregion

    }
}

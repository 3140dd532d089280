using System;

namespace Flow.NodeSimulator {

	// Interface for all simulators we've implemented.
	public interface ISimulator {

        int NodeId { get; set; }    // Updated from GUI

        String Status { get; set; } // Updated from GUI
        MainWindow OriginWindow { get; set; }


        // Allows a node simulator to receive radio messages
        // sent by it's subcomponents.
        event EventHandler<MsbNodeBase.RadioEventArgs> RecordSend;
        /// <summary>
        /// Wires eventHandler to the given simulator's RecordSend, so radio records from
        /// subcomponents reach this node.
        /// </summary>
        void registerMyRadio(ISimulator simulator, EventHandler<MsbNodeBase.RadioEventArgs> eventHandler);

        // To be sure the simulator is up and running.
        // This function will be called after the connection to 
        // the gui has been established.
		void Initialize();

        /// <summary>
        /// Start and Stop callers check this flag to decide which one to call.
        /// </summary>
        bool Started { get; set; }

        void Start();   // Come alive
        void Stop();    // Stop

        // Is called if the simulator is closed by the user.
		void CloseSimulator();
	}
}

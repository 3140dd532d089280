namespace NodeBaseWPF {
	// So every GUI element has to implement the following members..
	public interface IModule {
		// TRUE if the peripheral is switched on
		bool Active { get; set; }

		// TRUE if the user wants a picture.
		bool pictureView { get; set; }

		// Is called by SimulationGui by a "switch view" click.
		void changeView();

		// The name of the element to be looked up when requested somewhere else.
		string name { get; }
	}
}

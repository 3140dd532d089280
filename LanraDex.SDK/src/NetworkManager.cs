namespace LanraDex.SDK
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;

    using LanraDex.API.Messaging.Channels;
    using LanraDex.API.Messaging.Recognizers;
    using LanraDex.SDK.Nodes;
    using LanraDex.SDK.Support;

    /// <summary>
    /// Manages the network.
    /// </summary>
    public class NetworkManager
    {
        #region Private Members

        /// <summary>
        /// Defines the source node ID of the gateway node.
        /// </summary>
        private int _gatewayID;

        /// <summary>
        /// The informations about the known network.
        /// </summary>
        private ObservableCollection<Node> _knownNetwork = new ObservableCollection<Node>();

        /// <summary>
        /// The communication channel.
        /// </summary>
        private Channel _channel;

        /// <summary>
        /// Specifies if all information about the network are loaded.
        /// </summary>
        private bool _isConnected = false;

        /// <summary>
        /// The synchronizing object.
        /// </summary>
        private ISynchronizeInvoke _synchronizingObject;

        /// <summary>
        /// Known node types.
        /// </summary>
        private Dictionary<string, Type> _knownNodeTypes = new Dictionary<string, Type>();

        #endregion

        #region Public Properties

        internal int GatewayID
        {
            get { return _gatewayID; }
        }

        public ObservableCollection<Node> Nodes
        {
            get { return _knownNetwork; }
        }

        public List<Int32> ForcedNetworkNodeIDs = new List<Int32>();

        internal Channel Channel
        {
            get { return _channel; }
        }

        public ISynchronizeInvoke SynchronizingObject
        {
            get { return _synchronizingObject; }
            set { _synchronizingObject = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the network manager
        /// is connected and the communication channel is open.
        /// </summary>
        public bool IsOpen
        {
            get { return _isConnected && _channel.IsOpen; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new network manager.
        /// </summary>
        /// <param name="communicationChannel">Used communication channel.</param>
        public NetworkManager(Channel communicationChannel)
        {
            if (communicationChannel == null)
                throw new ArgumentNullException("communicationChannel", "Please specify the communication channel");

            _channel = communicationChannel;
        }

        #endregion

        /// <summary>
        /// Opens the communication channel nad updates the informations about the network.
        /// </summary>
        public void Open()
        {
            if (IsOpen)
                throw new Exception("The connection is already open.");

            try
            {
                // open the communication channel
                _channel.Open();

                // get the gateway ID
                Int32 id = -1;
                // Seeded with a value different from the start of id so the loop runs at least
                // twice; it ends only when two successive replies give the same ID.
                Int32 oldID = -2;

                // repeat until we received two times the same id
                do
                {
                    id = oldID;

                    // submit the command and receive the answer
                    String response = _channel.SubmitRequest("id", new LocalResponseRecognizer("id"));

                    NetworkMessage nmsg = MessageDecoder.DecodeMessage(response);

                    // A reply that is not a Response leaves oldID unchanged: while oldID is still
                    // the seed -2 the loop asks again, otherwise it ends with the previous ID.
                    if (nmsg.MessageType == MessageTypes.Response)
                    {
                        // set the id
                        oldID = Convert.ToInt32(nmsg.Message);
                    }
                }
                while (id != oldID || oldID == -2);

				System.Diagnostics.Debug.WriteLine(String.Format("[{0}] Detected GatewayID {1}...", GetType().FullName, id));

                     // The gateway ID must be set before UpdateNetwork, which addresses the
                     // "network" request and every "connect" command to it.
                     _gatewayID = id;

                // we are now connected
                _isConnected = true;

                // load the network
                UpdateNetwork();

                // hook to the communication channels events
                _channel.NotRequestedLineReceived += new LineReceivedEventHandler(_channel_NotRequestedLineReceived);
            }
            catch (TimeoutException)
            {
                // in case of an error close the channel

                try
                {
                    _channel.Close();
                }
                catch { }

                _isConnected = false;

                // The channel is closed and the flag cleared before rethrowing, so a failed Open
                // can be retried without tripping the "already open" check.
                throw;
            }
            catch (ChannelException)
            {
                // in case of an error close the channel

                try
                {
                    _channel.Close();
                }
                catch { }

                _isConnected = false;

                throw;
            }
        }

        #region Public Methods

        private void ProcessIncomingEventThreadSafe(Node node, NetworkMessage message)
        {
            node.ReceiveEvent(message);
        }

        private void ProcessIncomingEvent(Node node, NetworkMessage message)
        {
            // Without a synchronizing object, or when already on its thread, the node's handler
            // runs on the channel's event thread.
            if (_synchronizingObject == null ||
                !_synchronizingObject.InvokeRequired)
            {
                ProcessIncomingEventThreadSafe(node, message);
            }
            else
            {
                Object[] args = new Object[] { node, message };
                // Invoke blocks the channel's event thread until the node has handled the event.
                _synchronizingObject.Invoke(new Action<Node, NetworkMessage>(ProcessIncomingEventThreadSafe), args);
            }
        }

        /// <summary>
        /// Handles the event that the channels received a line which was not submitted (aka async).
        /// </summary>
        private void _channel_NotRequestedLineReceived(Object sender, LineReceivedEventArgs e)
        {
            // handle events:
            if (!MessageDecoder.IsEvent(e.Received))
                return;

            // ok, we got some kind of data
            Int32 source = MessageDecoder.ExtractSender(e.Received);

            // Events from IDs not in the known list are dropped, so a node must be loaded by
            // UpdateNetwork before its events are delivered.
            Node node = _knownNetwork.FirstOrDefault(n => n.NodeID == source);

            // check if this was sent by a node
            if (node == null)
            {
                // we can't handle it, so just drop the data
                return;
            }

            // decode the message
            NetworkMessage message = MessageDecoder.DecodeMessage(e.Received);

            if (message.MessageType == MessageTypes.Event)
            {
                ProcessIncomingEvent(node, message);
            }
        }

        /// <summary>
        /// Closes the communication channel and cleans up the network manager.
        /// </summary>
        public void Close()
        {
            _channel.NotRequestedLineReceived -= new LineReceivedEventHandler(_channel_NotRequestedLineReceived);

            _channel.Close();

            _isConnected = false;
        }

        /// <summary>
        /// Updates the informations about the nodes in the network.
        /// </summary>
        public void UpdateNetwork()
        {
            // The same command is sent twice with fixed waits of two and eight seconds, so
            // UpdateNetwork always blocks for at least ten seconds.
            _channel.SubmitLine("@0 api");

			System.Threading.Thread.Sleep(2000);

            _channel.SubmitLine("@0 api");

            System.Threading.Thread.Sleep(8000);

            List<Int32> IDs = new List<Int32>();

            List<String> responses = _channel.SubmitRequest(String.Format("@{0} network", _gatewayID), new DefaultBulkResponseRecognizer());

            foreach (String response in responses)
            {
                // Only lines with this prefix add an ID; the ID is the number between the first
                // '(' and the following ')', e.g. "(85)" gives 85.
                if (response.StartsWith("[network:cont] "))
                {
                    // remove the prefix
                    String line = response.Remove(0, response.IndexOf('(') + 1);

                    // remove (85) -> @85 19 403 1 -1
                    line = line.Remove(line.IndexOf(')'));

                    // add the network id
                    IDs.Add(Convert.ToInt32(line));
                }
            }

            // Forced IDs are added even when the gateway does not list them, and duplicates are
            // skipped.
            foreach (Int32 forcedID in ForcedNetworkNodeIDs)
            {
                if (!IDs.Contains(forcedID))
                    IDs.Add(forcedID);
            }

            // The gateway itself is always included, so it also gets a Node object.
            if (!IDs.Contains(_gatewayID))
                IDs.Add(_gatewayID);

            List<Int32> NewIDs = new List<int>();

            foreach (Int32 nodeID in IDs)
            {
                // is this node already known?
                if (_knownNetwork.FirstOrDefault(node => node.NodeID == nodeID) != null)
                {
                    continue;
                }

                NewIDs.Add(nodeID);

                Debug.WriteLine(String.Format("[{0}] Detected new node: {1}...", GetType().FullName, nodeID));
            }

            foreach (Int32 nodeID in NewIDs)
            {
                Debug.WriteLine(String.Format("[{0}] Adding new node: {1}...", GetType().FullName, nodeID));

                try
                {
                    String typeResponse = _channel.SubmitRequest(String.Format("@{0} typeid", nodeID), new DefaultSingleLineRecognizer());

                    // The type is the second space-separated word of the reply; a reply with fewer
                    // words throws and the node is skipped.
                    String type = typeResponse.Split(new Char[] { ' ' })[1];

                    Debug.WriteLine(String.Format("[{0}] Typeid of the node {1} is {2}...", GetType().FullName, nodeID, type));

					_channel.SubmitRequest(String.Format("@{0} connect {1}", nodeID, _gatewayID), new DefaultSingleLineRecognizer());

                    // get the type
                    Type t;

                    // Unregistered type IDs fall back to the plain Node class.
                    if (_knownNodeTypes.ContainsKey(type))
                        t = _knownNodeTypes[type];
                    else
                        t = typeof(Node);

                    // The registered type needs a public parameterless constructor, or creation
                    // throws and the node is skipped.
                    Node newNode = (Node)Activator.CreateInstance(t);
                    newNode.Initialize(this, nodeID, type);

                    _knownNetwork.Add(newNode);

                    Debug.WriteLine(String.Format("[{0}] Added new node: {1} is {2}", GetType().FullName, newNode.NodeID, t.FullName));
                }
                catch
                {
                    // we didn't get any answer, so seems not to be connected...
                }
            }

            // OrderBy returns a new sequence, so this line leaves the order of _knownNetwork
            // unchanged.
            _knownNetwork.OrderBy(node => node.NodeID);
        }

        /// <summary>
        /// Registers a new node type.
        /// </summary>
        /// <param name="typeid">Script (0.5) type id.</param>
        /// <param name="nodeType">Corresponding type.</param>
        public void RegisterNodeType(String typeid, Type nodeType)
        {
            // Registering the same type ID twice throws an ArgumentException from Dictionary.Add.
            _knownNodeTypes.Add(typeid, nodeType);
        }

        /// <summary>
        /// Registers a new node type.
        /// </summary>
        public void RegisterNodeType<T>()
            where T : Node
        {
            Object[] typeidAttributes = typeof(T).GetCustomAttributes(typeof(TypeIdAttribute), true);

            if (typeidAttributes == null)
                return;
            // Types with no TypeIdAttribute, or with more than one, are silently not registered.
            if (typeidAttributes.Length != 1)
                return;
            if (typeidAttributes[0] is TypeIdAttribute)
            {
                TypeIdAttribute attr = typeidAttributes[0] as TypeIdAttribute;

                RegisterNodeType(attr.NodeTypeID, typeof(T));
            }
        }

        #endregion

    }

    class LocalResponseRecognizer : ISingleLineRecognizer
    {
        private String _command;

        public LocalResponseRecognizer(String command)
        {
            _command = command;
        }

        #region ISingleLineRecognizer Members

        public bool IsAnswerOnRequest(string request, string response)
        {
            // Matches a response that contains both the sent request text and the command name.
            return response.Contains(request) && response.Contains(_command);
        }

        #endregion
    }
}

// Stand-in for the LanraDex gateway node, a device at the far end of the serial line (for example
// one end of a socat pseudo-terminal pair). It keeps a small network of simulated nodes and answers
// the line protocol the LanraDex SDK speaks: 115200 8N1, lines ended by CR LF.
//
//   "id"                          -> "[gw:id] gw"
//   "api"                         -> "[gw:api] LanraDex.API 1.0"
//   "@n api" / "@n id"            -> "[n:api] LanraDex.API 1.0" / "[n:id] n"    (n = 0: every node)
//   "@n typeid"                   -> "[n:typeid] <type>"
//   "@n connect g"                -> "[n:connect] g"; from then on n's events are sent to the line
//   "@gw network"                 -> "[network:start] <count>", "[network:cont] (<id>) <type>" for
//                                    each other node, "[network:end] <count>"
//   "record n r <hex>"            -> "[gw:record] ok"; node n keeps <hex> as its record r and, when
//                                    told to, answers with the event "[n:!] record <r2> <hex2>"
//   events of connected nodes     -> "[n:!] <text>"
// Requests to nodes that are not in the network get no answer, as a radio message that nobody
// receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace LanraDexGateway
{
    /// <summary>
    /// A node of the simulated network.
    /// </summary>
    public class SimulatedNode
    {
        public SimulatedNode(int id, string typeId)
        {
            Id = id;
            TypeId = typeId;
        }

        public int Id { get; }

        public string TypeId { get; }

        /// <summary>
        /// The gateway the node sends its events to, set by "connect"; null until then.
        /// </summary>
        public int? ConnectedTo { get; internal set; }

        /// <summary>
        /// The node's records: record id to the hex text last received or set.
        /// </summary>
        public Dictionary<int, string> Records { get; } = new Dictionary<int, string>();

        /// <summary>
        /// Record id received to record id answered: on receiving the first, the node sends its
        /// record of the second back as an event.
        /// </summary>
        public Dictionary<int, int> Replies { get; } = new Dictionary<int, int>();
    }

    /// <summary>
    /// The gateway: reads requests from the serial port and answers them from its network.
    /// </summary>
    public class Gateway : IDisposable
    {
        public const string ApiVersion = "LanraDex.API 1.0";

        private readonly SerialPort _port;
        private readonly object _writeLock = new object();
        private readonly Dictionary<int, SimulatedNode> _nodes = new Dictionary<int, SimulatedNode>();
        private Thread _reader;
        private volatile bool _running;

        public Gateway(string portName, int id, string typeId)
        {
            Id = id;
            _nodes[id] = new SimulatedNode(id, typeId);

            _port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            _port.Handshake = Handshake.None;
            _port.NewLine = "\r\n";
            _port.ReadTimeout = 200;
        }

        public int Id { get; }

        /// <summary>
        /// Raised with every line read from the port.
        /// </summary>
        public event Action<string> LineReceived;

        /// <summary>
        /// Raised with every line written to the port.
        /// </summary>
        public event Action<string> LineSent;

        /// <summary>
        /// Raised when a node receives a record: node id, record id, hex.
        /// </summary>
        public event Action<int, int, string> RecordReceived;

        public SimulatedNode[] Nodes
        {
            get { lock (_nodes) return _nodes.Values.OrderBy(n => n.Id).ToArray(); }
        }

        public SimulatedNode this[int id]
        {
            get { lock (_nodes) return _nodes.TryGetValue(id, out SimulatedNode node) ? node : null; }
        }

        public SimulatedNode AddNode(int id, string typeId)
        {
            if (id <= 0)
                throw new ArgumentOutOfRangeException(nameof(id), "Node ids start at 1; 0 addresses every node.");

            SimulatedNode node = new SimulatedNode(id, typeId);
            lock (_nodes) _nodes.Add(id, node);
            return node;
        }

        public bool RemoveNode(int id)
        {
            if (id == Id)
                return false;
            lock (_nodes) return _nodes.Remove(id);
        }

        public void Start()
        {
            _port.Open();
            _running = true;
            _reader = new Thread(ReadLoop) { IsBackground = true, Name = "gateway reader" };
            _reader.Start();
        }

        /// <summary>
        /// Lets a node send an event; it reaches the line only once the node is connected.
        /// </summary>
        public bool SendEvent(int nodeId, string text)
        {
            SimulatedNode node = this[nodeId];
            if (node == null || node.ConnectedTo != Id)
                return false;

            Write(String.Format("[{0}:!] {1}", nodeId, text));
            return true;
        }

        /// <summary>
        /// Lets a node set its record and send it as an event.
        /// </summary>
        public bool SendRecord(int nodeId, int recordId, string hex)
        {
            SimulatedNode node = this[nodeId];
            if (node == null)
                return false;

            lock (_nodes) node.Records[recordId] = hex;
            return SendEvent(nodeId, String.Format("record {0} {1}", recordId, hex));
        }

        /// <summary>
        /// Tells a node to answer the record it receives with another of its records.
        /// </summary>
        public bool SetReply(int nodeId, int recordId, int answerId)
        {
            SimulatedNode node = this[nodeId];
            if (node == null)
                return false;

            lock (_nodes) node.Replies[recordId] = answerId;
            return true;
        }

        private void ReadLoop()
        {
            while (_running)
            {
                string line;
                try
                {
                    line = _port.ReadLine();
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception) when (!_running)
                {
                    break;
                }
                catch (IOException)
                {
                    // The other end closed the pseudo-terminal; wait for it to come back.
                    Thread.Sleep(50);
                    continue;
                }

                LineReceived?.Invoke(line);
                Handle(line.Trim());
            }
        }

        private void Handle(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;

            if (words[0].StartsWith("@"))
            {
                if (words.Length < 2 || !int.TryParse(words[0].Substring(1), out int target))
                    return;

                SimulatedNode[] targets = target == 0 ? Nodes : new[] { this[target] };
                foreach (SimulatedNode node in targets.Where(n => n != null))
                    NodeCommand(node, words[1], words.Skip(2).ToArray());
                return;
            }

            switch (words[0])
            {
                case "id":
                    Write(String.Format("[{0}:id] {0}", Id));
                    break;
                case "api":
                    Write(String.Format("[{0}:api] {1}", Id, ApiVersion));
                    break;
                case "record":
                    Record(words);
                    break;
                default:
                    Write(String.Format("[{0}:{1}] error unknown command", Id, words[0]));
                    break;
            }
        }

        private void NodeCommand(SimulatedNode node, string command, string[] args)
        {
            switch (command)
            {
                case "api":
                    Write(String.Format("[{0}:api] {1}", node.Id, ApiVersion));
                    break;
                case "id":
                    Write(String.Format("[{0}:id] {0}", node.Id));
                    break;
                case "typeid":
                    Write(String.Format("[{0}:typeid] {1}", node.Id, node.TypeId));
                    break;
                case "connect":
                    if (args.Length == 1 && int.TryParse(args[0], out int gateway))
                    {
                        node.ConnectedTo = gateway;
                        Write(String.Format("[{0}:connect] {1}", node.Id, gateway));
                    }
                    else
                        Write(String.Format("[{0}:connect] error gateway id expected", node.Id));
                    break;
                case "network" when node.Id == Id:
                    SimulatedNode[] others = Nodes.Where(n => n.Id != Id).ToArray();
                    Write(String.Format("[network:start] {0}", others.Length));
                    foreach (SimulatedNode other in others)
                        Write(String.Format("[network:cont] ({0}) {1}", other.Id, other.TypeId));
                    Write(String.Format("[network:end] {0}", others.Length));
                    break;
                default:
                    Write(String.Format("[{0}:{1}] error unknown command", node.Id, command));
                    break;
            }
        }

        private void Record(string[] words)
        {
            if (words.Length != 4 || !int.TryParse(words[1], out int nodeId) || !int.TryParse(words[2], out int recordId))
            {
                Write(String.Format("[{0}:record] error record <node> <record id> <hex> expected", Id));
                return;
            }

            SimulatedNode node = this[nodeId];
            if (node == null)
            {
                Write(String.Format("[{0}:record] error unknown node {1}", Id, nodeId));
                return;
            }

            string answer = null;
            int answerId = 0;
            lock (_nodes)
            {
                node.Records[recordId] = words[3];
                if (node.Replies.TryGetValue(recordId, out answerId))
                    node.Records.TryGetValue(answerId, out answer);
            }

            // Acknowledged once the record is kept, so a sender that waited for the ok finds it there.
            Write(String.Format("[{0}:record] ok", Id));

            RecordReceived?.Invoke(nodeId, recordId, words[3]);

            if (answer != null)
                SendEvent(nodeId, String.Format("record {0} {1}", answerId, answer));
        }

        private void Write(string line)
        {
            lock (_writeLock)
            {
                if (!_port.IsOpen)
                    return;
                _port.WriteLine(line);
            }
            LineSent?.Invoke(line);
        }

        public void Dispose()
        {
            _running = false;
            _reader?.Join(1000);
            if (_port.IsOpen)
                _port.Close();
            _port.Dispose();
        }
    }
}

/*
 * Opens a gateway network over a serial port and prints what its sensor nodes send. Main takes the
 * port from the first argument, or asks a hardware finder to search the available serial ports. It
 * then opens a NetworkManager on that channel, registers SensorNode before Open, and lists the
 * nodes. SensorNode prints each event and each Reading record and marks it processed. Main listens
 * for the given seconds or until Enter, then closes the network before the channel is disposed.
 */
using System;
using System.Threading;
using LanraDex.API.Messaging.Channels;
using LanraDex.API.Platform;
using LanraDex.SDK;
using LanraDex.SDK.Nodes;
using LanraDex.SDK.Nodes.Flow;

namespace LanraDexNetwork
{
    /// <summary>
    /// A Flow node with one record: a sensor reading.
    /// </summary>
    [TypeId("flowsensor")]
    public class SensorNode : FlowBaseNode
    {
        [RecordId(1)]
        public class Reading : FlowRecordBase
        {
            [RecordPos(0)] public bool Alarm;
            [RecordPos(1)] public uint Value;
            [RecordPos(2), StringLength(8)] public string Unit;
        }

        protected override void OnEventReceived(NetworkMessage response, ProcessedEventArgs e)
        {
            Console.WriteLine("event from node {0}: {1}", NodeID, response.Message);
            base.OnEventReceived(response, e);
            // Set after the base call, so the event ends up marked processed whatever the base
            // handler set.
            e.Processed = true;
        }

        protected override void OnRecordReceived(FlowRecordBase record, ProcessedEventArgs e)
        {
            Reading reading = record as Reading;
            // A record of any other type is skipped, and e.Processed is left as it was.
            if (reading == null)
                return;
            Console.WriteLine("record from node {0}: alarm {1}, value {2} {3}", NodeID, reading.Alarm, reading.Value, reading.Unit);
            e.Processed = true;
        }
    }

    public static class Program
    {
        /// <summary>
        /// LanraDexNetwork [port [seconds]]: opens the gateway network on the port (without one, the
        /// first serial port where a gateway answers), lists its nodes and prints the events and
        /// records of its Flow sensor nodes until Enter is pressed or the seconds have passed.
        /// </summary>
        public static int Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : new HardwareFinder().FindConntectedHardware(SerialPortChannel.AvailableSerialPorts);
            if (port == null)
            {
                Console.Error.WriteLine("No gateway found; name its serial port: LanraDexNetwork <port> [seconds]");
                return 1;
            }

            using (SerialPortChannel channel = new SerialPortChannel(port))
            {
                NetworkManager network = new NetworkManager(channel);
                // Registered before Open; the listing below prints each node's runtime class,
                // which shows which nodes became SensorNode.
                network.RegisterNodeType<SensorNode>();

                Console.WriteLine("Opening the network on {0}...", port);
                try
                {
                    // Only a ChannelException or TimeoutException is reported as a missing
                    // gateway, with exit code 1; any other exception leaves Main.
                    network.Open();
                }
                catch (Exception ex) when (ex is ChannelException || ex is TimeoutException)
                {
                    Console.Error.WriteLine("No gateway on {0}: {1}", port, ex.Message);
                    return 1;
                }

                foreach (Node node in network.Nodes)
                    Console.WriteLine("node {0}: type {1} ({2})", node.NodeID, node.TypeID, node.GetType().Name);

                if (args.Length > 1)
                {
                    Console.WriteLine("Listening for {0} seconds...", args[1]);
                    // Fractional seconds work, so "2.5" sleeps 2500 ms; text that is not a number
                    // makes double.Parse throw.
                    Thread.Sleep(TimeSpan.FromSeconds(double.Parse(args[1])));
                }
                else
                {
                    Console.WriteLine("Listening; press Enter to stop.");
                    Console.ReadLine();
                }

                // Closed inside the using block, while the channel is still open.
                network.Close();
            }
            return 0;
        }
    }
}

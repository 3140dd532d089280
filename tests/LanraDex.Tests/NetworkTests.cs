/*
 * Tests the LanraDex SDK against a Gateway object that talks over a socat pseudo-terminal pair.
 * OpenNetwork sets up a gateway with nodes 5 and 7 and opens a NetworkManager on the other end.
 * All NetworkTests tests share that one instance through IClassFixture, so they see each other's
 * traffic; Next skips items that belong to other tests. ChannelTests and HardwareFinderTests build
 * their own lines and gateways.
 */
using System;
using System.Linq;
using LanraDex.API.Messaging.Channels;
using LanraDex.API.Messaging.Recognizers;
using LanraDex.API.Platform;
using LanraDex.SDK;
using LanraDex.SDK.Nodes;
using LanraDexGateway;
using Xunit;

namespace LanraDex.Tests
{
    /// <summary>
    /// A gateway (id 12) with a Flow node (5, registered type) and a node of a type nobody registered
    /// (7), opened once: NetworkManager.Open waits ten seconds for the network.
    /// </summary>
    public sealed class OpenNetwork : IDisposable
    {
        /// <summary>
        /// The line is created first because the gateway opens its Far end and the channel its Near
        /// end.
        /// </summary>
        public readonly PtyPair Line = new PtyPair();
        public readonly Gateway Gateway;
        public readonly SerialPortChannel Channel;
        public readonly NetworkManager Network;

        public OpenNetwork()
        {
            Gateway = new Gateway(Line.Far, 12, "gateway");
            Gateway.AddNode(5, "flowtest");
            Gateway.AddNode(7, "thermo");
            Channel = new SerialPortChannel(Line.Near);
            Network = new NetworkManager(Channel);
            // Only TestFlowNode is registered, so node 5's type "flowtest" gets that class while
            // node 7's "thermo" does not.
            Network.RegisterNodeType<TestFlowNode>();
            // xUnit never disposes a fixture whose constructor threw, so a failed start or open
            // tears down the socat process and ports here before rethrowing.
            try
            {
                Gateway.Start();
                Network.Open();
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public TestFlowNode FlowNode
        {
            // The cast relies on node 5 having been built from the registered TestFlowNode type.
            get { return (TestFlowNode)Network.Nodes.Single(n => n.NodeID == 5); }
        }

        public void Dispose()
        {
            // Teardown runs from the network down to the line, which goes last because the channel
            // and gateway use its ports.
            Network.Close();
            Channel.Dispose();
            Gateway.Dispose();
            Line.Dispose();
        }
    }

    public class NetworkTests : IClassFixture<OpenNetwork>
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);
        private readonly OpenNetwork _net;

        public NetworkTests(OpenNetwork net)
        {
            _net = net;
        }

        /// <summary>
        /// The next item that matches; other tests' events may come first.
        /// </summary>
        private static T Next<T>(System.Collections.Concurrent.BlockingCollection<T> received, Func<T, bool> match)
        {
            // Each take waits up to five seconds; items that fail match are discarded, and an
            // empty wait fails the test.
            T item;
            do
                Assert.True(received.TryTake(out item, Wait), "nothing received");
            while (!match(item));
            return item;
        }

        [Fact]
        public void OpenReadsGatewayIdAndBuildsRegisteredNodeTypes()
        {
            Assert.True(_net.Network.IsOpen);
            // The node list includes the gateway itself as id 12 alongside nodes 5 and 7.
            Assert.Equal(new[] { 5, 7, 12 }, _net.Network.Nodes.Select(n => n.NodeID).OrderBy(id => id));
            Assert.Equal(12, _net.FlowNode.Gateway);
            Assert.Equal("flowtest", _net.FlowNode.TypeID);

            Node thermo = _net.Network.Nodes.Single(n => n.NodeID == 7);
            // A node of an unregistered type is built as the base Node class exactly, keeping its
            // TypeID.
            Assert.Equal(typeof(Node), thermo.GetType());
            Assert.Equal("thermo", thermo.TypeID);
            Assert.Equal(12, _net.Gateway[7].ConnectedTo);
        }

        [Fact]
        public void NodeEventReachesOnEventReceived()
        {
            Assert.True(_net.Gateway.SendEvent(5, "temperature 21"));

            NetworkMessage message = Next(_net.FlowNode.Events, m => m.Message.StartsWith("temperature"));
            Assert.Equal(MessageTypes.Event, message.MessageType);
            Assert.Equal(5, message.SourceID);
            Assert.Equal("temperature 21", message.Message);

            // Only the first ':' ends the sender, so an event's text may hold more.
            Assert.True(_net.Gateway.SendEvent(5, "time 12:30"));
            Assert.Equal("time 12:30", Next(_net.FlowNode.Events, m => m.Message.StartsWith("time")).Message);
        }

        [Fact]
        public void RecordEventArrivesAsTheNodesRecordType()
        {
            // Count 42 is the value Next uses to pick out this record from others in the queue.
            string hex = new TestFlowNode.Sample { On = true, Count = 42, Name = "door" }.ToHex();
            Assert.True(_net.Gateway.SendRecord(5, 2, hex));

            var sample = Assert.IsType<TestFlowNode.Sample>(Next(_net.FlowNode.Records, r => ((TestFlowNode.Sample)r).Count == 42));
            Assert.True(sample.On);
            Assert.Equal("door", sample.Name);
        }

        [Fact]
        public void SubmitRecordWaitsForTheGatewaysAcknowledgement()
        {
            var sample = new TestFlowNode.Sample { On = true, Count = 7, Name = "lamp" };
            _net.FlowNode.Send(sample);

            // Send returns only after the gateway has stored the hex under node 5, so the value
            // can be read back at once.
            Assert.Equal(sample.ToHex(), _net.Gateway[5].Records[2]);
        }

        [Fact]
        public void SubmitRecordOfTypeWaitsForTheNodesRecord()
        {
            _net.Gateway.SetReply(5, 2, 2);

            // Ask sends the record and returns the node's reply decoded as the requested record
            // type, carrying the same Count and Name.
            var answer = _net.FlowNode.Ask<TestFlowNode.Sample>(new TestFlowNode.Sample { Count = 99, Name = "echo" });

            Assert.Equal(99u, answer.Count);
            Assert.Equal("echo", answer.Name);
        }

        [Fact]
        public void BulkRequestIsDecodedWithAllItsLines()
        {
            NetworkMessage network = _net.FlowNode.Bulk("@12 network");

            Assert.Equal(MessageTypes.Response, network.MessageType);
            Assert.Equal("network", network.CommandName);
            // BulkMessage keeps every line of the bulk reply in order, including the lines that
            // are not node entries.
            Assert.Equal(new[] { "2", "(5) flowtest", "(7) thermo", "2" }, network.BulkMessage);
        }

        [Fact]
        public void RequestWithoutAnswerEndsInTheChannelTimeout()
        {
            int timeout = _net.Channel.ChannelTimeout;
            // The timeout is shortened for node 99, which has no answer, and restored in finally
            // so the other tests on the shared fixture keep the original value.
            _net.Channel.ChannelTimeout = 300;
            try
            {
                Assert.Throws<TimeoutException>(() => _net.Channel.SubmitRequest("@99 typeid", new DefaultSingleLineRecognizer()));
            }
            finally
            {
                _net.Channel.ChannelTimeout = timeout;
            }

            // The channel is idle again after the timeout.
            Assert.Equal("[5:typeid] flowtest", _net.Channel.SubmitRequest("@5 typeid", new DefaultSingleLineRecognizer()));
        }
    }

    public class ChannelTests
    {
        [Fact]
        public void RequestWhoseWriteFailsLeavesTheChannelIdle()
        {
            // This test builds its own line and gateway because it uses a channel that is not yet
            // open, which the shared fixture cannot provide.
            using (var line = new PtyPair())
            using (var gateway = new Gateway(line.Far, 12, "gateway"))
            using (var channel = new SerialPortChannel(line.Near))
            {
                gateway.AddNode(5, "flowtest");
                gateway.Start();

                // The port is not open yet, so writing either kind of request throws.
                Assert.Throws<InvalidOperationException>(() => channel.SubmitRequest("@5 typeid", new DefaultSingleLineRecognizer()));
                Assert.Throws<InvalidOperationException>(() => channel.SubmitRequest("@12 network", new DefaultBulkResponseRecognizer()));

                channel.Open();
                Assert.Equal("[5:typeid] flowtest", channel.SubmitRequest("@5 typeid", new DefaultSingleLineRecognizer()));
                // The bulk recognizer returns the reply's lines; the network request gives three
                // of them here.
                Assert.Equal(3, channel.SubmitRequest("@12 network", new DefaultBulkResponseRecognizer()).Count);
            }
        }
    }

    public class HardwareFinderTests
    {
        [Fact]
        public void FindsThePortWithTheGatewayAndNotAnEmptyOne()
        {
            using (var empty = new PtyPair())
            using (var line = new PtyPair())
            using (var gateway = new Gateway(line.Far, 12, "gateway"))
            {
                gateway.Start();

                // The empty pair is listed first, so the finder must skip a port that never
                // answers and return the one with the gateway.
                string found = new HardwareFinder().FindConntectedHardware(new[] { empty.Near, line.Near });

                Assert.Equal(line.Near, found);
            }
        }
    }
}

/*
 * Defines a Flow node type for tests that keeps everything it receives. Events and records land in
 * blocking collections that a test can wait on. Thin public wrappers expose the base class's
 * protected gateway ID, bulk request and record submission. The nested Sample record fixes its
 * field order by position.
 */
using System.Collections.Concurrent;
using LanraDex.API.Messaging.Recognizers;
using LanraDex.SDK;
using LanraDex.SDK.Nodes.Flow;

namespace LanraDex.Tests
{
    /// <summary>
    /// A Flow node type as an application registers it; it keeps what it receives.
    /// </summary>
    [TypeId("flowtest")]
    public class TestFlowNode : FlowBaseNode
    {
        [RecordId(2)]
        public class Sample : FlowRecordBase
        {
            [RecordPos(0)] public bool On;
            [RecordPos(1)] public uint Count;
            [RecordPos(2), StringLength(5)] public string Name;
        }

        /// <summary>
        /// Blocking collections let a test block on Take until one of the handlers below adds an
        /// item.
        /// </summary>
        public readonly BlockingCollection<NetworkMessage> Events = new BlockingCollection<NetworkMessage>();
        public readonly BlockingCollection<FlowRecordBase> Records = new BlockingCollection<FlowRecordBase>();

        public int Gateway
        {
            get { return GatewayID; }
        }

        public NetworkMessage Bulk(string request)
        {
            return SubmitRequest(request, new DefaultBulkResponseRecognizer());
        }

        public void Send(FlowRecordBase record)
        {
            SubmitRecord(record);
        }

        public T Ask<T>(FlowRecordBase record) where T : FlowRecordBase
        {
            return SubmitRecord<T>(record);
        }

        protected override void OnEventReceived(NetworkMessage response, ProcessedEventArgs e)
        {
            Events.Add(response);
            base.OnEventReceived(response, e);
        }

        protected override void OnRecordReceived(FlowRecordBase record, ProcessedEventArgs e)
        {
            Records.Add(record);
            // Marks the record as handled and, unlike OnEventReceived, does not call the base
            // handler.
            e.Processed = true;
        }
    }
}

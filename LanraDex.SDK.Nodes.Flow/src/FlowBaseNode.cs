/*
 * Sends and receives typed records over the node's communication channel as text lines of the form
 * "record <node> <recordId> <hex>". Incoming events that start with "record " are matched to a
 * record class nested in the concrete node by its RecordId attribute. Each match is built by
 * reflection, decoded with FromHex and passed to the OnRecordReceived hook. Outgoing records are
 * encoded with ToHex and submitted with a RecordSubmitRecognizer, which decides which response
 * line answers the request.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using LanraDex.API.Messaging.Recognizers;
using LanraDex.SDK;
using System.Diagnostics.CodeAnalysis;

namespace LanraDex.SDK.Nodes.Flow
{
	/// <summary>
	/// Thrown by the reflection code when a record type or field lacks an attribute the encoding
	/// needs; the message names the member and the attribute.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	public class MandatoryAttributeMissungException : Exception
	{
		public MandatoryAttributeMissungException(string s, string obj)
			: base(string.Format("On {0} the mandatory attribute [{1}] is missing.", obj, s))
		{
		}
	}

	/// <summary>
	/// Fixed character count of a string field in the hex encoding; values are truncated or
	/// space-padded to it.
	/// </summary>
	public class StringLengthAttribute : Attribute
	{
		readonly int length;

		public StringLengthAttribute(int length)
		{
			this.length = length;
		}

		public int Length { get { return length; } }
	}

	/// <summary>
	/// Numeric record type written into requests, and used to pick the nested class for an incoming
	/// record.
	/// </summary>
	public class RecordIdAttribute : Attribute
	{
		readonly int id;

		public RecordIdAttribute(int id)
		{
			this.id = id;
		}

		public int Id { get { return id; } }

	}

	/// <summary>
	/// Decides by prefix alone whether a response line answers a request; the request text is never
	/// consulted.
	/// </summary>
	internal class RecordSubmitRecognizer : ISingleLineRecognizer
	{
		private RecognizerTypes _recognizerType;
		private int _nodeID;
		private int _recordTypeId;

		public RecordSubmitRecognizer(RecognizerTypes recognizerType, int nodeID, int recordTypeId)
		{
            _recognizerType = recognizerType;
			_nodeID = nodeID;
			_recordTypeId = recordTypeId;
		}

		/// <summary>
		/// Record type 0 only matters for WaitForRecord.
		/// </summary>
		public RecordSubmitRecognizer(RecognizerTypes recognizerType, int nodeID)
			: this(recognizerType, nodeID, 0)
		{
		}

		public bool IsAnswerOnRequest(string request, string response)
		{
			switch (_recognizerType)
			{
				case RecognizerTypes.WaitForRecord:
                    // With node 5 and record type 3, this matches lines starting "[5:!] record 3
                    // ".
                    return response.StartsWith(String.Format("[{0}:!] record {1} ", _nodeID, _recordTypeId));
				case RecognizerTypes.WaitForOK:
					return response.StartsWith(String.Format("[{0}:record] ", _nodeID));
				default:
					return false;
			}
		}

		public enum RecognizerTypes
		{
			WaitForRecord,
			WaitForOK
		}
	}
	
	[TypeId("tralala")]
	public class FlowBaseNode : Node
	{
		public FlowBaseNode()
			: base()
		{
		}

		protected override void OnEventReceived(NetworkMessage response, ProcessedEventArgs e)
		{
			base.OnEventReceived(response, e);
			// If the base class already handled the event, it is not parsed as a record.
			if (e.Processed) return;

			if (response.Message.StartsWith("record "))
            {
                // For "record 3 0100", Parts[1] is the record id 3 and Parts[2] is the payload
                // "0100".
                string[] Parts = response.Message.Split(' ');
                FlowRecordBase Rec = CreateRecord(Convert.ToInt32(Parts[1]));
                // An id with no matching nested class leaves the event unprocessed.
                if (Rec == null) return;
                Rec.FromHex(Parts[2]);
                e.Processed = this.ReceiveRecord(Rec);
            }
		}

		protected void SubmitRecord(FlowRecordBase record)
		{
			string request = String.Format("record {0} {1} {2}", this.NodeID, record.GetRecordId(), record.ToHex());
			// Waits only for an acknowledgement line; its content is not read.
			CommunicationChannel.SubmitRequest(request, new RecordSubmitRecognizer(RecordSubmitRecognizer.RecognizerTypes.WaitForOK, this.GatewayID));
		}

		protected T SubmitRecord<T>(FlowRecordBase request) 
			where T: FlowRecordBase
		{
			// T needs a public parameterless constructor; the instance is created first so its
			// RecordId can go into the recognizer.
			T response = (T)typeof(T).GetConstructor(new Type[] { }).Invoke(new object[]{});
			string request_string = String.Format("record {0} {1} {2}", this.NodeID, request.GetRecordId(), request.ToHex());
			string result = CommunicationChannel.SubmitRequest(request_string, new RecordSubmitRecognizer(RecordSubmitRecognizer.RecognizerTypes.WaitForRecord, this.NodeID, response.GetRecordId()));
			// A reply "[5:!] record 3 <hex>" splits into four parts, so the payload is at index 3.
			string[] Parts = result.Split(' ');
			response.FromHex(Parts[3]);
			
			return response;
		}

		protected virtual void OnRecordReceived(FlowRecordBase record, ProcessedEventArgs e)
		{
		}

		/// <summary>
		/// Runs the OnRecordReceived hook with Processed starting false and returns the flag; when
		/// no override sets it, a debug line is written.
		/// </summary>
		internal bool ReceiveRecord(FlowRecordBase record)
		{
			ProcessedEventArgs e = new ProcessedEventArgs();
			e.Processed = false;
			this.OnRecordReceived(record, e);
			if (e.Processed == false)
			{
				Debug.WriteLine("Flow record was not processed: " + record.GetRecordId());
			}
			return e.Processed;
		}

		protected FlowRecordBase CreateRecord(int id)
		{
			// Only types nested in the runtime node class are searched, and the first subclass
			// with a matching RecordId wins.
			Type[] NestedTypes = this.GetType().GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic);
			foreach (Type t in NestedTypes)
			{
				if (t.IsSubclassOf(typeof(FlowRecordBase)))
				{
					RecordIdAttribute attr = t.GetCustomAttributes(typeof(RecordIdAttribute), true).FirstOrDefault() as RecordIdAttribute;
					if (id == attr.Id)
					{
						return (FlowRecordBase)t.GetConstructor(new Type[] { }).Invoke(new object[] { });
					}
				}
			}
			return null;
		}
	}
}

/*
 * Base class for every device the network manager discovers: the manager creates it through its
 * parameterless constructor, then calls Initialize, and later forwards asynchronous events to
 * ReceiveEvent. Subclasses react by overriding OnInitalize, OnEventReceived and OnMessageReceived,
 * and talk to their device through SubmitRequest, which goes over the manager's shared channel.
 * Until Initialize has run, the members backed by the manager have no manager to read from.
 */
namespace LanraDex.SDK.Nodes
{
	using System;
	using System.Diagnostics;
	using System.Threading;

	using LanraDex.API.Messaging.Channels;
	using LanraDex.API.Messaging.Recognizers;
	using LanraDex.SDK.Support;

	/// <summary>
	/// Represents a node in the LanraDex network.
	/// </summary>
	public class Node
	{
		#region Private Members

		private NetworkManager _networkManager;
		private Int32 _nodeID;
		private String _typeId;
		private Object _tag;

		public Version ApplicationVersion;
		public Version ApiVersion;
		public String ApplicationName;

		#endregion

		#region Protected Methods

		protected virtual void OnMessageReceived(NetworkMessage response, ProcessedEventArgs e)
		{
		}

		internal void ReceiveMessage(NetworkMessage response)
		{
			ProcessedEventArgs e = new ProcessedEventArgs();
			e.Processed = false;

			OnMessageReceived(response, e);

			if (!e.Processed)
			{
				System.Diagnostics.Debug.WriteLine(String.Format("Unrecognized message was not processed by node [{0}]: {1}", NodeID, response.Message));
			}
		}

		protected virtual void OnEventReceived(NetworkMessage response, ProcessedEventArgs e)
		{
		}

		/// <summary>
		/// A handler marks the event handled by setting Processed; otherwise the event only goes to
		/// the debug output.
		/// </summary>
		internal void ReceiveEvent(NetworkMessage response)
		{
			ProcessedEventArgs e = new ProcessedEventArgs();
			e.Processed = false;
			
			OnEventReceived(response, e);

			if (!e.Processed)
			{
				Debug.WriteLine("LanraDex event was not processed: " + response.Message + " (thread " + Thread.CurrentThread.GetHashCode() + ")");
			}
		}

		protected NetworkManager NetworkManager
		{
			get { return _networkManager; }
		}

		protected Channel CommunicationChannel
		{
			get { return _networkManager.Channel; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Kept parameterless because the manager builds nodes with Activator.CreateInstance, so
		/// registered subclasses need one as well.
		/// </summary>
		public Node()
		{
		}

		/// <summary>
		/// The fields are set before OnInitalize so that an override can already use NodeID, TypeID
		/// and the channel.
		/// </summary>
		internal void Initialize(NetworkManager networkManager, Int32 nodeID, String typeID)
		{
			_nodeID = nodeID;
			_typeId = typeID;
			_networkManager = networkManager;

			OnInitalize();
		}

		protected virtual void OnInitalize()
		{
		}

		protected Int32 GatewayID
		{
			get { return _networkManager.GatewayID; }
		}

		public Int32 NodeID
		{
			get { return _nodeID; }
			protected set { _nodeID = value; }
		}

		public String TypeID
		{
			get { return _typeId; }
			protected set { _typeId = value; }
		}

		public Object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		protected NetworkMessage SubmitRequest(String request, ISingleLineRecognizer recognizer)
		{
			String response = _networkManager.Channel.SubmitRequest(String.Format("@{0} {1}", NodeID, request), recognizer);

			NetworkMessage nmsg = MessageDecoder.DecodeMessage(response);

			return nmsg;
		}

		/// <summary>
		/// Unlike the single-line overload, the request is sent without a node prefix.
		/// </summary>
		protected NetworkMessage SubmitRequest(String request, IBulkResponseRecognizer recognizer)
		{
			var response = _networkManager.Channel.SubmitRequest(request, recognizer);

			NetworkMessage nmsg = MessageDecoder.DecodeMessage(response);

			return nmsg;
		}

		#endregion
	}
}

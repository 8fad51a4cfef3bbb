// Stand-in for ExitGames.Client.Photon (Photon client library): PhotonPeer, IPhotonPeerListener,
// OperationResponse, EventData, StatusCode, DebugLevel. No network: Connect/Disconnect are reported to the
// listener on the next Service(); OpCustom prints each operation and keeps it in SentOperations; the
// server's answers are queued from outside (host, tests) with QueueResponse/QueueEvent and handed to the
// listener by the next Service(), on the game loop, in the order they were queued.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ExitGames.Client.Photon
{
	public enum DebugLevel : byte { OFF = 0, ERROR = 1, WARNING = 2, INFO = 3, ALL = 5 }

	public enum StatusCode
	{
		Connect = 1024, Disconnect = 1025, TimeoutDisconnect = 1040,
		DisconnectByServer = 1041, DisconnectByServerUserLimit = 1042, DisconnectByServerLogic = 1043
	}

	public interface IPhotonPeerListener
	{
		void DebugReturn(DebugLevel level, string message);
		void OnOperationResponse(OperationResponse operationResponse);
		void OnStatusChanged(StatusCode statusCode);
		void OnEvent(EventData eventData);
	}

	public class OperationResponse
	{
		public byte OperationCode;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		public object this[byte key] {
			get { object v; Parameters.TryGetValue(key, out v); return v; }
			set { Parameters[key] = value; }
		}

		public override string ToString() { return "reply " + OperationCode + " " + PhotonPeer.Format(Parameters); }
	}

	public class EventData
	{
		public byte Code;
		public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

		public object this[byte key] {
			get { object v; Parameters.TryGetValue(key, out v); return v; }
			set { Parameters[key] = value; }
		}

		public override string ToString() { return "event " + Code + " " + PhotonPeer.Format(Parameters); }
	}

	/// <summary>One operation the client sent: its code and a copy of its parameters.</summary>
	public class SentOperation
	{
		public byte Code;
		public Dictionary<byte, object> Parameters;

		public override string ToString() { return "op " + Code + " " + PhotonPeer.Format(Parameters); }
	}

	public class PhotonPeer
	{
		/// <summary>Every operation sent by any peer, oldest first. Tests and the host read (and may clear) it.</summary>
		public static readonly List<SentOperation> SentOperations = new List<SentOperation>();
		// Server answers waiting for the next Service(): OperationResponse or EventData, in queued order.
		static readonly Queue<object> incoming = new Queue<object>();
		static readonly object sync = new object();

		readonly IPhotonPeerListener listener;
		readonly Queue<StatusCode> statusQueue = new Queue<StatusCode>();
		bool connected;

		public PhotonPeer(IPhotonPeerListener listener, bool useTcp)
		{
			this.listener = listener;
		}

		/// <summary>Queues the server's answer to an operation; usable before any peer exists.</summary>
		public static void QueueResponse(OperationResponse response) { lock (sync) incoming.Enqueue(response); }

		/// <summary>Queues an event pushed by the server; usable before any peer exists.</summary>
		public static void QueueEvent(EventData eventData) { lock (sync) incoming.Enqueue(eventData); }

		/// <summary>Drops queued answers and the sent list (between tests).</summary>
		public static void Reset() { lock (sync) { incoming.Clear(); SentOperations.Clear(); } }

		public bool Connect(string serverAddress, string appName)
		{
			Console.WriteLine("[photon] connect " + serverAddress + " " + appName);
			statusQueue.Enqueue(StatusCode.Connect);
			return true;
		}

		public void Disconnect()
		{
			Console.WriteLine("[photon] disconnect");
			statusQueue.Enqueue(StatusCode.Disconnect);
		}

		/// <summary>
		/// Reports pending status changes, then, while connected, hands every queued answer to the listener.
		/// </summary>
		public void Service()
		{
			while (statusQueue.Count > 0) {
				StatusCode code = statusQueue.Dequeue();
				connected = code == StatusCode.Connect;
				listener.OnStatusChanged(code);
			}
			while (connected) {
				object next;
				lock (sync) {
					if (incoming.Count == 0) break;
					next = incoming.Dequeue();
				}
				Console.WriteLine("[photon] " + next);
				OperationResponse response = next as OperationResponse;
				if (response != null) listener.OnOperationResponse(response);
				else listener.OnEvent((EventData)next);
			}
		}

		/// <summary>As Photon: an operation is sent only while connected; otherwise it is dropped and false returned.</summary>
		public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
		{
			return OpCustom(customOpCode, customOpParameters, sendReliable, 0);
		}

		public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId)
		{
			SentOperation op = new SentOperation();
			op.Code = customOpCode;
			op.Parameters = customOpParameters == null ? new Dictionary<byte, object>() : new Dictionary<byte, object>(customOpParameters);
			if (!connected) {
				Console.WriteLine("[photon] not connected, dropped " + op);
				listener.DebugReturn(DebugLevel.ERROR, "Cannot send op " + customOpCode + ": not connected.");
				return false;
			}
			Console.WriteLine("[photon] " + op);
			lock (sync) SentOperations.Add(op);
			return true;
		}

		/// <summary>One-line text of a value: dictionaries as {k=v, ...}, byte[] by length, other lists as [a, b].</summary>
		public static string Format(object value)
		{
			if (value == null) return "null";
			string text = value as string;
			if (text != null) return text.Length > 80 ? text.Substring(0, 80).Replace('\n', ' ') + "…(" + text.Length + " chars)" : text;
			byte[] bytes = value as byte[];
			if (bytes != null) return "byte[" + bytes.Length + "]";
			StringBuilder sb = new StringBuilder();
			IDictionary dict = value as IDictionary;
			if (dict != null) {
				sb.Append('{');
				foreach (DictionaryEntry e in dict) {
					if (sb.Length > 1) sb.Append(", ");
					sb.Append(Format(e.Key)).Append('=').Append(Format(e.Value));
				}
				return sb.Append('}').ToString();
			}
			IEnumerable list = value as IEnumerable;
			if (list != null) {
				sb.Append('[');
				foreach (object o in list) {
					if (sb.Length > 1) sb.Append(", ");
					sb.Append(Format(o));
				}
				return sb.Append(']').ToString();
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}

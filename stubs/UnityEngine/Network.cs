// Stand-in for Unity's legacy networking (Network, NetworkView, NetworkPlayer, RPC). No other peer
// exists here: an RPC that includes this peer runs at once on the view's GameObject, and every call is
// recorded for the peers that are not here. The host plays the other peers: it sends OnPlayerConnected
// and delivers their RPCs by calling the methods.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum NetworkConnectionError { NoError }

	public struct NetworkPlayer
	{
		int id;
		public NetworkPlayer(int id) { this.id = id; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.id == b.id; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return id.ToString(); }
	}

	public struct NetworkViewID { }

	public struct NetworkMessageInfo
	{
		public double timestamp;
	}

	/// <summary>One recorded RPC: its name, its target (an RPCMode or a NetworkPlayer) and its arguments.</summary>
	public class RPCCall
	{
		public string name;
		public object target;
		public object[] args;
		public NetworkPlayer sender;
	}

	public class NetworkView : Behaviour
	{
		public bool isMine = true;
		internal NetworkPlayer owner;

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			Send(name, mode, args, mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer));
		}

		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			Send(name, target, args, target == Network.player);
		}

		void Send(string name, object target, object[] args, bool here)
		{
			RPCCall call = new RPCCall { name = name, target = target, args = args, sender = Network.player };
			Network.Sent.Add(call);
			if (Equals(target, RPCMode.AllBuffered) || Equals(target, RPCMode.OthersBuffered)) Network.Buffered.Add(call);
			if (!here) return;
			foreach (Component c in gameObject.GetComponents(typeof(MonoBehaviour)))
			{
				MethodInfo m = Loop.Find(c.GetType(), name);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				List<object> given = new List<object>(args);
				if (ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo))
					given.Add(new NetworkMessageInfo { timestamp = Network.time });
				Loop.Invoke(c, m, given.ToArray());
				return;
			}
			Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
		}
	}

	public static class Network
	{
		public static bool isServer, isClient;
		public static NetworkPlayer player;
		/// <summary>Every RPC sent from this peer, in order.</summary>
		public static readonly List<RPCCall> Sent = new List<RPCCall>();
		/// <summary>The buffered RPCs a peer joining now would get.</summary>
		public static readonly List<RPCCall> Buffered = new List<RPCCall>();
		public static readonly List<NetworkPlayer> Closed = new List<NetworkPlayer>();
		static List<GameObject> instantiated = new List<GameObject>();

		/// <summary>The unscaled clock, in seconds.</summary>
		public static double time { get { return Loop.clock; } }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			isServer = true;
			isClient = false;
			player = new NetworkPlayer(0);
			return NetworkConnectionError.NoError;
		}

		/// <summary>Joins as a client; the host may set Network.player to the number the server gave.</summary>
		public static NetworkConnectionError Connect(string host, int remotePort)
		{
			isServer = false;
			isClient = true;
			player = new NetworkPlayer(1);
			return NetworkConnectionError.NoError;
		}

		/// <summary>Instantiates for every peer; this peer's copy is its own.</summary>
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			Object copy = Object.Instantiate(prefab, position, rotation);
			GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
			foreach (NetworkView v in go.GetComponentsInChildren(typeof(NetworkView), true))
			{
				v.isMine = true;
				v.owner = player;
			}
			instantiated.Add(go);
			return copy;
		}

		public static void Destroy(GameObject go) { Object.Destroy(go); }

		public static void DestroyPlayerObjects(NetworkPlayer p)
		{
			foreach (GameObject go in instantiated)
				if (go && go.networkView != null && go.networkView.owner == p) Object.Destroy(go);
		}

		/// <summary>Drops the buffered RPCs this player sent.</summary>
		public static void RemoveRPCs(NetworkPlayer p)
		{
			Buffered.RemoveAll(c => c.sender == p);
		}

		public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification) { Closed.Add(target); }

		internal static void Reset()
		{
			isServer = isClient = false;
			player = new NetworkPlayer(0);
			Sent.Clear();
			Buffered.Clear();
			Closed.Clear();
			instantiated.Clear();
		}
	}
}

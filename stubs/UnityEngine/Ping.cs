// Stand-in for UnityEngine.Ping (Unity engine): a real ICMP echo to the address. It is sent when the Ping is
// made and waited for there (up to one second), so isDone is already settled when the game first polls it and
// runs repeat whatever the game-time step.
namespace UnityEngine
{
	public sealed class Ping
	{
		public readonly bool isDone;

		public Ping(string address)
		{
			try { isDone = new System.Net.NetworkInformation.Ping().Send(address, 1000).Status == System.Net.NetworkInformation.IPStatus.Success; }
			catch (System.Exception) { isDone = false; }
		}
	}
}

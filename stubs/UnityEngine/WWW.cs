// Stand-in for UnityEngine.WWW (Unity engine): there is no network here, so a request is finished at once,
// with no text and an error saying so.
namespace UnityEngine
{
	public sealed class WWW
	{
		public readonly string url;
		public WWW(string url) { this.url = url; Debug.Log("[engine] WWW " + url + " (no network)"); }
		public bool isDone { get { return true; } }
		public string text { get { return string.Empty; } }
		public byte[] bytes { get { return new byte[0]; } }
		public string error { get { return "no network"; } }
	}
}

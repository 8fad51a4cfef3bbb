// Stand-in for UnityEngine.WWW (Unity engine): there is no network here, so a request is finished at once,
// with no text.
namespace UnityEngine
{
	public sealed class WWW
	{
		public readonly string url;
		public WWW(string url) { this.url = url; Debug.Log("[engine] WWW " + url + " (no network)"); }
		public string text { get { return string.Empty; } }
	}
}

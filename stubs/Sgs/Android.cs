// Stand-in for the sgs.Android plugin's namespace: the game imports it but calls nothing in it.
namespace sgs.Android
{
	internal static class NamespaceMarker { }
}

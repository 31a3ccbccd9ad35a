// Stand-in for the WellFired library's namespace: the game imports it but calls nothing in it.
namespace WellFired
{
	internal static class NamespaceMarker { }
}

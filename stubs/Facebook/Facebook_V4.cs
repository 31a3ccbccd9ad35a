// Stand-in for the Facebook plugin's namespace (Belsatix.Facebook_V4): the game imports it but calls nothing in it.
namespace Belsatix.Facebook_V4
{
	internal static class NamespaceMarker { }
}

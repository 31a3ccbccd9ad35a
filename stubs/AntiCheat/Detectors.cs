// Stand-in for the Anti-Cheat Toolkit's root namespace (the game imports it; its cheat detectors never fire here).
namespace CodeStage.AntiCheat
{
	internal static class NamespaceMarker { }
}

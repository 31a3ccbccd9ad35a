// Stand-in for the Unity engine's GUIText (the engine is not rebuilt): it keeps its text.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = "";
	}
}

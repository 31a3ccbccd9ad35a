// Stand-in for the Unity engine's UI, EventSystems and Rendering namespaces (the engine is not
// rebuilt): the game imports them but uses none of their members, so one plain type each keeps
// those imports valid.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

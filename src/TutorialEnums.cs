/// <summary>
/// Tutorial numbers (TutorialMgr.tutorials index) named by the screens that check them.
/// </summary>
public enum TUTORIAL_PLAYINFO
{
	ROAD_SCROLL = 0,		// the first fishing: the road starts at the first stage
	ROADMARK_INFO = 10,		// the route to the next stage
}

public enum TutorialFunction
{
	GOTCHA = 4,
}

namespace CSharp_TutorialLib
{
	public static class CONSTANTS
	{
		public enum TUTORIAL_CATEGORY
		{
			RIVAL_INTRO_SKIP = 16,
		}

		/// <summary>
		/// Reward popup icon index (0 coin, 1 bucks, 7 energy, 11 token).
		/// </summary>
		public enum POPUP_ICON
		{
			POPUP_ICON_TOKEN = 11,
		}
	}
}

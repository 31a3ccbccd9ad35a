/// <summary>
/// Customer-question helper; only its language ids are used (they follow GlobalData.language).
/// </summary>
public class QuestionMgr
{
	public enum eLanguage
	{
		KR = 0,
	}
}

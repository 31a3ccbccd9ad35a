/// <summary>
/// Daily attendance reply: newMail is 1 when today's reward was just sent, conCount the number of
/// consecutive days.
/// </summary>
public class Result_4012 : Result_JsonBase
{
	public int newMail;
	public int conCount;
}

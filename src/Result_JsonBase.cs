/// <summary>
/// Base of every server reply: ret is the result code the handlers test (1 is success in most
/// replies). Also read on its own when only the code matters.
/// </summary>
public class Result_JsonBase
{
	public int ret;
}

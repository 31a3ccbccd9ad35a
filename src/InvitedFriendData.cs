/// <summary>
/// Holds an invited friend's ID and the time it is removed.
/// </summary>
public class InvitedFriendData
{
	//친구 아이디
	public string friendID;
	
	//삭제 시간
	public long delTime;
}

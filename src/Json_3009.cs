/// <summary>
/// Carries the target user index, and type 1 if FriendID.isAccept is set, otherwise 2.
/// </summary>
public class Json_3009 : UnityJsonDataHeader
{
    public int fuserIndex;
    public int type;
    public Json_3009()
    {
        fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;

        type = FriendID.isAccept ? 1 : 2;
    }

}

/*
 * Plain data record for one invitable friend, without methods.
 */
using UnityEngine;


public class InvitableFriends
{


	public string name;
	public string InviteToken;
	public string Pic_Url;
	public bool	isInvite;
	public Texture Facebook_profile;

}

/*
 * Plain holder for a friend's social user id, social type number and profile image URL.
 */
using UnityEngine;

public class FriendsData{

    public string profileURL = "";
    
    public FriendsData(string userid, int sotype, string profile_url)
    {
        so_userid = userid;
        soType = sotype;
        profileURL = profile_url;
    }
    public string so_userid { get; set; }
    public int soType { get; set; }
}

/*
 * Empty subclass of the NGUI UIWrapContent, adding no behaviour.
 */
using UnityEngine;

public class FriendWrapContent : UIWrapContent
{

}

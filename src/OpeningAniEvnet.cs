/*
 * Passes an animation's finish event on to Title, when present.
 */
using UnityEngine;

public class OpeningAniEvnet : MonoBehaviour
{
    public void OnFinishAni()
    {
        if (Title.Instance != null)
        {
            Title.Instance.FinishTitleAni();
        }
    }
}

/*
 * Groups the inspector-assigned widgets for the rod and line panels, so each panel's name, stars,
 * level, stat labels and item anchor travel as one serializable field.
 */
using UnityEngine;


[System.Serializable]
public class EquipRodGrp
{
    public GameObject root;
    public UILabel labName;

    /// <summary>
    /// One sprite per star slot, in display order.
    /// </summary>
    public UISprite[] sprStar;
    public UILabel labLevelTxt;

    public UILabel labMaxLvValue;
    public UILabel labCurLvValue;

    public UILabel labMaxStrValue;
    public UILabel labCurStrValue;

    public Transform trans_itemPos;
}


[System.Serializable]
public class EquipLineGrp
{
    public GameObject root;
    public UILabel labName;

    public UISprite[] sprStar;
    public UILabel labLevelTxt;

    public UILabel labMaxLvValue;
    public UILabel labCurLvValue;

    public UILabel labMaxTenValue;
    public UILabel labCurTenValue;

    public Transform trans_itemPos;
}

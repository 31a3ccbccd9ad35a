/*
 * Serializable holders of scene references and step data for the tutorial, so each group shows as
 * a nested block in the Unity Inspector. They hold fields only, with no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class TUTO_FEVER_GAUGE
{
    public GameObject goInfo1;
    public GameObject goInfo2;
    public VFX_SetTheHook_GaugeGet[] GaugeGet;
    public GameObject[] goPoint;
    public GameObject[] goPointSprite;
    public UISprite sprTensionGauge;
    public UISlider sprFeverGauge;
    public GameObject goFeverFullEff;
}

[Serializable]
public class TUTO_FISH_SELL
{
    public Transform trBtnGrp;
    public GameObject goCatchBtn;
    public UILabel labPrice;
    public UILabel labSell;
}

[Serializable]
public class TUTO_TO_AQUA_BTN
{
    public GameObject goToAquaGrp;
    public Transform trToAquaNormal;
    public Transform trToAquaEnergy;
    public UILabel labNormalTxt;
    public UILabel labEnergyTxt;
    public GameObject goEnergyCrowBtn;
    public GameObject goEnergy_circle;
    public GameObject goEnergy_hand;
}

[Serializable]
public class TUTO_CRAZY
{
    public GameObject goCrazyGauge;
    public GameObject goCrazyBlcck;
    public UISprite sprCrazyGauge_20;
    public UISprite sprCrazyGauge_21;
}

[Serializable]
public class TUTO_Action
{
    /// <summary>
    /// One tutorial step. These four integers are plain data here and are read elsewhere.
    /// </summary>
    public int action;
    public int bg_kind;
    public int dialogue_num;
    public int next_num;
}

[Serializable]
public class TUTO_DATA
{
    /// <summary>
    /// Pairs an end flag with the array of steps that make up one tutorial sequence.
    /// </summary>
    public bool bIsEnd;
    public TUTO_Action[] step_data;
}

[Serializable]
public class TensionWaring_Grp
{
    public GameObject goWaringWindow;
    public GameObject goWaringArrow;
    public UILabel labWaring;
}

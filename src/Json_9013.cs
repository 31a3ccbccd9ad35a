/*
 * Ranking request; the constructor copies the popup's rankingType, so TimeAttackPopup.Instance
 * must exist.
 */
using UnityEngine;

public class Json_9013 : UnityJsonDataHeader {

	public Json_9013() {
                type = TimeAttackPopup.Instance.rankingType;
    }

	public int type { get; set;}
}

/*
 * Hides the first child while this object's world Y lies outside the band set by two marker
 * transforms, and shows the child again inside the band.
 */
using UnityEngine;

public class CheckRoadPatternView : MonoBehaviour 
{
    public GameObject Container;

    public Transform trUp;
    public Transform trDown;

    bool m_bCheck;
    float m_fDownY;
    float m_fUpY;

	// Use this for initialization
	void OnEnable () 
    {
        Container = transform.GetChild(0).gameObject;

        m_bCheck = true;

        // Marker heights are sampled once per enable, so markers that move later are not tracked
        // until the next OnEnable.
        m_fUpY = trUp.position.y;
        m_fDownY = trDown.position.y;
	}

    void OnDisable()
    {
        // The child is restored on disable so it does not start hidden next time.
        Container.SetActive(true);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (m_bCheck)
        {
            float y = transform.position.y;

            if (y > m_fUpY || y < m_fDownY)
            {
                if (Container.activeSelf)
                    Container.SetActive(false);
            }
            else
            {
                if (!Container.activeSelf)
                    Container.SetActive(true);
            }
        }
	}
}

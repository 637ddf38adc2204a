/*
 * Animates a terrain object spawned by a terrain panel. Start parents it to m_gParent and spawns
 * its shadow with a link back to this object. Update acts only for the HPUp and Map kinds. Until
 * hit, the object bobs along local z between -localScale.x and -0.1. Once m_bHitFlg is set, it
 * sinks three times faster and loses 0.01 alpha per frame, destroying itself when alpha falls
 * below zero.
 */
using UnityEngine;

/// <summary>
/// 地形オブジェクトのスクリプト
/// </summary>
public class TerrObj : PuzzleBase
{
	public GameObject  m_gParent;              //親オブジェクト参照用    
	public GameObject  m_gShadow;              //影のオブジェクト
	public enTerrPanel m_enTerrSwitch;		   //地形パネル名
	/// <summary>
	/// Direction of the bob: true moves toward -0.1, false moves toward -localScale.x.
	/// </summary>
	public bool m_bUpFlg;

	private Vector3 m_vPos;
	private Vector3 m_vSca;

    public bool m_bHitFlg;                          //プレイヤーあたりフラグ
    public float m_fSpeed;

	private Color m_cColor;
    private int m_iTimeCnt;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		if (m_gParent != null)
		{
			this.transform.parent = m_gParent.transform;
		}
        
		m_bUpFlg = false;

        m_bHitFlg = false;
        m_iTimeCnt = 0;

		if (m_gShadow != null)
		{
			// The prefab's m_gParent is set before copying, so the new shadow starts out tied to
			// this object.
			m_gShadow.GetComponent<Shadow>().m_gParent = this.gameObject;
			Instantiate(m_gShadow);
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
        // Kinds other than HPUp and Map never move, fade or destroy themselves here.
        bool bSwitch = false;
        switch (m_enTerrSwitch)
        {
            case enTerrPanel.enTerr_HPUp:
                bSwitch = true;
                break;
            case enTerrPanel.enTerr_Map:
                bSwitch = true;
                break;
        }
        if (bSwitch)
        {
            if (m_bHitFlg)
            {
                m_iTimeCnt++;
                m_vPos = this.transform.localPosition;
                m_vPos.z -= m_fSpeed * 3.0f;
                this.transform.localPosition = m_vPos;

                m_cColor = this.gameObject.GetComponent<SpriteRenderer>().color;
                // Starting from alpha 1.0, about 100 frames pass before alpha drops below 0 and
                // the object is destroyed.
                m_cColor.a -= 0.01f;//すんごく少しずつ減らす
                this.gameObject.GetComponent<SpriteRenderer>().color = m_cColor;

                if (m_cColor.a < 0.0f)
                {
                    Destroy(this.gameObject);
                }

            }
            else
            {
                m_vPos = this.transform.localPosition;

                if (m_bUpFlg)
                {
                    m_vPos.z += m_fSpeed;
                    // Example: with scale x 0.5 and speed 0.01, z falls past -0.5, turns, and
                    // rises past -0.1 before falling again.
                    if (m_vPos.z > -0.1f)
                    {
                        m_bUpFlg = false;
                    }
                }
                else
                {
                    m_vPos.z -= m_fSpeed;
                    if (m_vPos.z < -this.transform.localScale.x)
                    {
                        m_bUpFlg = true;
                    }
                }

                this.transform.localPosition = m_vPos;
            }
        }
	}
}

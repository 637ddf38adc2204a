/*
 * Shows and hides the terrain kind hidden under one panel. Each frame it pins z to -0.499 and
 * parents itself to m_GObjParent. It then acts on m_iActSwitch. Value 1 applies the kind's
 * material and spawns one terrain object, which parents itself here. Values 0 and 2 restore the
 * normal material and destroy children that are not hit. SetResetFlg starts a 60-frame reset that
 * flags every child as hit, so TerrObj fades it, and then turns the panel Normal.
 */
using UnityEngine;

/// <summary>
/// 地形パネルのスクリプト
/// </summary>
public class TerrPanel : PuzzleBase
{
	//=============================================
	//クラス内での状態遷移定数
	//=============================================
	enum MaterialName
	{
		/// <summary>
		/// Order must match m_Materials. These indices differ from enTerrPanel: enMate_HPUp is 2,
		/// while enTerr_HPUp is 3.
		/// </summary>
		enMate_Normal,
		enMate_Wall,
		enMate_HPUp,
		enMate_Blow,
		enMate_Map,
	}
	private bool m_bResetFlg;
	private bool m_bObjShowFlg;
	/// <summary>
	/// Frame counter for the reset, which ends at 60.
	/// </summary>
	private int m_iTimeCnt;
	private Vector3 m_vScale;
	
	public int m_iActSwitch;        //行動状態
	public int m_iPanelNum;			//このパネルの番号
	public enTerrPanel m_enTerrSwitch;
	public GameObject m_GObjParent;			//親オブジェクト
    /// <summary>
    /// Indexed by enTerrPanel. Only the Wall, Map, HPUp and Blow entries are ever spawned.
    /// </summary>
    public GameObject[] m_gObj = new GameObject[(int)enTerrPanel.enTerr_Max]; //地形オブジェクトの配列
	public Material[] m_Materials;			//マテリアル

    /// <summary>
    /// Starts the reset on the next Update.
    /// </summary>
    public void SetResetFlg(bool bFlg)
    {
        m_bResetFlg = bFlg;
    }
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
        //初期化
        m_iActSwitch = 0;
        m_iTimeCnt = 0;
        m_bResetFlg = false;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		//欺瞞
		Vector3 p = this.transform.position;
		// Just off Panel's -0.5, so the two panel kinds do not share a depth.
		p.z = -0.499f;
		this.transform.position = p;
		
		//親子関係をひっつける
		this.transform.parent = m_GObjParent.transform;

        if (m_bResetFlg)
        {
            m_iTimeCnt++;
            foreach (Transform child in this.transform)
            {
                // Every child must have a TerrObj. The flag is set on every frame of the reset.
                child.GetComponent<TerrObj>().m_bHitFlg = true;
            }
            if (m_iTimeCnt >= 60)
            {
                // After 60 frames, about one second at 60 fps, the panel becomes Normal, so a
                // later reveal spawns nothing.
                m_enTerrSwitch = enTerrPanel.enTerr_Normal;
                m_bResetFlg = false;
                m_iTimeCnt = 0;
            }
        }
		//行動切り替え関数を呼ぶ
		switch (m_iActSwitch)
        {
			case 0:
			    // Assigned unconditionally on every frame, unlike TerrainSwitch, which compares
			    // first.
			    GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Normal];
                m_bObjShowFlg = false;
				
                break;
			
			case 1:
			    //選択状態
			    TerrainSwitch();
                m_bObjShowFlg = true;
				
			    break;
			
			case 2:
			    //決定状態
			    GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Normal];
                m_bObjShowFlg = false;
			    break;
        }

        if (m_bObjShowFlg == true)
        {
			//地形オブジェクトの作成処理
			bool bSwitch = false;
			switch (m_enTerrSwitch)
			{
				case enTerrPanel.enTerr_Wall:
					// Wall objects get 5% of the panel's x scale on all axes. For example, a panel
					// scale of 2 gives 0.1. The other kinds copy the panel's scale.
					float fScaChange = 0.05f;
					fScaChange *= (this.transform.localScale.x);
					m_vScale = new Vector3(fScaChange,fScaChange,fScaChange);
					bSwitch = true;
					break;
				case enTerrPanel.enTerr_Map:
					m_vScale = this.transform.localScale;
					bSwitch = true;
					break;
				case enTerrPanel.enTerr_HPUp:
					m_vScale = this.transform.localScale;
					bSwitch = true;
					break;
                case enTerrPanel.enTerr_Blow:
					m_vScale = this.transform.localScale;
					bSwitch = true;
					break;
			}

            if (bSwitch)
			{
				int iCnt = 0;
                foreach (Transform child in this.transform)
                {
				    iCnt++;
                }

				// With no children yet, exactly one object is spawned for this panel.
				if (iCnt == 0)
				{
				    // The prefab entry itself is configured before Instantiate, so the copy starts
				    // with this panel as parent, with its kind and position, and with the computed
				    // scale.
				    m_gObj[(int)m_enTerrSwitch].GetComponent<TerrObj>().m_gParent = this.gameObject;
					m_gObj[(int)m_enTerrSwitch].GetComponent<TerrObj>().m_enTerrSwitch = m_enTerrSwitch;
				    m_gObj[(int)m_enTerrSwitch].transform.position = this.gameObject.transform.position;
					m_gObj[(int)m_enTerrSwitch].transform.localScale = m_vScale;
				
					Instantiate(m_gObj[(int)m_enTerrSwitch]);
                    Debug.Log("オブジェクト表示");
				}
			}
        }
        else
        {
            // Hit children are kept so they can finish fading. Any other child is destroyed.
            foreach (Transform child in this.transform)
            {
                if(child.gameObject.GetComponent<TerrObj>().m_bHitFlg == false)
                {
                    Destroy(child.gameObject);
                }
            }
        }
	}
	
	//地形変化
	void TerrainSwitch()
	{
		//地形の判別をして中のオブジェクトを変更
		switch (m_enTerrSwitch)
		{
			// Each case compares sharedMaterial first, so the renderer is reassigned only when a
			// different material is in place. Kinds with no case here keep their current material.
			case enTerrPanel.enTerr_Normal:
                if (GetComponent<MeshRenderer>().sharedMaterial != m_Materials[(int)MaterialName.enMate_Normal])
                {
				    GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Normal];
                }
                break;
			
			case enTerrPanel.enTerr_Wall:
                if (GetComponent<MeshRenderer>().sharedMaterial != m_Materials[(int)MaterialName.enMate_Wall])
                {
				    GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Wall];
                }
                break;
			
			case enTerrPanel.enTerr_HPUp:
                if (GetComponent<MeshRenderer>().sharedMaterial != m_Materials[(int)MaterialName.enMate_HPUp])
                {
				    GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_HPUp];
                }
				break;
			
            case enTerrPanel.enTerr_Blow:
                if (GetComponent<MeshRenderer>().sharedMaterial != m_Materials[(int)MaterialName.enMate_Blow])
                {
				    GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Blow];
                }
				break;
			
			case enTerrPanel.enTerr_Map:
                if (GetComponent<MeshRenderer>().sharedMaterial != m_Materials[(int)MaterialName.enMate_Map])
                {
				    GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Map];
                }
				break;
		}
	}
	
}

/*
 * Sets one board panel's look each frame from its action state. Start applies the base material.
 * Update then does three things in order: it re-parents the panel under m_GObjParent, registers
 * the panel with that object's Board under m_iPanelNum, and calls ActionSwitch. ActionSwitch pins
 * the panel's depth and swaps the material to match the state. m_MName caches the material last
 * applied, so the renderer is reassigned and logged only when the state asks for a different one.
 */
using UnityEngine;

public class Panel : PuzzleBase
{
	//=============================================
	//クラス内での状態遷移定数
	//=============================================
	enum MaterialName
	{
		/// <summary>
		/// These values index m_Materials directly, so the inspector array needs at least four
		/// entries in this order.
		/// </summary>
		enMate_Panel,
		enMate_PanelPickPoss,
		enMate_PanelPick,
		enMate_Default,
	}

	public int m_iPanelNum;					//このパネルの番号
	/// <summary>
	/// ActionSwitch reads this every frame to choose the material. enAct_Decision keeps whatever
	/// material the panel already has.
	/// </summary>
	public enAction m_enActSwicth;			//このパネルの状態
	public GameObject m_GObjParent;			//親オブジェクト
	public Material[] m_Materials;			//マテリアルの配列
	
	/// <summary>
	/// Compared with the wanted material so that a state held for many frames touches the renderer
	/// only once.
	/// </summary>
	private MaterialName m_MName;
	/// <summary>
	/// Gets the p num.
	/// </summary>
	/// <returns>The p num.</returns>
	public int GetPNum()
	{
		return m_iPanelNum;
	}

	/// <summary>
	/// Gets the action.
	/// </summary>
	/// <returns>The action.</returns>
	public enAction GetAction()
	{
		return m_enActSwicth;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		//materialを指定のもので初期化
		GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Panel];
		
		//初期化
		m_MName = MaterialName.enMate_Panel;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		//親子関係をひっつける
		this.transform.parent = m_GObjParent.transform;

		//SetPanelObjSize
		m_GObjParent.GetComponent<Board>().SetPanelObj(m_iPanelNum, this.gameObject);
		//行動切り替え関数を呼ぶ
		ActionSwitch ();
	}
	
	/// <summary>
	/// Actions the switch.
	/// </summary>
	void ActionSwitch()
	{
		// Forces world z to -0.5 every frame, whatever the parent does. TerrPanel pins itself to
		// -0.499, so the two panel kinds never share a depth.
		Vector3 p = this.transform.position;
		p.z = -0.5f;
		this.transform.position = p;
		
		//スワッチでm_enActSwichの値を見て、切り替える
		switch (m_enActSwicth)
		{
		case enAction.enAct_Null:
			if (m_MName != MaterialName.enMate_Panel)
			{
				GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Panel];
				m_MName = MaterialName.enMate_Panel;
				Debug.Log(m_enActSwicth);
			}
			break;
			
		case enAction.enAct_Pick:
			if (m_MName != MaterialName.enMate_PanelPick)
			{
				GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_PanelPick];
				m_MName = MaterialName.enMate_PanelPick;
				Debug.Log(m_enActSwicth);
			}
			break;
			
		case enAction.enAct_PickPoss:
			if (m_MName != MaterialName.enMate_PanelPickPoss)
			{
				GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_PanelPickPoss];
				m_MName = MaterialName.enMate_PanelPickPoss;
				Debug.Log(m_enActSwicth);
			}
			break;
			
		// No material change here, so the previous state's material stays visible.
		case enAction.enAct_Decision:
			break;
			
		case enAction.enAct_Default:
			if (m_MName != MaterialName.enMate_Default)
			{
				GetComponent<MeshRenderer>().material = m_Materials[(int)MaterialName.enMate_Default];
				m_MName = MaterialName.enMate_Default;
				Debug.Log(m_enActSwicth);
			}
			break;
		}
	}
}

using UnityEngine;

/// <summary>
/// シーンクラスのベース
/// </summary>
public class SceneBase : MonoBehaviour
{
    /// <summary>
    /// These are only starting values. Each scene overwrites them at the top of Update, so the GUI
    /// scaling follows the current window size.
    /// </summary>
    public int m_iScreenW = Screen.width;  
	public int m_iScreenH = Screen.height; 

	public GameObject m_GObjFade; //フェードオブジェクト
	public int m_iAudioMax = 10;   //最大オーディオ数

	public AudioSource m_AS_SE;    //SE用オーディオソースコンポーネント
	public AudioSource m_AS_BGM;   //BGM用オーディオソースコンポーネント

	//共通構造体の定義
	[System.Serializable]
	public struct strBUTTON
	{
		public GUIStyle style;		//styleそのもの
		public Vector2 vPos;        //描画する位置
		public Vector2 vSize;       //ボタンのサイズ
		public string sName;        //ボタンの名前
		public bool bShow;          //ボタンの描画するかどうか
		public bool bFlg;           //ボタンことりのFlg
	}
	[System.Serializable]
	public struct strLABEL
	{
		public GUIStyle style;		//GUIStyleデータ
		public Vector2 vPos;        //描画する位置
		public Vector2 vSize;       //ボタンのサイズ
		public string sText;        //ボタンのText
		public bool bShow;          //ボタンの描画するかどうか
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
	
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
	
	}
    
	/// <summary>
	/// 2d描画ボタンのためのアイレ(てすとばんってことで)
	/// </summary>
	/// <returns><c>true</c>, if render was buttoned, <c>false</c> otherwise.</returns>
	/// <param name="u">定数の宣言は真面目にお願いいたします</param>
	public bool ButtonRender(strBUTTON Bu)
	{
		// Positions and sizes are percentages of the screen. For example, vPos.x = 10 on a
		// 1280-wide screen draws at x = 128.
		float Rw = m_iScreenW / 100.0f;
		float Rh = m_iScreenH / 100.0f;

		if(Bu.bShow)
		{
			return GUI.Button(new Rect(Bu.vPos.x * Rw,Bu.vPos.y * Rh, Bu.vSize.x * Rw, Bu.vSize.y * Rh),Bu.sName);
		}
		return false;
	}
	
	/// <summary>
	/// 2d描画ラベルのためのアイレ
	/// </summary>
	/// <returns><c>true</c>, if render was labeled, <c>false</c> otherwise.</returns>
	/// <param name="u">定数の宣言は真面目にお願いいたします</param>
    public void LabelRender(strLABEL Lu)
	{
		float Rw = m_iScreenW / 100.0f;
		float Rh = m_iScreenH / 100.0f;
		
		// GUIStyle is a class, so Wk is the same object as Lu.style. The size is scaled only for
		// drawing and restored below, so the stored size doesn't grow every frame.
		GUIStyle Wk = Lu.style;
		float Temp = Wk.fontSize;
		
		// The font scales with width only. For example, fontSize 5 on an 800-wide screen draws at
		// 40.
		Wk.fontSize = (int)(Temp * Rw);
		
		if(Lu.bShow)
		{
			GUI.Label(new Rect(Lu.vPos.x * Rw, Lu.vPos.y * Rh,Lu.vSize.x * Rw, Lu.vSize.y * Rh),Lu.sText, Wk);
		}
        Lu.style.fontSize = (int)Temp;
	}
    public void SetAudio(AudioClip AClip, bool bLoop)
	{
		// Non-looping clips play as overlapping one-shots on the SE source. Looping clips replace
		// whatever is on the BGM source.
		if (!bLoop)
		{
			m_AS_SE.PlayOneShot(AClip);
		}
		else
		{
			m_AS_BGM.clip = AClip;
			m_AS_BGM.Play();
		}
	}

}

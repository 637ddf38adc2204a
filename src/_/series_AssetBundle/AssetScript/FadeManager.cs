using UnityEngine;

/// <summary>
/// フェードマネージャー
/// 画面をfadeColorで塗りつぶしてからシーンを読み込む
/// </summary>
public class FadeManager : MonoBehaviour
{
	public static FadeManager Instance;		//シーンのフェードマネージャー

	public Color fadeColor = Color.black;	//フェードの色

	private float m_fFadeAlpha;				//フェードのアルファ値
	private float m_fInterval;				//フェードにかける秒数
	private string m_sSceneName;			//読み込むシーン名
	private bool m_bFadeFlg = false;		//フェード中フラグ

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		Instance = this;
	}

	/// <summary>
	/// 指定秒数でフェードしてからシーンを読み込む
	/// </summary>
	public void LoadLevel(string sSceneName, float fInterval)
	{
		m_sSceneName = sSceneName;
		m_fInterval = fInterval;
		m_fFadeAlpha = 0.0f;
		m_bFadeFlg = true;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		if (m_bFadeFlg)
		{
			//だんだん暗く
			m_fFadeAlpha += Time.deltaTime / m_fInterval;
			if (m_fFadeAlpha >= 1.0f)
			{
				m_fFadeAlpha = 1.0f;
				m_bFadeFlg = false;
				Application.LoadLevel(m_sSceneName);
			}
		}
	}

	/// <summary>
	/// 描画用関数。
	/// </summary>
	void OnGUI ()
	{
		if (m_bFadeFlg)
		{
			//画面全体を塗りつぶす
			fadeColor.a = m_fFadeAlpha;
			GUI.color = fadeColor;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		}
	}
}

/*
 * Runs the game-over screen. Start plays the game-over jingle, looks up the FadeManager object by
 * name, shows both buttons and the game-over label, and fills the score and high-score labels from
 * "Score" and "HeScore" when those keys exist. The first Update puts the Player object into its
 * damage action with its damage flag set. After that, OnGUI turns a button click into bFlg and a
 * decision sound. The next Update fades to black, loads "GameMain" or "GameTitle" and hides the
 * buttons.
 */
using UnityEngine;

/// <summary>
/// ゲームオーバーシーンのスクリプト
/// </summary>
public class SceneGameOver : SceneBase
{
	/// <summary>
	/// Indexed into m_SE; only enSE_DECISION is played here.
	/// </summary>
	enum GAMEOVER_SE
	{
		enSE_PICK,      //行動選択時のSE
		enSE_DECISION,  //行動決定時のSE
		enSE_MAX        //SEの最大値
	}
	/// <summary>
	/// Indexes m_Jingle; only enJIN_GAMEOVER is played in this class.
	/// </summary>
	enum JINGLE
	{
		enJIN_GAMEOVER,      //ゲームオーバー演出ジングル
		enJIN_GAMEMAIN,      //ゲームメイン演出ジングル
		enJIN_TITLE,         //タイトル演出ジングル
		enJIN_MAX            //ジングルの最大値
	}

	public strBUTTON m_BuTitle;
	public strBUTTON m_BuMain;
	public strLABEL m_LuGameOver;
    public strLABEL m_LuScoreTxt;
    public strLABEL m_LuScore;
    public strLABEL m_LuHScoreTxt;
    public strLABEL m_LuHScore;
	private bool m_bInitFlg;
    private int m_iHighScore;
    private int m_iScore;
	
	public AudioClip[] m_SE = new AudioClip[(int)GAMEOVER_SE.enSE_MAX];       //SEクリップ配列
    public AudioClip[] m_Jingle = new AudioClip[(int)JINGLE.enJIN_MAX];		  //ジングル

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
		//60fps
		Application.targetFrameRate = 60;

		// Passing loop false sends the jingle as a one-shot on the SE source, so the BGM source's
		// clip is left alone.
		SetAudio(m_Jingle[(int)JINGLE.enJIN_GAMEOVER], false);
	
		//フェードマネージャー取得
		m_GObjFade = GameObject.Find("FadeManager");

		//ボタンの位置と大きさを初期化
		m_BuMain.bShow = true;
		m_BuTitle.bShow = true;
		m_LuGameOver.bShow = true;
		m_bInitFlg = true;

        if (PlayerPrefs.HasKey("HeScore"))
        {
            m_iHighScore = PlayerPrefs.GetInt("HeScore");
            m_LuHScore.sText = m_iHighScore.ToString();
            m_LuHScore.bShow = true;
            m_LuHScoreTxt.bShow = true;
        }
        if (PlayerPrefs.HasKey("Score"))
        {
            m_iScore = PlayerPrefs.GetInt("Score");
            m_LuScore.sText = m_iScore.ToString();
            m_LuScore.bShow = true;
            m_LuScoreTxt.bShow = true;
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        //2d用の幅と大きさを保存しておく
        m_iScreenW = Screen.width;
        m_iScreenH = Screen.height;

		// Runs once, on the first Update. If no object named Player exists, Find returns null and
		// this line throws.
		if(m_bInitFlg)
		{
			GameObject.Find("Player").GetComponent<Player>().m_enActSw = Player.enMOVETYPE.enACT_DAMAGE;
			GameObject.Find("Player").GetComponent<Player>().m_bDmgFlg = true;
			m_bInitFlg = false;
		}

			
		//ボタンを押されたら
        if (m_BuMain.bFlg)
        {
			// Once the buttons are hidden, OnGUI clears bFlg, so the scene load is requested only
			// once.
			m_GObjFade.GetComponent<FadeManager>().fadeColor = Color.black;
            FadeManager.Instance.LoadLevel("GameMain", 1.0f);  
	        m_BuMain.bShow = false;
	        m_BuTitle.bShow = false;
	        m_LuGameOver.bShow = false;
        }

		//ボタンを押されたら
        if (m_BuTitle.bFlg)
        {
			m_GObjFade.GetComponent<FadeManager>().fadeColor = Color.black;
			FadeManager.Instance.LoadLevel("GameTitle", 2.0f);  
	        m_BuMain.bShow = false;
	        m_BuTitle.bShow = false;
	        m_LuGameOver.bShow = false;
        }
    }

    /// <summary>
    /// 描画用関数。
    /// </summary>
    void OnGUI()
    {
		//ボタンを押されたら
		if (ButtonRender(m_BuMain) == true)
		{
		    // The click is stored for the next Update, and any pass without a click resets it.
		    m_BuMain.bFlg = true;
			SetAudio(m_SE[(int)GAMEOVER_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuMain.bFlg = false;
		}
		
		//ボタンを押されたら
		if (ButtonRender(m_BuTitle) == true)
		{
		    m_BuTitle.bFlg = true;
			SetAudio(m_SE[(int)GAMEOVER_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuTitle.bFlg = false;
		}
		
	    //ゲームオーバー表示
		LabelRender(m_LuGameOver);
		// Score labels draw only if Start turned them on after finding their keys.
		LabelRender(m_LuScoreTxt);
		LabelRender(m_LuScore);
		LabelRender(m_LuHScoreTxt);
		LabelRender(m_LuHScore);
    }
}

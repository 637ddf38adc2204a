/*
 * Runs the game-clear screen. Start shows both buttons and the clear label. It fills the score and
 * high-score labels from the PlayerPrefs keys "Score" and "HeScore", and switches a pair on only
 * when its key exists. Update counts frames to 150, then once sets the Player object's action to
 * happy. OnGUI draws the buttons and turns a click into bFlg plus a decision sound. The next
 * Update reads bFlg, fades to black, loads "GameMain" or "GameTitle" and hides the buttons.
 */
using UnityEngine;

/// <summary>
/// ゲームクリアシーンのスクリプト
/// </summary>
public class SceneGameClear : SceneBase
{
	//なし
	enum GAMECLEAR_SE
	{
		enSE_PICK,      //行動選択時のSE
		enSE_DECISION,  //行動決定時のSE
		enSE_MAX        //SEの最大値
	}

	public strBUTTON m_BuTitle;
	public strBUTTON m_BuMain;
	public strLABEL m_LuGameClear;
    public strLABEL m_LuScoreTxt;
    public strLABEL m_LuScore;
    public strLABEL m_LuHScoreTxt;
    public strLABEL m_LuHScore;
	private bool m_bInitFlg;
	private int m_iHighScore;
    private int m_iScore;
    private int m_iCnt;

	/// <summary>
	/// Indexed by GAMECLEAR_SE; only enSE_DECISION is played in this class.
	/// </summary>
	public AudioClip[] m_SE = new AudioClip[(int)GAMECLEAR_SE.enSE_MAX];       //SEクリップ配列
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
		//60fps
		Application.targetFrameRate = 60;
		
		//ボタンの位置と大きさを初期化
		m_BuMain.bShow = true;
		m_BuTitle.bShow = true;
		m_LuGameClear.bShow = true;
		// m_bInitFlg makes the happy-action assignment fire once, and m_iCnt counts frames toward
		// it.
		m_bInitFlg = true;
		m_iCnt = 0;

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
		
		// At the 60 fps target, 150 frames is about 2.5 seconds. The counter stops rising at 150,
		// so it cannot overflow.
		if(m_iCnt >= 150)
		{
			if(m_bInitFlg)
			{
				GameObject.Find("Player").GetComponent<Player>().m_enActSw = Player.enMOVETYPE.enACT_HAPPY;
				m_bInitFlg = false;
			}
		}
		else
		{
			m_iCnt++;
		}
			
		//ボタンを押されたら
        if (m_BuMain.bFlg)
        {
			// Hiding the buttons makes ButtonRender return false, so OnGUI clears bFlg and the
			// load request is not repeated on later frames.
			m_GObjFade.GetComponent<FadeManager>().fadeColor = Color.black;
            FadeManager.Instance.LoadLevel("GameMain", 1.0f);  
	        m_BuMain.bShow = false;
	        m_BuTitle.bShow = false;
	        m_LuGameClear.bShow = false;
        }

        if (m_BuTitle.bFlg)
        {
			m_GObjFade.GetComponent<FadeManager>().fadeColor = Color.black;
			FadeManager.Instance.LoadLevel("GameTitle", 2.0f);  
	        m_BuMain.bShow = false;
	        m_BuTitle.bShow = false;
	        m_LuGameClear.bShow = false;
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
		    // bFlg carries a click from OnGUI to the next Update. Any pass in which the button
		    // reports no click clears it again.
		    m_BuMain.bFlg = true;
			SetAudio(m_SE[(int)GAMECLEAR_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuMain.bFlg = false;
		}
		
		//ボタンを押されたら
		if (ButtonRender(m_BuTitle) == true)
		{
		    m_BuTitle.bFlg = true;
			SetAudio(m_SE[(int)GAMECLEAR_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuTitle.bFlg = false;
		}
		
	    //ゲームクリア表示
		LabelRender(m_LuGameClear);
		// These labels were switched on in Start only if the matching PlayerPrefs key existed.
		LabelRender(m_LuScoreTxt);
		LabelRender(m_LuScore);
		LabelRender(m_LuHScoreTxt);
		LabelRender(m_LuHScore);
    }
}

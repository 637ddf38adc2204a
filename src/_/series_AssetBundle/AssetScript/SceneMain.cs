using UnityEngine;

/// <summary>
/// メインシーンクラス
/// </summary>
public class SceneMain : SceneBase
{
	//メインシーン上のフロー
	enum enSCENE_MAIN_FLOW
	{
		enINIT = 0,
		enSTANDBY,			//待機状態　選択中とか、ミスったらここに来て処理して出る
		enLEARN_TIME,       //プレイヤー移動時間
		enTHINK_TIME,		//プレイヤー考える時間
		enMOVE,				//行動してる時間
        enGOAL,             //ゴールした時の
		enLEVELUP,			//レベルアップ時の処理
		enGAMEOVER,		    //ゲームオーバー状態
		enGAMECLEAR,            //ゲームクリア状態
		enNULL
	}
	
	//なし
	enum MAIN_SE
	{
		enSE_PICK,    //行動選択時のSE
		enSE_DECISION, //行動決定時のSE
		enSE_CLOCK,    //時計音
		enSE_WHISTLE,  //ホイッスル音
		enSE_MAX       //SEの最大値
	}
	//なし
	enum RESULT
	{
		enRE_LEVEL,    //レベル
		enRE_TIME,     //時間
		enRE_HP,       //プレイヤーのHP
		enRE_GOAL,     //ゴールしたかどうか
		enRE_SCORE,    //スコア
		enRE_MAX       //定数の最大値
	}

	public AudioClip m_BGM;
    private int m_iTimeCnt;
    private int m_iPanelMax;
    private int m_iScore;
    private int m_iHighScore;
	public int m_iLevel;
    private float timeleft;
	private bool m_bLevelUpFlg;
	private bool m_bGameOverFlg;
	enSCENE_MAIN_FLOW enMainFlow;
	public bool m_bThikTime;
	public int m_iTimeLimt;
	private int m_iMainTime;
	private int m_iGoalTime;

	public GameObject m_GObjLine;
	public GameObject m_GObjPick;
	
	public int m_iClearLevel = 10;
	
	/*以下ボタンとラベルフォーマット*/
	public strBUTTON m_BuGaStart;
	public strBUTTON m_BuMoStrat;
	public strBUTTON m_BuNextLevel;
	public strBUTTON m_BuTitle;
	public strLABEL m_LuGoal;
	public strLABEL m_LuLevelTxt;
	public strLABEL m_LuLevel;
	public strLABEL m_LuTimeTxt;
	public strLABEL m_LuTime;
	public strLABEL m_LuSP;
	public strLABEL m_LuHPTxt;
	public strLABEL m_LuHP;
	public strLABEL m_LuScore;
	public strLABEL m_LuScoreTxt;
	public strLABEL m_LuScorePoint;
	public strLABEL[] m_LuResultTxt = new strLABEL[(int)RESULT.enRE_MAX];
	public strLABEL[] m_LuResult = new strLABEL[(int)RESULT.enRE_MAX];

	public int iDCnt;

	public strLABEL[] m_LuTutorial = new strLABEL[10];
	public AudioClip[] m_SE = new AudioClip[(int)MAIN_SE.enSE_MAX];       //SEクリップ配列

    void ScoreSave()
    {
        if (m_iHighScore <= m_iScore)
        {
            PlayerPrefs.SetInt("HeScore", m_iScore);
        }
        PlayerPrefs.SetInt("Score", m_iScore);
    }


	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		//60fps
		Application.targetFrameRate = 60;
		
		//初期化
		m_bThikTime = false;
		m_bGameOverFlg = false;
		SetAudio(m_BGM,true);

		//フェードマネージャー取得
		m_GObjFade = GameObject.Find("FadeManager");
		
		//パネルやボタンの初期化
		m_BuGaStart.sName = "ゲーム開始";
		m_BuMoStrat.sName = "行動開始";
		m_BuNextLevel.sName = "次のレベルへ";
			
		m_BuGaStart.bShow = true;
		m_BuNextLevel.bShow = false;
		m_BuMoStrat.bShow = false;

		m_LuLevel.bShow = true;
		m_LuTime.bShow = true;
		m_LuHP.bShow = true;
        m_LuScorePoint.bShow = false;
		m_iLevel = 1;
		m_LuLevel.sText = m_iLevel.ToString();
        Vector3 playerRotate = new Vector3(90.0f,180,0.0f);
        GameObject.Find("PlayerMin").transform.eulerAngles = playerRotate;

        if(PlayerPrefs.HasKey("HeScore"))
        {
            m_iHighScore = PlayerPrefs.GetInt("HeScore");
        }
	}
	
	/// <summary>
	/// 拾ったオブジェクトを作成
	/// </summary>
	public void SetingPickObj(Vector3 vPos)
	{
		Instantiate(m_GObjPick,vPos,transform.rotation);
	}
	
	public void LineDraw(Vector3[] vPos, float fScale, Vector3 vBasePos)
	{
	    
		LineRenderer lr = m_GObjLine.GetComponent<LineRenderer>();
		(lr).transform.position = vBasePos;
		vPos[0].z = -0.7f;
		vPos[1].z = -0.7f;
	    lr.SetWidth(fScale, fScale);
	    lr.SetVertexCount(2);
	    lr.SetPosition(0, vPos[0]);
	    lr.SetPosition(1, vPos[1]);
	    (lr).tag = "Line";
	    Instantiate(lr);
	}
	
	/// <summary>
	/// タグを指定して子を全部消す
	/// </summary>
	void DestroyAllObjects(string tagName)
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag(tagName);
	  	foreach (GameObject obj in objs) {
	    	Destroy(obj);
	  	}
	}

	/// <summary>
	/// 描画用関数。
	/// </summary>
	void OnGUI()
	{
		//ボタンを押されたら
		if (ButtonRender(m_BuTitle) == true)
		{
		    m_GObjFade.GetComponent<FadeManager>().fadeColor = Color.black;
		    FadeManager.Instance.LoadLevel("GameTitle", 2.0f);  
			SetAudio(m_SE[(int)MAIN_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuTitle.bFlg = false;
		}
		
		//ボタンを押されたら
		if (ButtonRender(m_BuGaStart) == true)
		{
		    m_BuGaStart.bFlg = true;
			SetAudio(m_SE[(int)MAIN_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuGaStart.bFlg = false;
		}
		
		//ボタンを押されたら
		if (ButtonRender(m_BuMoStrat) == true)
		{
		    m_BuMoStrat.bFlg = true;
			SetAudio(m_SE[(int)MAIN_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuMoStrat.bFlg = false;
		}
		
		//ボタンを押されたら
		if (ButtonRender(m_BuNextLevel) == true)
		{
		    m_BuNextLevel.bFlg = true;
			SetAudio(m_SE[(int)MAIN_SE.enSE_DECISION],false);
		}
		else
		{
		    m_BuNextLevel.bFlg = false;
		}
		
		LabelRender(m_LuGoal);
		LabelRender(m_LuLevelTxt);
		LabelRender(m_LuLevel);
		LabelRender(m_LuTimeTxt);
		LabelRender(m_LuTime);
		LabelRender(m_LuHPTxt);
		LabelRender(m_LuHP);
		LabelRender(m_LuScoreTxt);
		LabelRender(m_LuScorePoint);
		for(int i = 0; i < (int)RESULT.enRE_MAX; i++)
		{
		    LabelRender(m_LuResult[i]);
		}
		
		m_LuTutorial[0].sText = "当るとダメージ\n立ち止まる";
		m_LuTutorial[1].sText = "当るとダメージ\n吹き飛ばす";
		m_LuTutorial[2].sText = "当ると体力回復\n一回のみ";
        m_LuTutorial[3].sText = "当ると3秒間\n地形表示\n一回のみ";
		for(int i = 0; i < 10; i++)
		{
            LabelRender(m_LuTutorial[i]);
		}
	}
}

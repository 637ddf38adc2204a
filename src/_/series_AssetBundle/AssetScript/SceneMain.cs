/*
 * Runs a level-by-level puzzle as a state machine in Update. INIT waits for the start button.
 * STANDBY waits for the board's panels or for the player to stop. THINK_TIME passes input to the
 * board under a one-second countdown, and MOVE walks the route. GOAL scores the level, LEVELUP
 * clears objects and starts the next one, and GAMEOVER/GAMECLEAR save scores and fade out. OnGUI
 * turns clicks into bFlg fields that Update reads next frame, and draws the HUD. Board, PlayerMove
 * and Player are looked up by name every frame.
 */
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
		/// <summary>
		/// No case matches enNULL, so once set, the switch does nothing on later frames.
		/// </summary>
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
		/// <summary>
		/// Indices into m_LuResultTxt and m_LuResult; enRE_MAX, which is 5, sets their length.
		/// </summary>
		enRE_LEVEL,    //レベル
		enRE_TIME,     //時間
		enRE_HP,       //プレイヤーのHP
		enRE_GOAL,     //ゴールしたかどうか
		enRE_SCORE,    //スコア
		enRE_MAX       //定数の最大値
	}

	public AudioClip m_BGM;
    /// <summary>
    /// Frame counter for the map display in enLEARN_TIME. It is reset to 0 when that state ends,
    /// and the next display tests that 0.
    /// </summary>
    private int m_iTimeCnt;
    private int m_iPanelMax;
    private int m_iScore;
    private int m_iHighScore;
	public int m_iLevel;
    /// <summary>
    /// Seconds until the next countdown tick, refilled to exactly 1.0 on each tick.
    /// </summary>
    private float timeleft;
	/// <summary>
	/// Keeps the GOAL scoring block to one run per level. LEVELUP clears it.
	/// </summary>
	private bool m_bLevelUpFlg;
	private bool m_bGameOverFlg;
	/// <summary>
	/// Not set in Start, so it begins at its default, enINIT.
	/// </summary>
	enSCENE_MAIN_FLOW enMainFlow;
	/// <summary>
	/// Never set true in this class. MOVE and STANDBY read a true value as the sign that the player
	/// has stopped.
	/// </summary>
	public bool m_bThikTime;
	public int m_iTimeLimt;
	/// <summary>
	/// m_iGoalTime is the board's time allowance for the level. m_iMainTime starts as a copy of it
	/// and drops by 1 each second.
	/// </summary>
	private int m_iMainTime;
	private int m_iGoalTime;

	public GameObject m_GObjLine;
	public GameObject m_GObjPick;
	private GameObject[] m_GObjMapPanel;    //マップパネルで表示した地形パネル
	
	/// <summary>
	/// Levels above this value end the game as cleared. With 10, finishing level 10 leads to
	/// GAMECLEAR.
	/// </summary>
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

	/// <summary>
	/// OnGUI fills text for the first four entries only but renders all ten.
	/// </summary>
	public strLABEL[] m_LuTutorial = new strLABEL[10];
	public AudioClip[] m_SE = new AudioClip[(int)MAIN_SE.enSE_MAX];       //SEクリップ配列

    /// <summary>
    /// Writes the run's score to "Score". It also writes it to "HeScore" when it ties or beats the
    /// high score loaded in Start. With no stored key, m_iHighScore is 0, so any score of 0 or more
    /// becomes the high score.
    /// </summary>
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
	/// Update this instance.
	/// </summary>
	void Update()
	{
		//2d用の幅と大きさを保存しておく
		m_iScreenW = Screen.width;
		m_iScreenH = Screen.height;

		// These lookups run every frame. A missing object makes Update throw before the switch.
		Board board = GameObject.Find("Board").GetComponent<Board>();
		PlayerMove playerMove = GameObject.Find("Player").GetComponent<PlayerMove>();
		Player player = GameObject.Find("PlayerMin").GetComponent<Player>();
		m_LuHP.sText = playerMove.m_iHP.ToString();

		switch (enMainFlow)
		{
			case enSCENE_MAIN_FLOW.enINIT:
				//ゲーム開始ボタンを押されたら
				if (m_BuGaStart.bFlg)
				{
					m_BuGaStart.bShow = false;
					player.m_bTerrPanel = true;
					board.SetLevel(m_iLevel);
					board.SetStratFlg(true);
					enMainFlow = enSCENE_MAIN_FLOW.enSTANDBY;
				}
				break;

			case enSCENE_MAIN_FLOW.enSTANDBY:
				if (m_bThikTime)
				{
					//止まったら地形の処理をして考える時間に戻る
					if (playerMove.GetTarEnd())
					{
						if (playerMove.m_iHP <= 0)
						{
							enMainFlow = enSCENE_MAIN_FLOW.enGAMEOVER;
						}
						else
						{
							board.HitInit();
							m_bThikTime = false;
							if (board.GetMapFlg())
							{
								enMainFlow = enSCENE_MAIN_FLOW.enLEARN_TIME;
							}
							else
							{
								enMainFlow = enSCENE_MAIN_FLOW.enTHINK_TIME;
							}
						}
					}
				}
				else
				{
					//パネルがそろったら考える時間へ
					m_iPanelMax = board.GetPanelMax();
					// The board counts as ready when the tagged Panel objects number GetPanelMax()
					// plus 2. For example, a max of 16 waits for 18.
					if (GameObject.FindGameObjectsWithTag("Panel").Length == m_iPanelMax + 2)
					{
						board.SetActSwitch(4);
						// The countdown starts at the board's goal time and is shown at once. The
						// first tick comes one second later.
						m_iGoalTime = board.GetGoalTime();
						m_iMainTime = m_iGoalTime;
						m_LuTime.sText = m_iMainTime.ToString();
						timeleft = 1.0f;
						enMainFlow = enSCENE_MAIN_FLOW.enTHINK_TIME;
					}
				}
				break;

			case enSCENE_MAIN_FLOW.enLEARN_TIME:
				//当ると3秒間地形表示
				if (m_iTimeCnt == 0)
				{
					// Collects only terrain panels that are currently hidden (m_iActSwitch 0) and
					// shows them. Keeping this list means only these are hidden again afterwards.
					m_GObjMapPanel = System.Array.FindAll(GameObject.FindGameObjectsWithTag("PanelTerr"), g => g.GetComponent<TerrPanel>().m_iActSwitch == 0);
					foreach (GameObject g in m_GObjMapPanel)
					{
						g.GetComponent<TerrPanel>().m_iActSwitch = 1;
					}
				}
				m_iTimeCnt++;
				// Counted in frames, so 180 is about 3 seconds at the 60 fps target and longer at
				// lower frame rates.
				if (m_iTimeCnt >= 180)
				{
					//表示したものだけ隠す
					foreach (GameObject g in m_GObjMapPanel)
					{
						g.GetComponent<TerrPanel>().m_iActSwitch = 0;
					}
					m_iTimeCnt = 0;
					board.SetMapFlg(false);
					enMainFlow = enSCENE_MAIN_FLOW.enTHINK_TIME;
				}
				break;

			case enSCENE_MAIN_FLOW.enTHINK_TIME:
				board.Control();
				// The move-start button shows only while the board reports that a move is
				// possible.
				m_BuMoStrat.bShow = board.GetMovePoss();

				//1秒ごとに時間を減らす
				timeleft -= Time.deltaTime;
				// Every tick plays the clock sound. When the time reaches 0, the whistle plays and
				// the game ends on the same tick.
				if (timeleft <= 0.0f)
				{
					timeleft = 1.0f;
					m_iMainTime--;
					m_LuTime.sText = m_iMainTime.ToString();
					SetAudio(m_SE[(int)MAIN_SE.enSE_CLOCK], false);
					if (m_iMainTime <= 0)
					{
						SetAudio(m_SE[(int)MAIN_SE.enSE_WHISTLE], false);
						enMainFlow = enSCENE_MAIN_FLOW.enGAMEOVER;
					}
				}

				//行動開始ボタンを押されたら
				if (m_BuMoStrat.bFlg)
				{
					m_BuMoStrat.bShow = false;
					board.MoveInit();
					playerMove.SetMinAct(1);
					player.m_enActSw = Player.enMOVETYPE.enACT_RUN;
					enMainFlow = enSCENE_MAIN_FLOW.enMOVE;
				}
				break;

			case enSCENE_MAIN_FLOW.enMOVE:
				board.PlayerMove();
				// A goal takes priority over a stop reported in the same frame.
				if (board.GetGoalFlg())
				{
					enMainFlow = enSCENE_MAIN_FLOW.enGOAL;
				}
				else if (m_bThikTime)
				{
					//地形に当ったかルートの終わりで止まる
					player.m_bStopFlg = true;
					if (board.GetDmgFlg())
					{
						player.m_enActSw = Player.enMOVETYPE.enACT_DAMAGE;
					}
					enMainFlow = enSCENE_MAIN_FLOW.enSTANDBY;
				}
				break;

			case enSCENE_MAIN_FLOW.enGOAL:
				if (!m_bLevelUpFlg)
				{
					m_bLevelUpFlg = true;
					// Level score = (seconds left + HP) × level. For example, 20 seconds and 5 HP
					// at level 3 gives 75, which is added to the running total.
					int iLevelScore = (m_iMainTime + playerMove.m_iHP) * m_iLevel;
					m_iScore += iLevelScore;
					m_LuGoal.bShow = true;
					m_LuResult[(int)RESULT.enRE_LEVEL].sText = "レベル " + m_iLevel;
					m_LuResult[(int)RESULT.enRE_TIME].sText = "残り時間 " + m_iMainTime;
					m_LuResult[(int)RESULT.enRE_HP].sText = "HP " + playerMove.m_iHP;
					m_LuResult[(int)RESULT.enRE_GOAL].sText = "ゴール ○";
					m_LuResult[(int)RESULT.enRE_SCORE].sText = "スコア " + iLevelScore;
					for (int i = 0; i < (int)RESULT.enRE_MAX; i++)
					{
						m_LuResult[i].bShow = true;
					}
					m_LuScorePoint.sText = m_iScore.ToString();
					m_LuScorePoint.bShow = true;
					m_BuNextLevel.bShow = true;
				}

				//次のレベルへボタンを押されたら
				if (m_BuNextLevel.bFlg)
				{
					enMainFlow = enSCENE_MAIN_FLOW.enLEVELUP;
				}
				break;

			case enSCENE_MAIN_FLOW.enLEVELUP:
				m_bLevelUpFlg = false;
				m_LuGoal.bShow = false;
				for (int i = 0; i < (int)RESULT.enRE_MAX; i++)
				{
					m_LuResult[i].bShow = false;
				}
				m_BuNextLevel.bShow = false;
				// Removes the panels, terrain panels and drawn lines by tag, so the board can
				// rebuild them for the next level.
				DestroyAllObjects("Panel");
				DestroyAllObjects("PanelTerr");
				DestroyAllObjects("Line");

				m_iLevel++;
				m_LuLevel.sText = m_iLevel.ToString();
				if (m_iLevel > m_iClearLevel)
				{
					enMainFlow = enSCENE_MAIN_FLOW.enGAMECLEAR;
				}
				else
				{
					board.SetLevel(m_iLevel);
					board.SetStratFlg(true);
					enMainFlow = enSCENE_MAIN_FLOW.enSTANDBY;
				}
				break;

			case enSCENE_MAIN_FLOW.enGAMEOVER:
			case enSCENE_MAIN_FLOW.enGAMECLEAR:
				// Game over and game clear share this block. The flag keeps the save and the scene
				// load to one run, and enNULL then stops the switch.
				if (!m_bGameOverFlg)
				{
					m_bGameOverFlg = true;
					ScoreSave();
					m_GObjFade.GetComponent<FadeManager>().fadeColor = Color.black;
					if (enMainFlow == enSCENE_MAIN_FLOW.enGAMEOVER)
					{
						FadeManager.Instance.LoadLevel("GameOver", 1.0f);
					}
					else
					{
						FadeManager.Instance.LoadLevel("GameClear", 1.0f);
					}
				}
				enMainFlow = enSCENE_MAIN_FLOW.enNULL;
				break;
		}
	}

	/// <summary>
	/// 拾ったオブジェクトを作成
	/// </summary>
	public void SetingPickObj(Vector3 vPos)
	{
		// Spawns a copy of m_GObjPick at vPos, using this object's rotation.
		Instantiate(m_GObjPick,vPos,transform.rotation);
	}
	
	/// <summary>
	/// Sets up the LineRenderer on m_GObjLine as a two-point segment at z -0.7, tagged Line, then
	/// instantiates a copy. LEVELUP later destroys those copies by tag. vPos needs at least two
	/// elements, and the caller's array has its z values overwritten.
	/// </summary>
	public void LineDraw(Vector3[] vPos, float fScale, Vector3 vBasePos)
	{
	    
		LineRenderer lr = m_GObjLine.GetComponent<LineRenderer>();
		lr.transform.position = vBasePos;
		vPos[0].z = -0.7f;
		vPos[1].z = -0.7f;
	    lr.SetWidth(fScale, fScale);
	    lr.SetVertexCount(2);
	    lr.SetPosition(0, vPos[0]);
	    lr.SetPosition(1, vPos[1]);
	    lr.tag = "Line";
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
		
		// Reassigned on every OnGUI call. Entries 4 to 9 keep their inspector text.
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

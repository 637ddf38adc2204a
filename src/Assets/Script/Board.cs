/*
 * Builds one square grid of puzzle panels and runs a picked route across it. ActInit sizes the
 * board from the level number, and TerrainSeting scatters wall, blow, recovery and map terrain
 * while checking that a path from the start-adjacent cell to the goal-adjacent cell remains.
 * ActSwitch then spawns panel and terrain objects from two templates and enables picking. Control
 * turns mouse hovering and left clicks into a route in m_iRoute, with PikPossSeting marking which
 * neighbours may be picked next. After MoveInit, PlayerMove feeds the route cells to the player
 * component one at a time and reacts to their terrain, and HitInit rebuilds the route from
 * wherever the player was stopped.
 */
using UnityEngine;
using System;

public class Board : PuzzleBase 
{
	// パネルステータス構造体
	private struct PANELSTAT
	{
		/// <summary>
		/// Layout of one panel as computed by ActSwitch: world position, scale and terrain type,
		/// read back by PlayerMove for move targets and terrain effects.
		/// </summary>
		public Vector3 vPos;
		public Vector3 vRot;
		public Vector3 vScale;
		public PuzzleBase.enTerrPanel enTerr;

		/// <summary>
		/// Zeroes the three vectors only; enTerr keeps its current value, so ActSwitch assigns it
		/// separately.
		/// </summary>
		public void Init()
		{
			vPos = new Vector3(0f, 0f,0f);
			vRot = new Vector3(0f, 0f, 0f);
			vScale = new Vector3(0f, 0f, 0f);
		}
	};

	/// <summary>
	/// Indexed by panel number, column * m_iPanelRow + row-from-top; ActInit sizes it m_iPanelMax +
	/// 2.
	/// </summary>
	private PANELSTAT[] m_Panel;				// パネル情報
	private PANELSTAT m_StartPanel;			// スタートパネル情報
	private PANELSTAT m_GoalPanel;			// ゴールパネル情報
	/// <summary>
	/// Terrain layout produced by TerrainSeting, one entry per grid cell in the same index order as
	/// m_Panel; copied into m_Panel and the terrain objects when the board is spawned.
	/// </summary>
	private PuzzleBase.enTerrPanel[] m_enTerr;				// 地形パネルポインタ

	/// <summary>
	/// Side length of the whole grid in world units, set from outside; panel size and gaps are
	/// derived from it in ActInit.
	/// </summary>
	public float m_fBoardSize;				// ボードサイズ

	private bool m_bStartFlg = false;		// スタートフラグ
	private bool m_bMovePoss = false;		// 移動可能フラグ
	private bool m_bLeftClickFlg = false;	// 左クリックフラグ
	private bool m_bGoalFlg = false;		// ゴールフラグ
	private bool m_bMapFlg = false;			// マップフラグ
	private bool m_bClearFlg = false;		// ステージクリアのフラグ
	private bool m_bDamageFlg = false;		// 地形による移動かどうかのフラグ
	private bool m_bPanelReset = false;		// パネル再配置するかどうかのフラグ

	/// <summary>
	/// State for ActSwitch: 0 waits and lets ActInit rebuild when m_bStartFlg is set, 1 spawns the
	/// board and advances, 4 enables the first pickable panels, 5 keeps the pick marker sized while
	/// the player chooses.
	/// </summary>
	private int m_iActSwitch = 0;			// アクション切り替えの変数
	private int m_iPickPanelNum;			// ピックパネル番号変数
	/// <summary>
	/// Last panel number acted on while the left button is held; set to -100, a value no panel
	/// number takes, on release so the same panel can be clicked again.
	/// </summary>
	private int m_iPickPanelStor = 0;		// ピックパネル変数
	/// <summary>
	/// During movement this is the index of the last route entry; PlayerMove stops advancing
	/// m_iRouteCnt once it reaches this value.
	/// </summary>
	private int m_iMoveCnt=0;				// 移動カウント変数
	private int m_iLineCnt = 0;             // ラインカウント変数
	private int m_iLevel = 0;				// レベル変数
	/// <summary>
	/// While planning it counts the entries written to m_iRoute; while moving it is the index of
	/// the current target entry.
	/// </summary>
	private int m_iRouteCnt = 0;			// ルートカウント変数
	/// <summary>
	/// Chosen path as panel numbers, -1 for unused slots and -2 for the goal; entry 0 is the first
	/// cell picked or, after an interruption, the cell the player now stands on.
	/// </summary>
	private int[] m_iRoute;
	private int m_iPanelMax = 0;			// パネル数変数
	private int m_iPanelRow;				// パネルの縦横列数
	private int m_iGoalTime;				// ゴールタイム(制限時間、ターン数)
	/// <summary>
	/// Counts MoveDecision calls during one GoalDecision search; the count is only logged.
	/// </summary>
	private int m_iPanelSetCnt;				// パネル配置の変数

	private float m_fScale;					// パネル一つの大きさ
	private Vector3 m_vPickPos;				// ピックパネル位置
	/// <summary>
	/// Endpoints of the current route line segment at z = -1.1; equal endpoints mean no segment is
	/// in progress, which PanleSet uses to decide where the next segment starts.
	/// </summary>
	private Vector3[] m_vLinePos = new Vector3[2];	// ラインのポインタ

	private Ray m_ray;
	private RaycastHit m_hit;
	/// <summary>
	/// Template objects: their transform and component fields are rewritten before every
	/// Instantiate, so each clone takes the values set just before it.
	/// </summary>
	public GameObject m_GObjPanel;			// パネルオブジェクトのポインタ
	public GameObject m_GObjTerr;			// 地形パネルオブジェクトのポインタ
	private GameObject m_GObjHitPanel;		// Hitパネルオブジェクトのポインタ
	/// <summary>
	/// Spawned panels indexed by panel number and filled through SetPanelObj; PikPossSeting skips
	/// slots that are still null.
	/// </summary>
	public GameObject [] m_GObjPanelStore;	// パネル格納ポインタ
	public GameObject [] m_GObjOtherPanle;  // ゴール・スタートパネル格納ポインタ

	public int GetPanelMax()
	{
		return m_iPanelMax;
	}

	public int GetGoalTime()
	{
		return m_iGoalTime;
	}

	public bool GetMovePoss()
	{
		return m_bMovePoss;
	}

	public bool GetGoalFlg()
	{
		return m_bGoalFlg;
	}

	public bool GetMapFlg()
	{
		return m_bMapFlg;
	}

	public bool GetClearFlg()
	{
		return m_bClearFlg;
	}

	public bool GetDmgFlg()
	{
		return m_bDamageFlg;
	}

	public void SetActSwitch(int iNum)
	{
		m_iActSwitch = iNum;
	}

	public void SetStratFlg(bool bFlg)
	{
		m_bStartFlg = bFlg;
	}

	public void SetMapFlg(bool bFlg)
	{
		m_bMapFlg = bFlg;
	}

	public void SetLevel(int iLev)
	{
		m_iLevel = iLev;
	}

	/// <summary>
	/// Looks up the Pick-tagged object on every call and moves it if one exists, so nothing happens
	/// before SceneMain has created the marker.
	/// </summary>
	public void SetPickPos(Vector3 vPos)
	{
		if(GameObject.FindWithTag ("Pick")!=null)
		{
            GameObject.FindWithTag ("Pick").transform.position = vPos;
		}
	}

    /// <summary>
    /// Negative numbers go to m_GObjOtherPanle, -1 to slot 0 and -2 to slot 1; all other numbers
    /// index m_GObjPanelStore. A filled slot is kept, so the first object registered for a number
    /// wins.
    /// </summary>
    public void SetPanelObj(int iNum, GameObject gPanel)
	{
		if(iNum < 0)
		{
            if (m_GObjOtherPanle[Math.Abs(iNum) - 1] == null)
                m_GObjOtherPanle[Math.Abs(iNum) - 1] = gPanel;
		}
		else
		{
            if (m_GObjPanelStore[iNum] == null)
                m_GObjPanelStore[iNum] = gPanel;
		}
	}

	// Use this for initialization
	private void Start ()
	{
		//各変数の初期化
		m_bStartFlg = false;
		m_bMapFlg = false;
		m_bClearFlg = false;
		m_iActSwitch = 0;
		m_iPanelMax = 0;
		m_iPickPanelNum = -1;
		m_bLeftClickFlg = false;
		m_vLinePos[0] = new Vector3(0f, 0f,0f);
		m_vLinePos[1] = new Vector3(0f, 0f,0f);
		m_ray = new Ray();
		m_hit = new RaycastHit();
	}

	// Update is called once per frame
	private void Update ()
	{
		// ActInit runs first so that a rebuild requested this frame sets m_iActSwitch to 1 before
		// ActSwitch reads it; once level 11 sets the clear flag, ActSwitch no longer runs.
		ActInit();			// パネルのアクション初期化

		if(!m_bClearFlg)	// ステージをクリアしていなかったら
			ActSwitch();		// アクション内容
	}

	// 地形パネル設置 ステージ番号による
	private void TerrainSeting(){
		// Cells start as Normal and each level adds terrain. Levels 1 to 3 place lines directly
		// with hand-written reachability checks; levels 4 to 10 delegate to the array overload of
		// TerrainSeting, which verifies a path with GoalDecision.
		bool bDestinationFlags = false;	// 目的地に到着するかどうかのフラグ

		// 地形パネルオブジェクト生成
		m_enTerr = new PuzzleBase.enTerrPanel [m_iPanelMax];

		// 普通のパネルで初期化
		for(int i = 0; i < m_iPanelMax; i++)
			m_enTerr[i] = PuzzleBase.enTerrPanel.enTerr_Normal;

		// With bLine true TerrainPanelSeting fills one row across all columns; with false it fills
		// one column. On a 4 by 4 board, cell 3 is the bottom of the first column next to the
		// start panel, and cell 12 is the top of the last column next to the goal.
		switch(m_iLevel)	// ステージ番号
		{
			case 0: // チュートリアル
			break;

			// Level 1 (3 by 3): two of the three cells in the second row from the top become
			// walls, leaving one gap.
			case 1: // フィールド　小
				// 壁の設置
				TerrainPanelSeting (true, 2, m_iPanelRow, 2, PuzzleBase.enTerrPanel.enTerr_Wall);
			break;

			// Level 2: two walls go in the second row, then two in the third row. The pair is
			// accepted only when some column has neither of those cells walled; otherwise the
			// third row is cleared and redrawn.
			case 2: // フィールド 中
				TerrainPanelSeting (true, 2, m_iPanelRow, 2, PuzzleBase.enTerrPanel.enTerr_Wall);

				// ゴールできるかの判断
				bDestinationFlags = false;
				while(!bDestinationFlags)
				{
					// 壁の設置
					TerrainPanelSeting (true, 3, m_iPanelRow, 2, PuzzleBase.enTerrPanel.enTerr_Wall);

					// 壁一列の中央に壁がなければ配置変更
					for(int i = 0; i < m_iPanelRow; i++)
					{
						// Cells 1 + i * row and 2 + i * row are the second and third cells of
						// column i, so this looks for a column that is open through both wall
						// rows.
						if(m_enTerr [1 + i * m_iPanelRow] != PuzzleBase.enTerrPanel.enTerr_Wall && m_enTerr [2 + i * m_iPanelRow] != PuzzleBase.enTerrPanel.enTerr_Wall)
							bDestinationFlags = true;
					}

					// 上で中央に壁があるフィールドがなければ配置変更
					if(!bDestinationFlags)
					{
						// 中央のパネルを普通のパネルに
						for (int i = 0; i < m_iPanelRow; i++)
							m_enTerr[2 + i * m_iPanelRow] = PuzzleBase.enTerrPanel.enTerr_Normal;
					}
				}
			break;

			// Level 3 (4 by 4): one wall goes in the last column and is redrawn until the top cell
			// of that column, which touches the goal, is free.
			case 3: // フィールド　大1
				// ゴールできるかの判断
				bDestinationFlags = false;
				while(!bDestinationFlags)
				{
					// 壁の設置
					TerrainPanelSeting (false, 4, m_iPanelRow, 1, PuzzleBase.enTerrPanel.enTerr_Wall);

					if(m_enTerr [3 * m_iPanelRow] == PuzzleBase.enTerrPanel.enTerr_Normal)
						bDestinationFlags = true;

					// 列の先頭を普通のパネルに
					if(!bDestinationFlags)
					{
						// Clearing the blocking wall and looping draws its position again until it
						// lands elsewhere in the column.
						m_enTerr[3 * m_iPanelRow] = PuzzleBase.enTerrPanel.enTerr_Normal;
					}
				}
				// ゴールできるかの判断
				bDestinationFlags = false;
				while(!bDestinationFlags)
				{
					// 壁の設置
					TerrainPanelSeting (false, 3, m_iPanelRow, 2, PuzzleBase.enTerrPanel.enTerr_Wall);

					// Two walls go in the third column, and the draw is rejected and the column
					// cleared when column 2's top cell is walled together with either the second
					// cell of column 3, or the third cell of column 3 and column 2's second cell.
					if(m_enTerr [3 * m_iPanelRow + 1] == PuzzleBase.enTerrPanel.enTerr_Wall && m_enTerr [2 * m_iPanelRow] == PuzzleBase.enTerrPanel.enTerr_Wall)
						bDestinationFlags = false;
					else if(m_enTerr [3 * m_iPanelRow + 2] == PuzzleBase.enTerrPanel.enTerr_Wall && m_enTerr [2 * m_iPanelRow] == PuzzleBase.enTerrPanel.enTerr_Wall && m_enTerr [2 * m_iPanelRow + 1] == PuzzleBase.enTerrPanel.enTerr_Wall)
						bDestinationFlags = false;
					else
						bDestinationFlags = true;

					// 列数にあった配置
					if(!bDestinationFlags)
					{
						// 列のパネルを普通のパネルに
						for (int i = 2 * m_iPanelRow; i < 2 * m_iPanelRow + m_iPanelRow; i++)
							m_enTerr[i] = PuzzleBase.enTerrPanel.enTerr_Normal;
					}
				}

				// 地形配置
				bDestinationFlags = false;
				// One recovery cell goes in the second column; it does not block movement, so no
				// check follows.
				TerrainPanelSeting (false, 2, m_iPanelRow, 1, PuzzleBase.enTerrPanel.enTerr_HPUp);
				
				// ゴールできるかの判断
				bDestinationFlags = false;
				while(!bDestinationFlags)
				{
					// 壁の設置
					TerrainPanelSeting(false, 1, m_iPanelRow, 1, PuzzleBase.enTerrPanel.enTerr_Wall);

					// One wall goes in the first column, redrawn until the bottom cell, which
					// touches the start panel, stays Normal.
					if(m_enTerr [m_iPanelRow - 1] == PuzzleBase.enTerrPanel.enTerr_Normal)
						bDestinationFlags = true;

					// 列の最後尾を普通のパネルに
					if(!bDestinationFlags)
					{
						m_enTerr[m_iPanelRow - 1] = PuzzleBase.enTerrPanel.enTerr_Normal;
					}
				}
			break;

			case 4: // フィールド　大2

				bool[] bLine = new bool[m_iPanelRow];
				// Levels 4 to 10 describe placement per line: bLine chooses rows (true) or columns
				// (false), iTer gives how many cells of ter to place in each line, and the goal
				// cell is the top of the last column, m_iPanelMax - m_iPanelRow. Each array holds
				// exactly m_iPanelRow entries, as the overload requires.
				int[] iTer = new int[5]{1, 2, 2, 2, 1};
				PuzzleBase.enTerrPanel[] ter = new PuzzleBase.enTerrPanel[m_iPanelRow];

				// 地形設置
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = true;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_Wall;
				}
				// Level 4 on 5 by 5: the rows from the top get 1, 2, 2, 2 and 1 walls, and each
				// row is checked for a path from cell 4 to cell 20 before the next row is placed.
				TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
			break;

			case 5: // フィールド　大3

				bLine = new bool[m_iPanelRow];
				iTer = new int[5]{0, 3, 2, 3, 1};
				ter = new PuzzleBase.enTerrPanel[m_iPanelRow];
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = false;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_Wall;
				}
				
				// 地形設置
				TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
			break;

			case 6: // フィールド　大3.5

				// 地形設置
				ter = new PuzzleBase.enTerrPanel[m_iPanelRow];
				bLine = new bool[m_iPanelRow];
				m_bPanelReset = true;
				// If the overload gives up, it clears the board and sets m_bPanelReset, and while
				// that flag is set later overload calls return at once. This loop therefore reruns
				// both wall and blow placement until one pass completes without a reset.
				while(m_bPanelReset){
					m_bPanelReset = false;

					// 壁設置
					iTer = new int[5]{0, 2, 1, 1, 1};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = false;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Wall;
					}
					TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

					// 吹き飛ばし設置
					iTer = new int[5]{0, 1, 1, 1, 1};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = false;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Blow;
					}
					TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
				}
			break;

			case 7: // フィールド　大4

				// 地形設置
				bLine = new bool[m_iPanelRow];
				ter = new PuzzleBase.enTerrPanel[m_iPanelRow];
				m_bPanelReset = true;
				while(m_bPanelReset){
					m_bPanelReset = false;

					// 壁設置
					iTer = new int[6]{0, 2, 1, 2, 2, 1};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = true;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Wall;
					}
					TerrainSeting (bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

					// 吹き飛ばし設置
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = true;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Blow;
					}
					iTer = new int[6]{0, 1, 1, 1, 0, 0};
					TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
				}
			break;

			case 8: // フィールド　大5
			
				// 地形設置
				m_bPanelReset = true;
				iTer = new int[6];
				bLine = new bool[m_iPanelRow];
				ter = new PuzzleBase.enTerrPanel[m_iPanelRow];
				while(m_bPanelReset){
					m_bPanelReset = false;

					// 壁設置
					iTer = new int[6]{0, 1, 3, 1, 2, 1};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = false;
						ter[i] =  PuzzleBase.enTerrPanel.enTerr_Wall;
					}
					TerrainSeting (bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

					// 吹き飛ばし設置
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = false;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Blow;
					}
					iTer = new int[6]{0, 1, 0, 1, 0, 1};
					TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
				}
	
				// 回復パネル設置
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = false;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_HPUp;
				}
				// Recovery and map cells are not stop panels and only land on Normal cells, so
				// these placements cannot break the path found above; they run once, outside the
				// loop.
				iTer = new int[6]{0, 0, 0, 1, 0, 0};
				TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

				// マップパネル設置
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = false;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_Map;
				}
				iTer = new int[6]{0, 0, 0, 1, 0, 0};
				TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

			break;

			case 9: // フィールド　大6
			
				// 地形設置
				iTer = new int[7];
				bLine = new bool[m_iPanelRow];
				ter = new PuzzleBase.enTerrPanel[m_iPanelRow];
				m_bPanelReset = true;
				while(m_bPanelReset){
					m_bPanelReset = false;

					// 壁設置
					iTer = new int[7]{1, 2, 2, 1, 2, 1, 1};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = true;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Wall;
					}
					TerrainSeting (bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

					// 吹き飛ばし設置
					iTer = new int[7]{1, 0, 0, 1, 0, 1, 1};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = true;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Blow;
					}
					TerrainSeting (bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
				}
	
				// 回復パネル設置
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = true;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_HPUp;
				}
				iTer = new int[7]{0, 1, 0, 0, 0, 1, 0};
				TerrainSeting (bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

				// マップパネル設置
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = true;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_Map;
				}
				iTer = new int[7]{0, 0, 1, 0, 1, 0, 0};
				TerrainSeting (bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
			break;

			case 10: // フィールド　大7
			
				// 地形設置
				iTer = new int[8];
				bLine = new bool[m_iPanelRow];
				ter = new PuzzleBase.enTerrPanel[m_iPanelRow];
				int iCnt = 0;
				m_bPanelReset = true;
				while(m_bPanelReset){		// パネル再配置
					iCnt++;
					m_bPanelReset = false;

					// 壁設置
					iTer = new int[8]{0, 2, 1, 1, 2, 2, 1, 2};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = false;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Wall;
					}
					TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

					// 吹き飛ばし設置
					iTer = new int[8]{0, 1, 1, 2, 0, 1, 1, 0};
					for(int i=0;i< m_iPanelRow;i++){
						bLine[i] = false;
						ter[i] = PuzzleBase.enTerrPanel.enTerr_Blow;
					}
					TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
				}

				// 回復パネル設置
				iTer = new int[8]{0, 1, 0, 0, 0, 1, 0, 0};
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = false;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_HPUp;
				}
				TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);

				// マップパネル設置
				iTer = new int[8]{0, 0, 0, 1, 0, 1, 0, 0};
				for(int i=0;i< m_iPanelRow;i++){
					bLine[i] = false;
					ter[i] = PuzzleBase.enTerrPanel.enTerr_Map;
				}
				TerrainSeting(bLine, iTer, ter, m_iPanelMax - m_iPanelRow);
			break;

			case 11: // フィールド　隠し

			break;
		}
	}

	// プレイヤー移動
	public void PlayerMove(){
				
		// Called for each movement step, and it finds objects by name on every call. It advances
		// the route when the player reports arrival, resolves the current target cell, applies
		// that cell's terrain and finally hands the target position to the player component.
		GameObject pMin = GameObject.Find("Player");	// プレイヤーミニに当たり判定をかえす
		Vector3 pos = new Vector3 (0f, 0f, 0f);	// プレイヤー位置
		bool bChange = false;					// 地形によって目的地が変わったかどうかのフラグ
		int iRouteNum = 0;						// ルートカウント


		// 目的地に到着したら
		if(pMin.GetComponent<PlayerMove>().GetTarEnd()){
			// ゴールパネルだったら
			if(m_iRoute[m_iRouteCnt] == -2){
				// Arriving at a -2 entry means the goal was reached; m_iRouteCnt then keeps
				// advancing until it equals m_iMoveCnt, the last entry.
				m_bGoalFlg = true;		// ゴール(クリア)
			}
			// 移動カウントが総移動カウントでなければルートカウントを進める
			if(m_iMoveCnt != m_iRouteCnt)
				m_iRouteCnt++;
		}

		// 配置ルーとの地形に応じた操作
		iRouteNum = m_iRoute[m_iRouteCnt];

		// 目的地のチェック
		Vector3 vMinPos = pMin.GetComponent<PlayerMove>().GetMinPos();
		// A -1 entry matches neither branch below, leaving pos at the origin and the terrain as
		// Normal.
		PuzzleBase.enTerrPanel enT = PuzzleBase.enTerrPanel.enTerr_Normal;
		// ゴールパネルだったら
		if(iRouteNum == -2)
		{
			pos = m_GoalPanel.vPos;
			enT = m_GoalPanel.enTerr;
		}
		// 通常パネルだったら
		else if(iRouteNum >= 0)
		{
			pos = m_Panel[iRouteNum].vPos;
			enT = m_Panel[iRouteNum].enTerr;
			// The player is standing on the last route cell without reaching the goal, so the
			// route is cut to restart from this cell and bChange sends the scene back to planning.
			if(m_iMoveCnt == m_iRouteCnt && !m_bGoalFlg && pos.x == vMinPos.x && pos.y == vMinPos.y)
			{
				bChange = true;
				m_iRoute[0] = m_iRoute[m_iRouteCnt];
			}
		}

		switch(enT)
		{
			// 壁
			case PuzzleBase.enTerrPanel.enTerr_Wall:

				// Walls and blow cells react once the player is within 0.5 on the axis that still
				// differs. Moves run along one axis, so x is tested first and y only when x
				// already matches.
				if(pos.x != vMinPos.x)
				{
					if(Mathf.Abs(pos.x - vMinPos.x) < 0.5f)
						bChange = true;
				}
				else if(pos.y != vMinPos.y)
				{
					if(Mathf.Abs(pos.y - vMinPos.y) < 0.5f)
						bChange = true;
				}

				// 位置修正
				if(bChange)
				{
					// The player bounces back to the previous route cell and loses 2 HP; HitInit
					// later restarts the route from that cell.
					m_bDamageFlg = true;
					pos = m_Panel[m_iRoute[m_iRouteCnt - 1]].vPos;
					pMin.GetComponent<PlayerMove>().SetMinAct(2);
                    pMin.GetComponent<PlayerMove>().m_iHP -= 2;
				}
			break;

			// 回復パネルなら
			case PuzzleBase.enTerrPanel.enTerr_HPUp:
			
				// Recovery works only when the player is exactly on the cell: +3 HP, and the cell
				// turns Normal so it cannot heal twice. Its terrain object gets action 1 and the
				// reset flag.
				if(pos.x == vMinPos.x && pos.y == vMinPos.y)
				{
					pMin.GetComponent<PlayerMove>().m_iHP += 3;
					m_Panel[iRouteNum].enTerr = PuzzleBase.enTerrPanel.enTerr_Normal;
					GameObject[] gPanel = GameObject.FindGameObjectsWithTag("PanelTerr");
					foreach(GameObject gObj in gPanel){
						if(gObj.GetComponent<TerrPanel>().m_iPanelNum == iRouteNum)
						{
							gObj.GetComponent<TerrPanel> ().m_iActSwitch = 1;
							gObj.GetComponent<TerrPanel>().SetResetFlg (true);
                            Debug.Log("ひょうじ");
						}
					}
				}
			break;

			// 吹き飛ばしパネルだったら
			case PuzzleBase.enTerrPanel.enTerr_Blow:
				
				if(pos.x != vMinPos.x)
				{
					if(Mathf.Abs(pos.x - vMinPos.x) < 0.5f)
						bChange = true;
				}
				else if(pos.y != vMinPos.y)
				{
					if(Mathf.Abs(pos.y - vMinPos.y) < 0.5f)
						bChange = true;
				}

				// 位置修正
				if(bChange)
				{
					// The blow cell pushes the player back, opposite to the approach direction.
					// The loop steps away from the blow cell one cell at a time and ends on the
					// last cell before the grid edge or a wall or blow cell; if the very next cell
					// is blocked, the player stays on the blow cell itself.
					m_bDamageFlg = true;
					bool bStop = false;	// 止まるかどうかの判断
					int iAdd = 1;

					int iHitPanelNum = iRouteNum;
					
					// 止まるパネルを探す
					while(!bStop)
					{
						bool bDir = false;
						iHitPanelNum = iRouteNum;


						// 方向ベクトルによる
						if(pos.x - vMinPos.x < 0)
						{
							// Example, row 4, blow cell 5 approached from cell 9: the target x is
							// smaller, so steps go +4. Candidates 9 and 13 are free, and at 13 the
							// last-column test fires, so iHitPanelNum ends as 13. The edge test
							// runs on the cell already reached before the candidate is read, so
							// m_Panel is never indexed past the grid.
							iRouteNum = m_iRoute[m_iRouteCnt] + m_iPanelRow * iAdd;
							if(iHitPanelNum >= m_iPanelMax-m_iPanelRow)
								bDir = true;
						}
						else if(pos.x - vMinPos.x > 0)
						{
							iRouteNum = m_iRoute[m_iRouteCnt] - m_iPanelRow * iAdd;
							if(iHitPanelNum < m_iPanelRow)
								bDir = true;
						}
						else if(pos.y - vMinPos.y < 0)
						{
							iRouteNum = m_iRoute[m_iRouteCnt] -1 * iAdd;
							if(iHitPanelNum % m_iPanelRow == 0)
								bDir = true;
						}
						else if(pos.y - vMinPos.y > 0)
						{
							iRouteNum = m_iRoute[m_iRouteCnt] +1 * iAdd;
							if(iHitPanelNum % m_iPanelRow == m_iPanelRow-1)
								bDir = true;
						}
						// 画面外なら、ループ終了
						if(!bDir)
						{
							// 地形パネルの中に止まるパネルがあったら
							if(StopPanel(m_Panel[iRouteNum].enTerr))
							{
								bStop = true;
							}
							else
							{
                                iAdd += 1;
							}
						}
						// ループ終了
						else
						{
							bStop = true;
						}
					}

					// 位置修正
					pos = m_Panel[iHitPanelNum].vPos;
					// The landing cell becomes route entry 0, the start of the next plan, and the
					// hit costs 3 HP.
					m_iRoute[0] = iHitPanelNum;
					pMin.GetComponent<PlayerMove>().SetMinAct(2);
                    pMin.GetComponent<PlayerMove>().m_iHP -= 3;
					// iRouteNum goes back to the blow cell so the bChange block below updates that
					// cell's terrain object.
					iRouteNum = m_iRoute[m_iRouteCnt];
				}
			break;

				// マップパネルだったら
			case PuzzleBase.enTerrPanel.enTerr_Map:
			
				// Standing on a map cell consumes it, makes it the new route start and sets
				// m_bMapFlg, which ActSwitch case 4 reads to resume picking from here.
				if(pos.x == vMinPos.x && pos.y == vMinPos.y)
				{
					m_Panel[iRouteNum].enTerr = PuzzleBase.enTerrPanel.enTerr_Normal;
					m_iRoute[0] = iRouteNum;
					m_bMapFlg = true;
					GameObject[] gPanelObj = GameObject.FindGameObjectsWithTag("PanelTerr");
					foreach(GameObject gObj in gPanelObj){
						if(gObj.GetComponent<TerrPanel>().m_iPanelNum == iRouteNum)
						{
							gObj.GetComponent<TerrPanel> ().SetResetFlg (true);
						}
					}
					bChange = true;
				}
			break;
		}
		// ルート情報再配置
		if(bChange)
		{
			// シーンを思考時間に戻す
			GameObject.Find ("SceneMain").GetComponent<SceneMain>().m_bThikTime = true;

			// Any interruption ends the move: SceneMain goes back to thinking time, every panel
			// loses its action state, and the line endpoints collapse onto the stop position so
			// the next pick starts a fresh segment there.
			GameObject[] gPanels = GameObject.FindGameObjectsWithTag("Panel");
			foreach(GameObject g in gPanels){
				g.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Null;
			}

			GameObject[] gPanelObj = GameObject.FindGameObjectsWithTag("PanelTerr");
			foreach(GameObject g in gPanelObj){
				if(g.GetComponent<TerrPanel>().m_iPanelNum==iRouteNum)
				{
					g.GetComponent<TerrPanel> ().m_iActSwitch = 1;
				}
			}

			m_vLinePos[0] = pos;
			m_vLinePos[0].z = -1.1f;
			m_vLinePos[1] = m_vLinePos[0];
		}


		// プレイヤーの目的地を変更する
		pMin.GetComponent<PlayerMove>().SetMinTarPos(pos);
	}

	/// <summary>
	/// Rebuilds the route after the player was stopped, based on the terrain of the current target
	/// entry, then picks the resulting panel, makes its neighbours pickable and resets the counters
	/// for planning.
	/// </summary>
	public void HitInit(){

		int iRouteNum = m_iRoute[m_iRouteCnt];
		// 地形による特性によって、ルート情報を変更
		switch(m_Panel[iRouteNum].enTerr)
		{
			// 壁なら１マス前に止まる
			case PuzzleBase.enTerrPanel.enTerr_Wall:
				// Wall: step back one entry, clear the whole route including slot 0, then store
				// that cell as the new start.
				iRouteNum = m_iRoute[m_iRouteCnt - 1];
				for (int i = 0; i < m_iPanelMax + 2; i++)
					m_iRoute[i] = -1;

				m_iRoute[0] = iRouteNum;
			break;

			// 吹き飛ばしなら止まる
			case PuzzleBase.enTerrPanel.enTerr_Blow:
				// Blow: keep entry 0, which PlayerMove set to the landing cell, and clear every
				// later entry.
				for (int i = 1; i < m_iPanelMax + 2; i++)
					m_iRoute[i] = -1;
				iRouteNum = m_iRoute[0];
			break;

			// 回復パネルならオフに
			case PuzzleBase.enTerrPanel.enTerr_HPUp:
				// Recovery and map cells only switch the terrain object at entry 0 back to Normal;
				// the route and iRouteNum are left unchanged.
				GameObject[] gPanelObj = GameObject.FindGameObjectsWithTag("PanelTerr");
				foreach(GameObject g in gPanelObj){
					if(g.GetComponent<TerrPanel>().m_iPanelNum ==m_iRoute[0])
					{
						g.GetComponent<TerrPanel>().m_enTerrSwitch = PuzzleBase.enTerrPanel.enTerr_Normal;
					}
				}
			break;

			// マップパネルならオフに
			case PuzzleBase.enTerrPanel.enTerr_Map:
				gPanelObj = GameObject.FindGameObjectsWithTag("PanelTerr");
				foreach(GameObject g in gPanelObj){
					if(g.GetComponent<TerrPanel>().m_iPanelNum ==m_iRoute[0])
					{
						g.GetComponent<TerrPanel>().m_enTerrSwitch = PuzzleBase.enTerrPanel.enTerr_Normal;
					}
				}
			break;

			// 通常パネルならパネルのスタートを目的地に
			default:
				// ルートに目的地が登録してあったら
				for(int i=1;i<m_iPanelMax+2;i++)
					m_iRoute[i] = -1;
				
				iRouteNum = m_iRoute[0];
			break;
		}



		// パネルのアクションを変更
		m_GObjPanelStore[iRouteNum].GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Pick;
		// ピックフラグ変更
		PikPossSeting(iRouteNum);

		// Planning resumes with one entry already in place, so m_iRouteCnt starts at 1, and state
		// 5 keeps the pick marker active.
		m_iMoveCnt = 0;
		m_iRouteCnt = 1;
		m_iPickPanelNum = -1;
		m_iActSwitch = 5;
		m_bMovePoss = false;
		m_bDamageFlg = false;
	}

	// パネルのアクション初期化
	private void ActInit()
	{
		// ステージが変更したなら
		if(m_bStartFlg && m_iActSwitch == 0)
		{
			// Runs once per start request: m_bStartFlg is cleared below for every level, and state
			// 1 is set so this block is skipped until the next request.
			float fLine = 0.2f;

			// ステージ番号によるパネル数・目的地の変更
			switch(m_iLevel)
			{
				// Level table sets the side length m_iPanelRow and the goal time. Levels 2 and 3
				// share 4 by 4, levels 4 to 6 share 5 by 5, and levels 7 and 8 share 6 by 6. Level
				// 0 sets neither value and keeps the previous ones.
				case 0: // チュートリアル
				break;
					
				case 1: // フィールド　小
					m_iPanelRow = 3;
					m_iGoalTime = 15;
				break;

				case 2: // フィールド 中
				case 3: // フィールド 大
					m_iGoalTime = 20;
					m_iPanelRow = 4;
				break;

				case 4: // フィールド　大2
				case 5: // フィールド　大3
				case 6: // フィールド　大3.5
					m_iGoalTime = 25;
					m_iPanelRow = 5;
				break;

				case 7: // フィールド　大4
				case 8: // フィールド　大5
					m_iGoalTime = 30;
					m_iPanelRow = 6;
				break;

				case 9: // フィールド　大6
					m_iGoalTime = 30;
					m_iPanelRow = 7;
				break;

				case 10: // フィールド　大7
					m_iGoalTime = 30;
					m_iPanelRow = 8;
				break;

				case 11: // フィールド　隠し
					// Level 11 marks the game cleared, which skips the rebuild below and stops
					// Update from running ActSwitch.
					m_bClearFlg = true;
				break;
			}
			// ステージ再生成変数を初期値に戻す
			m_bStartFlg = false;
			if(!m_bClearFlg)	// ステージをクリアしていなかったら
			{
				// 各変数の初期化
				m_bDamageFlg = false;
				m_bMovePoss = false;
				m_iMoveCnt = 0;
                m_iRouteCnt = 0;
				m_iPickPanelNum = -1;
				m_iActSwitch = 1;
				// The panel count is the square of the side, for example 25 for a 5 by 5 board.
				m_iPanelMax = m_iPanelRow;		// パネル数を変数にセット
				m_iPanelMax *= m_iPanelMax;	// パネル数の掛け算
				m_vLinePos [0] = new Vector3 (0f, 0f, 0f);
				m_vLinePos [1] = new Vector3 (0f, 0f, 0f);


				// パネルのサイズ計算
				fLine /= m_iPanelRow - 2;
				// Example with m_fBoardSize 6 and 4 panels per side: fLine = 0.2 / 2 = 0.1 and
				// m_fScale = 6 / 4 - 0.1 = 1.4, so each panel plus one gap spans 1.5.
				m_fScale = m_fBoardSize / m_iPanelRow - fLine;

				// 配列生成
				m_Panel = new PANELSTAT[m_iPanelMax + 2];
                // Two spare slots beyond the grid; the route-clearing loops run to m_iPanelMax +
                // 2, so the route array must keep this length.
                m_iRoute = new int[m_iPanelMax + 2];
                m_GObjPanelStore = new GameObject[m_iPanelMax+2];
				m_GObjOtherPanle = new GameObject[2];

				// 配列初期化
				for(int i = 0; i < m_iPanelMax + 2; i++)
				{
					m_Panel[i].Init ();
					m_GObjPanelStore[i] = null;
				}
				// 配列初期化
				for(int i = 0; i < m_iPanelMax + 2; i++)
					m_iRoute[i] = -1;

				m_GObjOtherPanle[0] = null;
				m_GObjOtherPanle[1] = null;

				// 地形パネル設置
				TerrainSeting ();

				GameObject.Find ("PlayerMin").GetComponent<Player> ().m_iDire = 1;	// プレイヤーの初期方向を変更
			}
		}
	}

	// アクション動作
	private void ActSwitch()
	{
		// States 1 and 4 run once and advance, while 0, 3 and 5 stay put. No case 2 exists here,
		// so after spawning the machine waits until SetActSwitch changes the state.
		switch(m_iActSwitch)
		{
			case 0:
			break;
        	
			// パネルの生成
			case 1:

				int iCnt = 0;	// パネル数カウント用変数

				// パネル間隔
				float fLine = 0.2f;
				fLine /= m_iPanelRow - 2;

				// スタートパネルのサイズ計算
				m_StartPanel.vScale = new Vector3(m_fScale, m_fScale, 1f);
				// The start panel sits one step below the bottom of the first column. With the 6
				// and 1.4 example, x = -3 + 0.7 = -2.3, the first column's x, and y = -3 + 0.7 -
				// 1.4 = -3.7, one 1.5 step below the bottom row at -2.2.
				m_StartPanel.vPos.x = -m_fBoardSize / 2f + m_fScale / 2f;
				m_StartPanel.vPos.y = -m_fBoardSize / 2f + m_fScale / 2f - m_fScale;
				m_StartPanel.vPos.z = -0.5f;

				// スタートパネル生成＋パネル情報セット
				m_GObjPanel.transform.localScale = m_StartPanel.vScale;
				// The start panel gets number -1 and begins in the picked state, so the first pick
				// extends from it.
				m_GObjPanel.transform.position = m_StartPanel.vPos;
				m_GObjPanel.GetComponent<Panel>().m_iPanelNum = -1;
				m_GObjPanel.GetComponent<Panel>().m_GObjParent = gameObject;
				m_GObjPanel.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Pick;
				Instantiate(m_GObjPanel);

				// 地形パネルパネル生成＋情報セット
				m_GObjTerr.transform.localScale = m_StartPanel.vScale;		// サイズ変更
				m_GObjTerr.transform.position = m_StartPanel.vPos;			// オブジェクト位置変更
				m_GObjTerr.GetComponent<TerrPanel>().m_GObjParent = gameObject;
				m_GObjTerr.GetComponent<TerrPanel>().m_iPanelNum = -1;
				m_GObjTerr.GetComponent<TerrPanel>().m_enTerrSwitch = PuzzleBase.enTerrPanel.enTerr_Normal;		// 地形パネル変更
                Instantiate(m_GObjTerr);

				// プレイヤーの位置を変更
				Vector3 vPos = m_StartPanel.vPos;
				// The player is placed on the start panel, shifted a further m_fScale / 4 along
				// negative z, at half a panel's size.
				vPos.z -= m_fScale / 4f;
				GameObject.Find("Player").GetComponent<PlayerMove>().SetMinPos(vPos);
                GameObject.Find("PlayerMin").GetComponent<Player>().m_vGround = vPos;
				vPos = new Vector3(m_fScale / 2f, m_fScale / 2f, m_fScale / 2f);
				GameObject.Find("Player").GetComponent<PlayerMove>().SetMinScale(vPos);
				GameObject.Find ("Player").GetComponent<PlayerMove>().SetMinAct (0);

				// ゴールパネルのサイズ計算
				m_GoalPanel.vScale = new Vector3(m_fScale, m_fScale, 1f);
				// The goal panel, number -2, sits one step above the top of the last column. With
				// the same numbers, x = 3 - 0.7 - 0.1 = 2.2, which equals the last column at -2.3
				// + 3 * 1.5, and y = 3 - 0.7 + 1.5 = 3.8.
				m_GoalPanel.vPos.x = m_fBoardSize / 2f - m_fScale / 2f - fLine;
				m_GoalPanel.vPos.y = m_fBoardSize / 2f - m_fScale / 2f + (m_fScale + fLine);
				m_GoalPanel.vPos.z = -0.5f;
			
				// ゴールパネル生成＋情報セット
				m_GObjPanel.GetComponent<Panel>().transform.localScale = m_GoalPanel.vScale;
				m_GObjPanel.GetComponent<Panel>().transform.position = m_GoalPanel.vPos;
				m_GObjPanel.GetComponent<Panel>().m_iPanelNum = -2;
				m_GObjPanel.GetComponent<Panel>().m_GObjParent = gameObject;
				m_GObjPanel.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Null;
				Instantiate(m_GObjPanel);

				// 地形パネルゴールパネル生成＋情報セット
				m_GObjTerr.transform.localScale = m_GoalPanel.vScale;
				m_GObjTerr.transform.position = m_GoalPanel.vPos;
				m_GObjTerr.GetComponent<TerrPanel>().m_iPanelNum = -2;
				m_GObjTerr.GetComponent<TerrPanel>().m_enTerrSwitch = PuzzleBase.enTerrPanel.enTerr_Normal;
                Instantiate(m_GObjTerr);

				// ゴールボードの位置変更
				Vector3 vgoalBorPos = m_GoalPanel.vPos;
				Vector3 vgoalBorSca = m_GoalPanel.vScale;
				// The goal board is raised by half a panel, moved 0.1 along negative z and widened
				// by a quarter.
				vgoalBorPos.z -= 0.1f;
				vgoalBorPos.y += vgoalBorSca.y/2f;
				vgoalBorSca.x += vgoalBorSca.x/4f;
				GameObject.Find("GoalBoard").transform.position = vgoalBorPos;
				GameObject.Find("GoalBoard").transform.localScale = vgoalBorSca;
			
				// 通常パネル生成
				for(int i = 0; i < m_iPanelRow; i++)
				{
					for(int j = 0; j < m_iPanelRow; j++)
					{
						// パネル間隔の大きさに合わせて、パネルの位置を変更
						float fStartPosX = -m_fBoardSize / 2f + m_fScale / 2f;
						float fStartPosY = m_fBoardSize / 2f - m_fScale / 2f;
						// Outer i is the column (x grows) and inner j the row (y falls from the
						// top), so iCnt = i * m_iPanelRow + j, the numbering every index
						// calculation in this class relies on.
						vPos.x = fStartPosX + i * (m_fScale + fLine);
						vPos.y = fStartPosY - j * (m_fScale + fLine);

						// パネルサイズ計算
						m_Panel[iCnt].vScale = new Vector3(m_fScale, m_fScale, 1f);
						m_Panel[iCnt].vPos =new Vector3(vPos.x, vPos.y, -0.5f);
						m_Panel[iCnt].enTerr = m_enTerr[iCnt];
					
						// パネル生成
						m_GObjPanel.GetComponent<Panel>().transform.localScale = m_Panel[iCnt].vScale;
						m_GObjPanel.GetComponent<Panel>().transform.position = m_Panel[iCnt].vPos;
						m_GObjPanel.GetComponent<Panel>().m_iPanelNum = iCnt;
						m_GObjPanel.GetComponent<Panel>().m_GObjParent = gameObject;
						m_GObjPanel.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Null;
                        Instantiate(m_GObjPanel);

						// 地形パネル情報セット+生成
						m_GObjTerr.transform.localScale = m_Panel[iCnt].vScale;
						m_GObjTerr.transform.position = m_Panel[iCnt].vPos;
						m_GObjTerr.GetComponent<TerrPanel>().m_enTerrSwitch = m_enTerr[iCnt];
						m_GObjTerr.GetComponent<TerrPanel>().m_iPanelNum = iCnt;
                        Instantiate(m_GObjTerr);

						iCnt++;
					}
				}

				// ラインの初期化
				m_vLinePos [0] = m_StartPanel.vPos;
				// The route line starts at the start panel with both endpoints equal, meaning no
				// segment yet.
				m_vLinePos [0].z = -1.1f;
				m_vLinePos [1] = m_vLinePos [0];

				m_iActSwitch++;
			break;

			case 3:
			break;

			// ピックできるパネルの設定
			case 4:
				// マップパネルならマップパネルをピックフラグを立てる
				if(m_bMapFlg){
					// After a map cell stopped the player, picking resumes from route entry 0
					// instead of from the start.
					m_GObjPanelStore [m_iRoute [0]].GetComponent<Panel> ().m_enActSwicth = PuzzleBase.enAction.enAct_Pick;
					PikPossSeting (m_iRoute [0]);
					m_bMapFlg = false;
				}
				else
				{
                    Debug.Log(m_iActSwitch);
					// スタートパネル番号検査
					GameObject[] gPanel = GameObject.FindGameObjectsWithTag("Panel");
					foreach(GameObject g in gPanel){
						// Otherwise only the bottom cell of the first column, next to the start
						// panel, becomes pickable.
						if(g.GetComponent<Panel>().m_iPanelNum == m_iPanelRow-1)
							g.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_PickPoss;
					}
				}
				m_iActSwitch++;
			break;

			// ピックしている状態
			case 5:
				// The pick marker is one panel plus one gap wide, so it also covers the spacing
				// around the panel.
				Vector3 vPickScale = new Vector3(m_fScale + 0.2f / (m_iPanelRow-2), m_fScale + 0.2f / (m_iPanelRow-2), 1f);
				if(GameObject.FindWithTag ("Pick") != null)
				{
					GameObject.FindWithTag ("Pick").transform.localScale = vPickScale;
				}
			break;
		}
	}

	// コントロール
	public void Control()
	{
		// マウスポインタを指す方向・位置で判定するための生成
		m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// パネルに当たっていたら
		if(Physics.Raycast(m_ray.origin,m_ray.direction,out m_hit,Mathf.Infinity) 
		   && m_hit.collider.tag == "Panel")
		{
            // The start panel (-1) is ignored on hover; grid panels and the goal (-2) respond.
            int i = m_hit.collider.GetComponent<Panel>().m_iPanelNum;
			// 通常のパネルなら
			if(i >= 0 || i == -2)
			{
				//Hitしたパネルのオブジェクトポインタを格納
				m_GObjHitPanel = m_hit.collider.GetComponent<Panel>().gameObject;

				// オブジェクトをピックしているオブジェクトのポインタor位置・パネルサイズを変更
				m_vPickPos = m_hit.collider.transform.position;
				// z = -0.498 puts the marker just off the panel plane at -0.5.
				m_vPickPos.z = -0.498f;

				// ピックしていなければ、ピック生成
				if (m_iPickPanelNum == -1)
				{
					// The marker object is created only while m_iPickPanelNum is -1, a value that
					// ActInit and HitInit restore.
					GameObject.Find ("SceneMain").GetComponent<SceneMain>().SetingPickObj (m_vPickPos);
				}

				// ピック位置を変更
				SetPickPos(m_vPickPos);

				// パネル番号をm_iPickPanelNumに入れる
				m_iPickPanelNum = m_GObjHitPanel.GetComponent<Panel>().GetPNum();

				// 左クリックの確認
				if(m_bLeftClickFlg){
					// m_bLeftClickFlg was set at the end of the previous call, so a click acts one
					// call later, on whichever panel is hovered at that time.
					m_iPickPanelStor = m_iPickPanelNum;
					
					// ピック関数を実行
					PanleSet();
				}
				
			}
		}

		// 左クリック確認
		if(Input.GetMouseButton(0)){
			// 前に左クリックしたパネルではなかったら
			if(m_iPickPanelStor != m_iPickPanelNum)
				m_bLeftClickFlg = true;
			else
				m_bLeftClickFlg = false;
		}
		else
		{
			// Holding the button over the same panel does not repeat the action; releasing clears
			// the memory so the next press on any panel counts.
			m_iPickPanelStor = -100;
			m_bLeftClickFlg = false;
		}
	}

	// ピック設置 （ピック決定状態に・ラインを引く・ピックできるパネルを登録する・ルート情報のセット）
	private void PanleSet()
	{
		// Two cases: clicking a pickable neighbour extends the route, and clicking the current
		// head of the route removes it.
		int pNum = m_iPickPanelNum;		// ピックパネル番号変数に入れる
		switch(m_GObjHitPanel.GetComponent<Panel> ().GetAction()){
			case PuzzleBase.enAction.enAct_PickPoss:
				// もし、ピックできるパネルだったらピックパネルにする
					
				// 前のピックパネルをピック出来るパネルにして、自分をピックパネルにする
				GameObject[] gPanel = GameObject.FindGameObjectsWithTag("Panel");
				foreach(GameObject g in gPanel){
					// Old candidates are cleared and the previous head becomes Decision, which
					// PikPossSeting never turns back into pickable, so the route cannot cross
					// itself.
					if(g.GetComponent<Panel>().m_enActSwicth == PuzzleBase.enAction.enAct_PickPoss)
						g.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Null;
					else if(g.GetComponent<Panel>().m_enActSwicth == PuzzleBase.enAction.enAct_Pick)
						g.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Decision;
				}

				//　ピック状態に
				m_GObjHitPanel.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Pick;

				// ラインセット
				if(m_vLinePos[1] == m_vLinePos[0]){	// 同じ場所からのピックだったら
					// Equal endpoints mean no segment yet, so the new segment starts where the
					// last one ended; otherwise it starts at the panel of the previous route
					// entry.
					m_vLinePos[0] = m_vLinePos[1];
					m_vLinePos[0].z = -1.1f;
				}
				else
				{	// 同じ場所からのピックではなかったら
					m_vLinePos[0] = m_GObjPanelStore[m_iRoute[m_iRouteCnt-1]].transform.position;
					m_vLinePos[0].z = -1.1f;
				}
				// 次のライン位置
				m_vLinePos[1] = m_GObjHitPanel.GetComponent<Panel>().transform.position;
				m_vLinePos[1].z = -1.1f;
				// The segment is drawn with width m_fScale / 10 and the marker position, which the
				// undo branch later uses to find and destroy Line objects at that position.
				GameObject.Find("SceneMain").GetComponent<SceneMain>().LineDraw(m_vLinePos, m_fScale / 10f, m_vPickPos);

				// ピックできるパネルをセット
				PikPossSeting (pNum);

				// ルート情報セット
				m_iRoute[m_iRouteCnt] = pNum;
				// The new cell is appended, and m_iRouteCnt now equals the number of picked cells.
				m_iRouteCnt++;
            break;

            case PuzzleBase.enAction.enAct_Pick:
				// 一つ戻る
				if(m_iRouteCnt >= 1){
					// Undo drops the last entry, clears candidates and the Line objects placed at
					// this marker position, and makes this panel a candidate again. The dropped
					// value stays in m_iRoute until the next pick overwrites it, and it is read
					// below for the line.
					m_iRouteCnt--;
				
					// ピック出来るパネル解除
					gPanel = GameObject.FindGameObjectsWithTag("Panel");
					foreach(GameObject g in gPanel){
						if(g.GetComponent<Panel>().m_enActSwicth == PuzzleBase.enAction.enAct_PickPoss)
							g.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Null;
					}

					// ピックラインを消す
					GameObject[] gLine = GameObject.FindGameObjectsWithTag("Line");
					foreach(GameObject g in gLine){
						if(g.transform.position == m_vPickPos)
							Destroy(g);
					}

					// ピックされたら消える
					m_GObjHitPanel.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_PickPoss;

					// カウントが1以上続く場合
					if(m_iRouteCnt > 0){
						// ピックするとピックのパネルになる
						m_GObjPanelStore[m_iRoute[m_iRouteCnt-1]].GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Pick;
						
						// ラインセット
						PikPossSeting (m_iRoute[m_iRouteCnt-1]);

						// ラインの情報を変更
						int iPickNum = m_iRoute[m_iRouteCnt];
						// The endpoints are set to the segment just removed, from the previous
						// entry to the dropped one, so they differ and the next pick draws from
						// the previous entry.
						if(iPickNum >= 0){
							m_vLinePos [1] = m_GObjPanelStore [iPickNum].transform.position;
							m_vLinePos [1].z = -1.1f;
						}
						else if(iPickNum == -2){
							m_vLinePos [1] = m_GoalPanel.vPos;
							m_vLinePos [1].z = -1.1f;
						}
						m_vLinePos[0] = m_GObjPanelStore[m_iRoute[m_iRouteCnt-1]].transform.position;
						m_vLinePos[0].z = -1.1f;
					}
					else{
						// With no entries left, the endpoints collapse again so the next segment
						// starts from the same point the first one did.
						m_vLinePos[1] = m_vLinePos[0];
					}
				}
			break;
		}
		
		// Moving is allowed whenever at least one cell is in the route.
		if(m_iRouteCnt != 0){
			m_bMovePoss = true;
		}
		else
		{
			m_bMovePoss = false;
		}
	}
	
	// ピック出来るパネル設置（パラメータにピックしたパネル番号を入れる）
	private void PikPossSeting(int iPickNum){

		// ピック出来るパネル
		bool[] bPickPossSeting = new bool[4];

		// 列の最終パネルではなかったら
		if(iPickNum >= 0)
		{
			// 幅中央左の確認
			if(iPickNum % m_iPanelRow != 0){
				// Neighbours in index terms: -1 and +1 stay in the same column, and -row and +row
				// move to the adjacent column; the modulo tests keep -1 and +1 from wrapping into
				// another column. Row 4, cell 12: 12 % 4 = 0 excludes 11, and 12 < 12 fails, so
				// only 13 and 8 qualify, plus the goal test below. The goal (-2) yields no
				// neighbours.
				bPickPossSeting[0] = true;
			}
			else{
				bPickPossSeting[0] = false;
			}
			// 幅中央右の確認
			if(iPickNum % m_iPanelRow != m_iPanelRow - 1){
				bPickPossSeting[1] = true;
			}
			else{
				bPickPossSeting[1] = false;
			}
			// 列最終でナンバー上の確認
			if(iPickNum >= m_iPanelRow){
				bPickPossSeting[2] = true;
			}
			else{
				bPickPossSeting[2] = false;
			}
			// 列最終で下の確認
			if(iPickNum < m_iPanelMax - m_iPanelRow){
				bPickPossSeting[3] = true;
			}
			else{
				bPickPossSeting[3] = false;
			}
		}
		// ゴールパネルの回りのみピック出来るパネルの設置
		if(iPickNum == m_iPanelMax - m_iPanelRow){
			// Only the top cell of the last column borders the goal panel, so only that cell makes
			// the goal pickable.
			GameObject[] gPickP = GameObject.FindGameObjectsWithTag("Panel");
			foreach(GameObject g in gPickP){
				if(g.GetComponent<Panel>().m_iPanelNum == -2 && g != null)
				{
                    if (g.GetComponent<Panel>().m_enActSwicth != PuzzleBase.enAction.enAct_Decision)
                        g.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_PickPoss;
				}
			}
		}

		// ピック出来るパネルのセットをする
		if(iPickNum >= 0){
			// ピック出来るパネルを通常パネルに変更
			if(bPickPossSeting[0] == true ){
				// Neighbours already in the route (Decision) keep their state.
				if(m_GObjPanelStore[iPickNum-1] != null)
					if(m_GObjPanelStore[iPickNum-1].GetComponent<Panel>().m_enActSwicth != PuzzleBase.enAction.enAct_Decision)
						m_GObjPanelStore[iPickNum-1].GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_PickPoss;
			}
			if(bPickPossSeting[1] == true){
				if(m_GObjPanelStore[iPickNum+1] != null)
					if(m_GObjPanelStore[iPickNum+1].GetComponent<Panel>().m_enActSwicth != PuzzleBase.enAction.enAct_Decision)
						m_GObjPanelStore[iPickNum+1].GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_PickPoss;
			}
			if(bPickPossSeting[2] == true){
				if(m_GObjPanelStore[iPickNum-m_iPanelRow] != null)
					if(m_GObjPanelStore[iPickNum-m_iPanelRow].GetComponent<Panel>().m_enActSwicth != PuzzleBase.enAction.enAct_Decision)
						m_GObjPanelStore[iPickNum-m_iPanelRow].GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_PickPoss;
			}
			if(bPickPossSeting[3] == true){
				if(m_GObjPanelStore[iPickNum+m_iPanelRow] != null)
					if(m_GObjPanelStore[iPickNum+m_iPanelRow].GetComponent<Panel>().m_enActSwicth != PuzzleBase.enAction.enAct_Decision)
						m_GObjPanelStore[iPickNum+m_iPanelRow].GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_PickPoss;
			}
		}
	}

	/// <summary>
	/// Switches from planning to moving: m_iMoveCnt becomes the index of the last entry and
	/// m_iRouteCnt restarts at 0 for PlayerMove, and the marker and candidates are removed. State 0
	/// rebuilds only if a start is requested again.
	/// </summary>
	public void MoveInit()
	{
		m_iMoveCnt = m_iRouteCnt-1 ;
		m_iRouteCnt = 0;
		m_iActSwitch = 0;
		m_bGoalFlg = false;
		Destroy (GameObject.FindWithTag ("Pick"));

		GameObject[] gPanels = GameObject.FindGameObjectsWithTag("Panel");
		foreach(GameObject g in gPanels){
			if(g.GetComponent<Panel>().m_enActSwicth == PuzzleBase.enAction.enAct_PickPoss)
				g.GetComponent<Panel>().m_enActSwicth = PuzzleBase.enAction.enAct_Null;
		}
	}

	// 地形パネルの設置 args:0: 選択ラインのオンオフ 1:ラインごとの設置数 2:ラインごとの地形 3:ゴールのパネル番号
	private void TerrainSeting(bool[] bLineFlg, int[] iTerrs, PuzzleBase.enTerrPanel[] enTerr, int iGoalNum)
	{
		// Places the lines one at a time, checking each with GoalDecision from the start-adjacent
		// cell m_iPanelRow - 1 to iGoalNum. Failed lines are undone and retried, and iChangeCnt
		// escalates: at 10 one earlier line is also backed out, at 20 two, at 25 everything
		// restarts, and at 30 the board is cleared and m_bPanelReset is set for the caller's retry
		// loop. iTerrs, bLineFlg and enTerr need at least m_iPanelRow entries.
		bool bDestinationFlags = false;	// 目的地に到着するかどうかのフラグ

		// 強制パネル配置ストレージ
		PuzzleBase.enTerrPanel[] enTerrStorage = new PuzzleBase.enTerrPanel[m_iPanelMax];
		// Snapshot of the board on entry; every undo restores from it, so undone lines return to
		// what earlier calls placed, not to Normal.
		for(int i=0;i<m_iPanelMax;i++)
			enTerrStorage[i] = m_enTerr[i];

		// パネル配置カウント 配置変更カウント
		int iSettingCnt = 0;
		int iChangeCnt = 0;
		// With m_bPanelReset already set, the method returns without placing anything.
		if(!m_bPanelReset)
		{
			while(iSettingCnt < m_iPanelRow)
			{
				bDestinationFlags = false;
				if(iSettingCnt >= m_iPanelRow)
					break;

				// 目的地に行き着くまで配置
				while(!bDestinationFlags)
				{
					// 配置が０ならBreak判定　ゴールできるかの判断
					if(iTerrs[iSettingCnt] == 0)
					{
						// A zero count skips the line. iChangeCnt is reset here and after a
						// success only while below 10, so once escalation starts it keeps counting
						// across later successes toward the next threshold.
						bDestinationFlags = true;
						if(iChangeCnt < 10)	// 戻ってやり直している間は配置変更カウントを続ける
							iChangeCnt = 0;
						iSettingCnt++;
					}
					else
					{
						// ランダムに設置
						TerrainPanelSeting(bLineFlg[iSettingCnt], iSettingCnt+1, m_iPanelRow, iTerrs[iSettingCnt], enTerr[iSettingCnt]);

						// 目的地に行くことが出来るかどうか判断する
						bDestinationFlags = GoalDecision(m_iPanelRow-1, bLineFlg[iSettingCnt], iGoalNum);

						// もし出来なかったら
						if(!bDestinationFlags)
						{
							Debug.Log("設置変更1");
							// 再配置する
							if(bLineFlg[iSettingCnt])
							{
								// Undo the failed line: for a row, cells iSettingCnt, iSettingCnt
								// + row and so on; for a column, the block from iSettingCnt * row
								// up to the next column.
								for(int i =iSettingCnt;i < m_iPanelMax;i += m_iPanelRow)
								{
									m_enTerr[i] = enTerrStorage[i];
								}
							}
							else
							{
								for(int i =iSettingCnt*m_iPanelRow;i < (iSettingCnt+1) * m_iPanelRow;i++)
								{
									m_enTerr[i] = enTerrStorage[i];
								}
							}

							// 配置変更カウントをチェック
							iChangeCnt++;
							// Ten failures: also undo the previous line and step back so that line
							// is redrawn before this one.
							if(iChangeCnt == 10)
							{
								Debug.Log("設置変更2");
								if(iSettingCnt - 1 >= 0)
								{
									if(bLineFlg[iSettingCnt - 1])
									{
										for(int i =iSettingCnt - 1;i < m_iPanelMax;i += m_iPanelRow)
										{
											m_enTerr[i] = enTerrStorage[i];
										}
									}
									else
									{
										for(int i =(iSettingCnt - 1)*m_iPanelRow;i < (iSettingCnt)*m_iPanelRow;i++)
										{
											m_enTerr[i] = enTerrStorage[i];
										}
									}
									iSettingCnt--;
								}
							}
							else if(iChangeCnt == 20)
							{
								Debug.Log("設置変更3");
								// 再配置する
								if(bLineFlg[iSettingCnt])
								{
									// Twenty failures: undo this line and the two before it, then
									// step back two lines, or one near the start.
									for(int i =iSettingCnt;i < m_iPanelMax;i += m_iPanelRow)
									{
										m_enTerr[i] = enTerrStorage[i];
										if(iSettingCnt - 1 >= 0)
										{
											m_enTerr[i-1] = enTerrStorage[i-1];
										}
										if(iSettingCnt - 2 >= 0)
										{
											m_enTerr[i-2] = enTerrStorage[i-2];
										}
									}
								}
								else
								{
									for(int i =iSettingCnt*m_iPanelRow;i < (iSettingCnt+1) * m_iPanelRow;i++)
									{
										m_enTerr[i] = enTerrStorage[i];
										if(i - m_iPanelRow >= 0)
										{
											m_enTerr[i - m_iPanelRow] = enTerrStorage[i - m_iPanelRow];
										}
										if(i - m_iPanelRow * 2 >= 0)
										{
											m_enTerr[i - m_iPanelRow * 2] = enTerrStorage[i - m_iPanelRow * 2];
										}
									}
								}
                                if (iSettingCnt - 2 >= 0)
                                {
									iSettingCnt = iSettingCnt - 2;
								}
								else if(iSettingCnt - 1 >= 0)
								{
									iSettingCnt--;
								}
							}
							else if(iChangeCnt == 25)
							{
								// Twenty-five failures: restore the whole snapshot and restart
								// from the first line.
								Debug.Log("設置変更4");
								// 再配置する
								for(int i =0;i < m_iPanelMax;i++)
								{
									m_enTerr[i] = enTerrStorage[i];
								}
								iSettingCnt = 0;
							}
							else if(iChangeCnt == 30)
							{
								// Thirty failures: give up. The board becomes all Normal,
								// including earlier placements, and m_bPanelReset tells the caller
								// to start over; the loops exit because iSettingCnt reaches
								// m_iPanelRow.
								Debug.Log("設置変更5");
								// 再配置する
								for(int i =0;i < m_iPanelMax;i++)
								{
									m_enTerr[i] = PuzzleBase.enTerrPanel.enTerr_Normal;
								}
								bDestinationFlags = true;
								iSettingCnt = m_iPanelRow;
								m_bPanelReset = true;
							}
						}
						else
						{
							//配置成功
							Debug.Log("配置成功");
							if(iChangeCnt < 10)	// 戻ってやり直している間は配置変更カウントを続ける
								iChangeCnt = 0;
							iSettingCnt++;
						}
					}
				}
			}
		}
	}	

	// 地形パネルの設置 args:0: 選択ラインのオンオフ 1:設置ライン数(場所) 2:行数・列数 3:設置数 4:地形
	private void TerrainPanelSeting(bool bLine, int iLineNum, int iPanels, int iTerrMax, PuzzleBase.enTerrPanel enTer)
	{
		// Puts iTerrMax cells of enTer into one line at random, and only onto Normal cells. With
		// bLine the line is row iLineNum - 1, cells (iLineNum - 1) + k * m_iPanelRow; otherwise it
		// is column iLineNum - 1. The loop ends only after every cell is placed, so the line must
		// hold at least iTerrMax Normal cells; an iTerrMax of 0 places nothing.
		int iRand;
		int[] iChoices = new int[iTerrMax];
		for(int i=0;i < iTerrMax;i++)
			iChoices[i] = -1;

		// 設置最大数が０になるまでランダム配置
		while(iTerrMax != 0)
		{
			// ランダム関数実行
			iRand = UnityEngine.Random.Range(0, iPanels);

			// 被っていないか判断
			if(iChoices[iTerrMax - 1] != iRand){
				// iChoices remembers only the last draw for the current count, so this rejects an
				// immediate repeat; the Normal test below is what keeps placed cells from being
				// overwritten.
				iChoices[iTerrMax - 1] = iRand;

				// 縦横判断
				if(bLine)
				{
					// 設置先に地形パネルが配置されているかどうか
					if(m_enTerr[(iLineNum-1) + iRand * m_iPanelRow] == PuzzleBase.enTerrPanel.enTerr_Normal)
					{
						// 地形パネル配置
						m_enTerr[(iLineNum-1) + iRand * m_iPanelRow] = enTer;
						iTerrMax--;
					}
				}
				else
				{
					if(m_enTerr[(iLineNum-1)*m_iPanelRow + iRand] == PuzzleBase.enTerrPanel.enTerr_Normal)
					{
						// 地形パネル配置
						m_enTerr[(iLineNum-1)*m_iPanelRow + iRand] = enTer;
						iTerrMax--;
					}
				}
			}
		}
	}

	// 地形配置の時に目的地に行くことが出来るかどうかを判断する
	private bool GoalDecision(int iStartNum, bool bLine, int iGoalNum){

		// スタートが止まるパネルだったら、false
		if(StopPanel(m_enTerr[iStartNum]))
			return false;

		// Depth-first search from iStartNum over cells that are not walls or blow cells; a stop
		// panel at the start fails at once.
		int iRuCnt = 0;
		int[] iRu = new int[m_iPanelMax];	// 行ける道セットルート
		for(int i = 0;i < m_iPanelMax; i++)
			iRu[i] = -1;
		
		iRu[0] = iStartNum;

		// Reset before each search so the logged call count covers a single search.
		m_iPanelSetCnt = 0;

		// 移動判断
		if(MoveDecision (iStartNum, iRuCnt+1, iRu, bLine, iGoalNum))
			return true;
		else
			return false;
	}

	// 地形配置の時に目的地に行くことが出来るかどうかを判断する
	private bool MoveDecision(int iPanelNum, int iRuCnt, int[] iRu, bool bLi, int iGoNum){

		m_iPanelSetCnt++;
        Debug.Log(m_iPanelSetCnt);

		// iRuteNum is the same array object as iRu at every level of recursion. The current path
		// occupies indices below iRuCnt, so a cell on the path is never entered twice and the
		// search ends; cells written by a failed branch stay blocked until a sibling overwrites
		// that slot.
		int[] iRuteNum = iRu;
		bool bSearch = false;		// 同じパネルを通っていないかどうかの判断
		// ゴールが着いたら終了
		if(iGoNum == iPanelNum)
		{
			return true;
		}

		// ゴールじゃなかったら続行
		if(m_iPanelMax > iPanelNum)
		{
			// 途中のパネルを通っていないかどうかの判断
			// 左
			if(iPanelNum % m_iPanelRow != 0 && !StopPanel(m_enTerr[iPanelNum-1])){		// 左端じゃなかったら
				// Each direction is tried only if the neighbour is inside the grid, is not a stop
				// panel and is not already in iRuteNum. The order is -1, +1, -row, +row, and the
				// first branch that reaches iGoNum returns true all the way up.
				for(int i = 0;i < m_iPanelMax;i++){
					if(iRuteNum[i] == iPanelNum - 1)
						bSearch = true;
				}

				// もし通っていなかったら再起
				if(!bSearch){
					iRuteNum[iRuCnt] = iPanelNum - 1;
					if(MoveDecision(iPanelNum - 1, iRuCnt+1, iRuteNum, bLi, iGoNum))
						return true;
				}
			}
			
			bSearch = false;
			// 右
			if(iPanelNum % m_iPanelRow != m_iPanelRow-1 && !StopPanel(m_enTerr[iPanelNum+1])){		// 右のパネルが最後尾ではなかったら
				for(int i = 0;i < m_iPanelMax;i++){
					if(iRuteNum[i] == iPanelNum + 1)
						bSearch = true;
				}

				// もし通っていなかったら再起
				if(!bSearch){
					iRuteNum[iRuCnt] = iPanelNum + 1;
					if(MoveDecision(iPanelNum + 1, iRuCnt+1, iRuteNum, bLi, iGoNum))
						return true;
				}
			}

			bSearch = false;
			// 上
			if(iPanelNum >= m_iPanelRow  && !StopPanel(m_enTerr[iPanelNum-m_iPanelRow])){		// 上が最初のパネルじゃなかったら
				for(int i = 0;i < m_iPanelMax;i++){
					if(iRuteNum[i] == iPanelNum - m_iPanelRow)
						bSearch = true;
				}

				// もし通っていなかったら再起
				if(!bSearch){
					iRuteNum[iRuCnt] = iPanelNum - m_iPanelRow;
					if(MoveDecision(iPanelNum - m_iPanelRow, iRuCnt+1, iRuteNum, bLi, iGoNum))
						return true;
				}
			}

			bSearch = false;
			// 下
			if(iPanelNum < m_iPanelMax - m_iPanelRow && !StopPanel(m_enTerr[iPanelNum+m_iPanelRow])){		// 下が最後尾じゃなかったら
				for(int i = 0;i < m_iPanelMax;i++){
					if(iRuteNum[i] == iPanelNum + m_iPanelRow)
						bSearch = true;
				}

				// もし通っていなかったら再起
				if(!bSearch){
					iRuteNum[iRuCnt] = iPanelNum + m_iPanelRow;
					if(MoveDecision(iPanelNum + m_iPanelRow, iRuCnt+1, iRuteNum, bLi, iGoNum))
						return true;
				}
			}
		}
		// Reached when every direction failed or the cell number lies past the grid.
		return false;
	}

	// 地形パネルが止まるパネルかどうかを判断する関数
	private bool StopPanel(PuzzleBase.enTerrPanel enTerr){
		// 地形パネルが壁、吹っ飛ばしパネルなら止まるパネル
		if(enTerr == PuzzleBase.enTerrPanel.enTerr_Wall || enTerr == PuzzleBase.enTerrPanel.enTerr_Blow)
			return true;
		else
			return false;
	}
}

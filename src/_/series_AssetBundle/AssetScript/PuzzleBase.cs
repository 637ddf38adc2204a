using UnityEngine;

/// <summary>
/// 継承元クラス
/// ゲームのメインのクラスで使うものをここで宣言して継承させる
/// 変更を加える際にはメールかパートリーダーに連絡を！
/// </summary>
public class PuzzleBase : MonoBehaviour
{
	//*メインで使うもの
	//行動時状態定数
	public enum enAction
	{
		//各状態の定数
        enAct_Null,			 //NULL
		enAct_Pick,          //選択状態
		enAct_PickPoss,      //選択可能状態
		enAct_Decision,      //決定時状態
		enAct_Default
    }
	
	//地形パネル定義
	public enum enTerrPanel
	{
		/// <summary>
		/// TerrPanel.m_gObj is sized by enTerr_Max and indexed by these values, so new kinds must
		/// go before enTerr_Max.
		/// </summary>
		enTerr_Normal,
		enTerr_Wall,
		enTerr_Enemy,
        enTerr_HPUp,
		enTerr_TimeUp,
        enTerr_Blow,
		enTerr_Map,
		enTerr_Max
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
}

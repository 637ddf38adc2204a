/*
 * Animates a character built from a parent transform, a body and two ears, running one of four
 * frame-counted state machines each frame. Update copies the parent's world pose and each part's
 * local pose into cached fields, and ActSwitch picks the routine for m_enActSw. The chosen routine
 * edits only those caches, then Update writes them back, so every change reaches the transforms
 * once per frame. Each routine advances through m_iActSw steps, timed by m_iTimeCnt and repeated
 * through m_iActCnt. Assigning a new m_enActSw makes ActSwitch reset the step to 0 on the next
 * frame, first snapping the parent to the ground and to a fixed facing.
 */
using UnityEngine;

public class Player : MonoBehaviour {

//--------------------------------------------------------
//		定義
//--------------------------------------------------------
    public enum enMOVETYPE {enACT_DEFAULT,enACT_DAMAGE,enACT_HAPPY,enACT_RUN};

//--------------------------------------------------------
//		編集用
//--------------------------------------------------------
	public Vector3 	dfEarPos;											//初期ポジション
	/// <summary>
	/// Together with dfEarPos and dfEarSca, this is the right ear's rest pose; the left ear's rest
	/// is derived from it by negating position x and using 360 minus rotation y.
	/// </summary>
	public Vector3 	dfEarRot;											//初期アングル
	public Vector3 	dfEarSca;											//初期スケール
	/// <summary>
	/// Update dereferences all three part objects every frame, so each has to be assigned before
	/// play starts.
	/// </summary>
	public GameObject m_gEarR = null;									//右ウサミミ
	public GameObject m_gEarL = null;									//左ウサミミ
	public GameObject m_gBody = null;									//体

	/// <summary>
	/// Indexed 0 to 4: 0 in Default, 1 in Damage, 2 in Happy and after clearing, 3 during Default's
	/// long idle, 4 in Run; fewer than five entries throws when the higher indices are used.
	/// </summary>
	public Material[] m_Mate;											//マテリアル格納

	/// <summary>
	/// Start sets this true and Happy and Run clear it at their setup; Run reads it after each
	/// crouch to decide whether to stop hopping.
	/// </summary>
	public bool m_bStopFlg;												//進行フラグ
	/// <summary>
	/// Chooses the jump axis: false rises along +y and lands at m_vGround.y, true rises along -z
	/// and lands once z is back at or above m_vGround.z.
	/// </summary>
	public bool m_bTerrPanel = false;									//飛んでる床か

	/// <summary>
	/// While set, Default keeps the current material at setup and does not leave its breathing loop
	/// for the long idle.
	/// </summary>
	public bool m_bDmgFlg = false;										//ダメージ受けたフラグ

	/// <summary>
	/// Set when Happy finishes; afterwards Default's setup and the end of its long idle both use
	/// m_Mate[2].
	/// </summary>
	public bool m_bClearFlg = false;									//クリアフラグ

	/// <summary>
	/// Values 0 to 4 select fixed parent rotations in ActSwitch; any other value leaves the
	/// rotation as read from the transform.
	/// </summary>
	public int m_iDire = 0;												//向き

	public Vector3 m_vGround = new Vector3(0.0f,0.0f,0.0f);				//地面基準

	//--------------------------------------------------------
	//		定義
	//--------------------------------------------------------
	public enMOVETYPE m_enActSw = 0;									//行動列挙
	//--------------------------------------------------------

	Vector3[]  m_vPos 		= new Vector3[3];							//ポジション
	/// <summary>
	/// For m_vPos, m_vRot and m_vSca, index 0 is the body, 1 the right ear and 2 the left ear;
	/// Update refills them from the local transforms every frame, so edits persist only through the
	/// write-back.
	/// </summary>
	Vector3[]  m_vRot 		= new Vector3[3];							//アングル
	Vector3[]  m_vSca 		= new Vector3[3];							//スケール
	Vector3[]  m_vAxs 		= new Vector3[3];							//軸　※持つ必要ない
	/// <summary>
	/// Parent world pose cached for the current frame; routines move, turn and scale the parent
	/// only by changing these.
	/// </summary>
	Vector3    m_vPPos 		= new Vector3();							//親ポジション
	Vector3    m_vPRot 		= new Vector3();							//親アングル
	Vector3    m_vPSca 		= new Vector3();							//親スケール
	/// <summary>
	/// Parent pose saved at each routine's setup and at landings; Damage and Default restore it,
	/// and ActSwitch reuses the saved scale when the action changes.
	/// </summary>
	Vector3    m_vPOldPos 	= new Vector3();							//親ポジション(旧)
	Vector3    m_vPOldRot 	= new Vector3();							//親アングル(旧)
	Vector3    m_vPOldSca 	= new Vector3();							//親スケール(旧)

	float[]    m_fAcc 	= new float[3];									//加速度
	/// <summary>
	/// Per-frame increments that persist across frames, unlike the pose caches: index 0 drives body
	/// squash and stretch, index 1 drives ear swing, jump height and idle turning.
	/// </summary>
	float[]    m_fSpd 	= new float[3];									//スピード
	float[]    m_fRotSpd 	= new float[3];

	/// <summary>
	/// Current step inside the active routine's switch.
	/// </summary>
	int m_iActSw = 0;													//スイッチ
	/// <summary>
	/// Frames spent in the current step; steps reset it when they advance.
	/// </summary>
	int m_iTimeCnt = 0;													//タイマー
	/// <summary>
	/// Repetition counter: jumps in Happy, breathing cycles in Default.
	/// </summary>
	int m_iActCnt = 0;													//カウンタ
	/// <summary>
	/// Action dispatched last frame; a mismatch with m_enActSw triggers the reset in ActSwitch.
	/// </summary>
	enMOVETYPE m_enOldActSw = 0;										//行動列挙

	// Use this for initialization
	void Start () {

		// Old and new action are made equal so no reset fires, and step 0 makes the first Update
		// run Default's setup.
		m_enActSw = enMOVETYPE.enACT_DEFAULT;
		m_enOldActSw = m_enActSw;
		m_iActSw = 0;
		m_iActCnt = 0;
		m_iDire = 0;
		m_bStopFlg = true;
		m_bDmgFlg = false;
		m_bClearFlg = false;

		for (int i = 0; i < 3; i ++) {
			m_vAxs[i] = Vector3.forward;
		}

		m_bTerrPanel = false;
		m_vGround = new Vector3(0.0f,0.0f,0.0f);
	}

	// Update is called once per frame
	void Update () {
		// Read fresh each frame, so transform changes made elsewhere between frames are picked up;
		// localEulerAngles are returned in Unity's 0 to 360 range, so the ear angles compared with
		// 270 and 330 below lie in that range.
		m_vPPos  = transform.position;
		m_vPRot  = transform.eulerAngles;
		m_vPSca  = transform.localScale;

		m_vPos[0]  = m_gBody.transform.localPosition;
		m_vRot[0]  = m_gBody.transform.localEulerAngles;
		m_vSca[0]  = m_gBody.transform.localScale;

		m_vPos[1]  = m_gEarR.transform.localPosition;
		m_vRot[1]  = m_gEarR.transform.localEulerAngles;
		m_vSca[1]  = m_gEarR.transform.localScale;

		m_vPos[2]  = m_gEarL.transform.localPosition;
		m_vRot[2]  = m_gEarL.transform.localEulerAngles;
		m_vSca[2]  = m_gEarL.transform.localScale; 

		// Runs between the reads and the writes because routines change only the cached values.
		ActSwitch();

		m_gBody.transform.localPosition    	= m_vPos[0];
		m_gBody.transform.localEulerAngles 	= m_vRot[0];
		m_gBody.transform.localScale       	= m_vSca[0];

		m_gEarR.transform.localPosition    	= m_vPos[1];
		m_gEarR.transform.localEulerAngles 	= m_vRot[1];
		m_gEarR.transform.localScale       	= m_vSca[1];

		m_gEarL.transform.localPosition    	= m_vPos[2];
		m_gEarL.transform.localEulerAngles 	= m_vRot[2];
		m_gEarL.transform.localScale       	= m_vSca[2];

		// Parent is written last; a routine that changed none of its fields leaves the transform
		// as it was read.
		transform.position          	= m_vPPos;
		transform.eulerAngles       	= m_vPRot;
		transform.localScale        	= m_vPSca;

	}

	//-------------------------------------------------------------------
	// ActSwitch
	//		処理切り替え
	//-------------------------------------------------------------------
	void ActSwitch() {
		// First frame of a new action: restart its step counter and settle the pose before the
		// routine's setup step runs this same frame.
		if (m_enOldActSw != m_enActSw) {
			m_iActSw = 0;
			m_enOldActSw = m_enActSw;

			// Puts the parent on the ground plane of the active axis, so an action change in
			// mid-jump does not leave it hanging in the air.
			if(!m_bTerrPanel){
				m_vPPos.y = m_vGround.y;
			} else {
				m_vPPos.z = m_vGround.z;
			}

			//取る必要は無いのだが、jumpしてるときに方向変えても下向いちゃうから
			switch(m_iDire){
		    case 0:
				m_vPRot = new Vector3 (0.0f,0.0f,0.0f);
				break;
			case 1:
				m_vPRot = new Vector3 (90.0f,180.0f,0.0f);
				break;
			case 2:
				m_vPRot = new Vector3 (-90.0f,0.0f,0.0f);
				break;
			case 3:
				m_vPRot = new Vector3 (0.0f,-90.0f,90.0f);
				break;
			case 4:
				m_vPRot = new Vector3 (0.0f,90.0f,-90.0f);
				break;
			}
			// Scale returns to the last saved parent scale, dropping any change the interrupted
			// routine left behind.
			m_vPSca = m_vPOldSca;	
		}

		switch (m_enActSw) {
		case enMOVETYPE.enACT_DEFAULT:
			ActSwDefault ();
			break;
		case enMOVETYPE.enACT_RUN:

			// Run reapplies the facing on every frame, so changing m_iDire while running turns the
			// character immediately rather than at the next action change.
			switch(m_iDire){
			
			case 0:
				m_vPRot = new Vector3 (0.0f,0.0f,0.0f);
				break;
			case 1:
				m_vPRot = new Vector3 (90.0f,180.0f,0.0f);
				break;
			case 2:
				m_vPRot = new Vector3 (-90.0f,0.0f,0.0f);
				break;
			case 3:
				m_vPRot = new Vector3 (0.0f,-90.0f,90.0f);
				break;
			case 4:
				m_vPRot = new Vector3 (0.0f,90.0f,-90.0f);
				break;
			}
			ActSwRun();
			break;
		case enMOVETYPE.enACT_DAMAGE:
			ActSwDamage();
			break;
		case enMOVETYPE.enACT_HAPPY:
			ActSwHappy();
			break;
		}
	}
	
	void ActSwHappy(){
	
		// Three jumps in place, then an ear swing and a switch back to Default with m_bClearFlg
		// set; steps 3 to 6 form the jump loop counted by m_iActCnt.
		switch (m_iActSw) {
		case 0:
			
			m_gBody.GetComponent<MeshRenderer>().material = m_Mate[2];
			m_vPOldPos 	= m_vPPos;
			m_vPOldRot 	= m_vPRot;
			m_vPOldSca 	= m_vPSca;
			
			m_bStopFlg = false;
			
			m_vSca[0]= new Vector3 (1.0f,1.0f,1.0f);
			m_vPos[1] = dfEarPos;
			m_vRot[1] = dfEarRot;
			m_vSca[1] = dfEarSca;
			m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
			m_vRot[2] = new Vector3 (dfEarRot.x, 360.0f - dfEarRot.y, dfEarRot.z);
			m_vSca[2] = dfEarSca;
			for (int i = 0; i < 3; i ++) {
				m_fSpd[i] = 0.0f;
			}
			
			m_iActCnt = 0;
			m_iTimeCnt = 0;
			m_iActSw++;											
			break;
		// Ears tilt down with speed growing by 0.5 per frame while x stays at or above 270, and
		// the body stretches by speed/500; once x falls below 270 it is clamped there.
		case 1:
			m_iTimeCnt ++;
			m_vRot[1].x -= m_fSpd[1];
			m_vRot[2].x -= m_fSpd[1];
			m_vSca[0].y += m_fSpd[1] / 500.0f;
			
			if(m_vRot[1].x >= 270.0f){
				m_fSpd[1] += 0.5f;
			}
			else {
				m_vRot[1].x = 270.0f;
				m_vRot[2].x = 270.0f;
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		// Ears swing back up using the speed left over from step 1, slowing by 0.1 per frame,
		// until x exceeds 330.
		case 2:
			m_iTimeCnt ++;
			
			if(m_vRot[1].x <= 330.0f){
				m_vRot[1].x += m_fSpd[1];
				m_vRot[2].x += m_fSpd[1];
				m_fSpd[1] -= 0.1f;
			}
			else{
				m_vRot[1].x = 330.0f;
				m_vRot[2].x = 330.0f;
				m_iTimeCnt = 0;
				m_fSpd[1] = 0;
				m_iActSw++;
			}
			break;
		// Crouch: over 10 frames the speed rises from 0.005 to 0.05, lowering body scale y by
		// 0.275 in total, and position y drops by half of each scale step.
		case 3:
			m_iTimeCnt ++;
			m_fSpd[0] += 0.005f;
			m_vSca[0].y -= m_fSpd[0];
			m_vPos[0].y -= m_fSpd[0] / 2.0f;
			
			if(m_iTimeCnt == 10){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;
				m_fSpd[1] = 0.3f;
				m_iActSw++;
			}
			break;
		// Stretch with speed rising by 0.01 per frame, 0.55 in total over 10 frames; from frame 7
		// the jump starts at 0.3 less 0.01 per frame, moving the parent up y or down z.
		case 4:
			m_iTimeCnt ++;
			m_fSpd[0] += 0.01f;
			m_vSca[0].y += m_fSpd[0];
			m_vPos[0].y += m_fSpd[0] / 2.0f;
			
			
			if(m_iTimeCnt >= 7){
				m_fSpd[1] -= 0.01f;
				if(!m_bTerrPanel){
					m_vPPos.y += m_fSpd[1];
				} else {
					m_vPPos.z -= m_fSpd[1];
				}
			}
			
			if(m_iTimeCnt == 10){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;
				m_iActSw++;
			}
			break;
		// Rise until the jump speed reaches zero; from 0.3 this takes about 30 decrements,
		// counting the four made in step 4.
		case 5:
			m_iTimeCnt ++;
			m_fSpd[1] -= 0.01f;
			if(!m_bTerrPanel){
				m_vPPos.y += m_fSpd[1];
			} else {
				m_vPPos.z -= m_fSpd[1];
			}
			
			if(m_fSpd[1] <= 0.0f){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;
				m_iActSw++;
			}
			break;
		// Fall: speed turns negative and grows, squashing only during the first 10 frames; landing
		// is tested only after them, and on landing jumps one and two return to step 3 while the
		// third goes on to step 7.
		case 6:
			m_iTimeCnt ++;
			m_fSpd[1] -= 0.01f;
			if(!m_bTerrPanel){
				m_vPPos.y += m_fSpd[1];
			} else {
				m_vPPos.z -= m_fSpd[1];
			}
			
			m_fSpd[0] += 0.005f;
			
			if(m_iTimeCnt <= 10){
				m_vSca[0].y -= m_fSpd[0];
				m_vPos[0].y -= m_fSpd[0] / 2.0f;
				
			} else if(!m_bTerrPanel){
				if(m_vPPos.y <= m_vGround.y	){
					m_vPPos.y = m_vGround.y;
					m_vPOldRot = m_vPRot;
					m_vPOldSca = m_vPSca;
					for (int i = 0; i < 3; i ++) {
						m_fSpd[i] = 0.0f;
					}
					
					m_iActCnt ++;
					m_iTimeCnt = 0;
					if(m_iActCnt < 3){
						m_iActSw = 3;
					}
					else {
						m_iActSw = 7;
					}
				}
			}
			else {
				if(m_vPPos.z >= m_vGround.z){
					m_vPPos.z = m_vGround.z;
					m_vPOldRot = m_vPRot;
					m_vPOldSca = m_vPSca;
					for (int i = 0; i < 3; i ++) {
						m_fSpd[i] = 0.0f;
					}
					
					m_iActCnt ++;
					m_iTimeCnt = 0;
					if(m_iActCnt < 3){
						m_iActSw = 3;
					}
					else {
						m_iActSw = 7;
					}
				}
			}
			break;
		// Last crouch, as in step 3; the 0.3 set when it ends is zeroed in step 8, so no jump
		// follows.
		case 7:
			m_iTimeCnt ++;
			m_fSpd[0] += 0.005f;
			m_vSca[0].y -= m_fSpd[0];
			m_vPos[0].y -= m_fSpd[0] / 2.0f;
			if(m_iTimeCnt == 10){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;
				m_fSpd[1] = 0.3f;
				m_iActSw++;
			}
			break;
		// Shorter stretch of 6 frames, then snap to the ground, restore the saved parent rotation
		// and scale, and reset the body.
		case 8:
			m_iTimeCnt ++;
			m_fSpd[0] += 0.01f;
			m_vSca[0].y += m_fSpd[0];
			m_vPos[0].y += m_fSpd[0] / 2.0f;
			if(m_iTimeCnt == 6){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;
				for (int i = 0; i < 3; i ++) {
					m_fSpd[i] = 0.0f;
				}
				
				if(!m_bTerrPanel){
					m_vPPos.y = m_vGround.y;
				} else {
					m_vPPos.z = m_vGround.z;
				}
				m_vPRot = m_vPOldRot;
				m_vPSca = m_vPOldSca;
				
				m_vSca[0] = new Vector3 (1.0f,1.0f,1.0f);
				m_vPos[0] = new Vector3 (0.0f,0.0f,0.0f);
				
				m_iActSw++;
			}
			break;
		// Ears drop to 270 again, with speed growing by 0.1 per frame.
		case 9:
			m_iTimeCnt ++;
			
			m_vRot[1].x -= m_fSpd[1];
			m_vRot[2].x -= m_fSpd[1];
			
			if(m_vRot[1].x >= 270.0f){
				m_fSpd[1] += 0.1f;
			}
			else {
				m_vRot[1].x = 270.0f;
				m_vRot[2].x = 270.0f;
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		// Ears rise until x passes the rest angle, while y and z are forced to their rest values
		// on every frame.
		case 10:
			
			m_iTimeCnt ++;
			m_vRot[1].x += m_fSpd[1];
			m_vRot[2].x += m_fSpd[1];
			m_vRot[1] = new Vector3 (m_vRot[1].x, dfEarRot.y, dfEarRot.z);
			m_vRot[2] = new Vector3 (m_vRot[2].x, 360.0f - dfEarRot.y, dfEarRot.z);
			
			if(m_vRot[1].x <= dfEarRot.x){
				m_fSpd[1] += 0.1f;
			}
			else {
				m_vPos[1] = dfEarPos;
				m_vRot[1] = dfEarRot;
				m_vSca[1] = dfEarSca;
				m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
				m_vRot[2] = new Vector3 (dfEarRot.x, 360.0f - dfEarRot.y, dfEarRot.z);
				m_vSca[2] = dfEarSca;
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		case 11:
			// Leaving Happy: ActSwitch sees the change on the next frame, and Default's setup then
			// picks the cleared material.
			m_enActSw = enMOVETYPE.enACT_DEFAULT;
			m_bClearFlg = true;
			break;
		}	
		
	}
	
	void ActSwDamage(){
	
		// Ears snap to 270 and then 330 on consecutive frames, hold for 30 frames, then swing back
		// to rest before the saved parent pose is restored.
		switch (m_iActSw) {
		case 0:
			
			m_gBody.GetComponent<MeshRenderer>().material = m_Mate[1];
			m_vPOldPos 	= m_vPPos;
			m_vPOldRot 	= m_vPRot;
			m_vPOldSca 	= m_vPSca;

			for (int i = 0; i < 3; i ++) {
				m_fSpd[i] = 0.0f;
			}
			
			m_vSca[0]= new Vector3 (1.0f,1.0f,1.0f);
			m_vPos[1] = dfEarPos;
			m_vRot[1] = dfEarRot;
			m_vSca[1] = dfEarSca;
			m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
			m_vRot[2] = new Vector3 (dfEarRot.x,360.0f - dfEarRot.y,dfEarRot.z);
			m_vSca[2] = dfEarSca;
			m_iActCnt = 0;
			m_iTimeCnt = 0;
			m_iActSw++;											
			break;
		case 1:
			m_vRot[1].x = 270.0f;
			m_vRot[2].x = 270.0f;
			m_iActSw++;
			break;
		case 2:

			m_vRot[1].x = 330.0f;
			m_vRot[2].x = 330.0f;

			m_iActSw++;
			break;
		case 3:
			m_iTimeCnt ++;

			if(m_iTimeCnt == 30){
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		// Ear speed starts at 0 from setup and grows by 0.1 per frame until x drops below 270.
		case 4:
			
			m_iTimeCnt ++;
			m_vRot[1].x -= m_fSpd[1];
			m_vRot[2].x -= m_fSpd[1];
			
			if(m_vRot[1].x >= 270.0f){
				m_fSpd[1] += 0.1f;
			}
			else {
				m_vRot[1] = new Vector3(270.0f,dfEarRot.y,dfEarRot.z);
				m_vRot[2] = new Vector3(270.0f,360.0f - dfEarRot.y,dfEarRot.z);
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		// Speed carried over from step 4 shrinks by 0.1 for the first 30 frames and then stays
		// fixed; the step ends once x reaches the rest angle.
		case 5:
			m_iTimeCnt ++;
			m_vRot[1].x += m_fSpd[1];
			m_vRot[2].x += m_fSpd[1];
			m_vRot[1].y = dfEarRot.y;
			m_vRot[2].y = 360.0f - dfEarRot.y;
			m_vRot[1].z = dfEarRot.z;
			m_vRot[2].z = dfEarRot.z;


			if(m_iTimeCnt <= 30){
				m_fSpd[1] -= 0.1f;
			}
			
			if(m_vRot[1].x >= dfEarRot.x){
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		case 6:
			m_vPPos = m_vPOldPos;
			m_vPRot = m_vPOldRot;
			m_vPSca = m_vPOldSca;
			m_vPos[1] = dfEarPos;
			m_vRot[1] = dfEarRot;
			m_vSca[1] = dfEarSca;
			m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
			m_vRot[2] = new Vector3 (dfEarRot.x,360.0f - dfEarRot.y,dfEarRot.z);
			m_vSca[2] = dfEarSca;
			for (int i = 0; i < 3; i ++) {
				m_fAcc[i] = 0.0f;
				m_fSpd[i] = 0.0f;
			}
			m_iActCnt = 0;
			m_iTimeCnt = 0;
			// This step value does not last: changing m_enActSw makes ActSwitch reset the step to
			// 0 on the next frame, so Default runs its setup.
			m_iActSw = 1;
			m_enActSw = enMOVETYPE.enACT_DEFAULT;
			break;
		}
		
		
	}
	//-------------------------------------------------------------------
	// ActSwRun
	//		ダッシュ中の行動
	//-------------------------------------------------------------------
	void ActSwRun() {
		
		// Hop loop: crouch, jump, fall and land back at step 1, repeating until m_bStopFlg is
		// found set after a crouch, which leads to step 5 and back to Default.
		switch (m_iActSw) {
		case 0:
			
			m_gBody.GetComponent<MeshRenderer>().material = m_Mate[4];
			m_vPOldPos 	= m_vPPos;
			m_vPOldRot 	= m_vPRot;
			m_vPOldSca 	= m_vPSca;
			
			m_bStopFlg = false;
			
			m_vSca[0]= new Vector3 (1.0f,1.0f,1.0f);
			m_vPos[1] = dfEarPos;
			m_vRot[1] = dfEarRot;
			m_vSca[1] = dfEarSca;
			m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
			m_vRot[2] = new Vector3 (dfEarRot.x, 360.0f - dfEarRot.y, dfEarRot.z);
			m_vSca[2] = dfEarSca;
			 
			for (int i = 0; i < 3; i ++) {
				m_fSpd[i] = 0.0f;
			}
			
			m_iActCnt = 0;
			m_iTimeCnt = 0;
			m_iActSw++;											
			break;
		// Crouch for 10 frames while the ears tilt 100 degrees per unit of speed; jump speed is
		// 0.3 on the floor and 0.1 on a panel, and a set m_bStopFlg overrides the advance.
		case 1:
			m_iTimeCnt ++;
			
			m_fSpd[0] += 0.005f;
			m_vSca[0].y -= m_fSpd[0];
			m_vPos[0].y -= m_fSpd[0] / 2.0f;
			
			m_vRot[1].x -= m_fSpd[0] * 100.0f;
			m_vRot[2].x -= m_fSpd[0] * 100.0f;

			
			
			
			
			if(m_iTimeCnt == 10){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;

				if(!m_bTerrPanel){
					m_fSpd[1] = 0.3f;
				} else {
					m_fSpd[1] = 0.1f;
				}
				m_iActSw++;

				if(m_bStopFlg){
					m_iActSw = 5;
				}
			}
			break;
		// Stretch while the ears rise back; the parent starts moving at frame 7.
		case 2:
			m_iTimeCnt ++;
			m_fSpd[0] += 0.01f;
			m_vSca[0].y += m_fSpd[0];
			m_vPos[0].y += m_fSpd[0] / 2.0f;
			m_vRot[1].x += m_fSpd[0] * 100.0f;
			m_vRot[2].x += m_fSpd[0] * 100.0f;
			
			if(m_iTimeCnt >= 7){
				if(!m_bTerrPanel){
					m_fSpd[1] -= 0.01f;
					m_vPPos.y += m_fSpd[1];
				}
				else{
					m_fSpd[1] -= 0.01f;
					m_vPPos.z -= m_fSpd[1];
				}
			}
			
			if(m_iTimeCnt == 10){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;
				m_iActSw++;
			}
			break;
		case 3:
			m_iTimeCnt ++;
			m_fSpd[1] -= 0.01f;
			if(!m_bTerrPanel){
				m_vPPos.y += m_fSpd[1];
			} else {
				m_vPPos.z -= m_fSpd[1];
			}
			if(m_fSpd[1] <= 0.0f){
				m_iTimeCnt = 0;
				m_fSpd[0] = 0.0f;
				m_iActSw++;
			}
			break;
		// Fall while the ears tilt down, clamped at the rest angle; landing is checked only after
		// frame 10 and restarts at step 1, saving the landing rotation and scale.
		case 4:
			m_iTimeCnt ++;
			m_fSpd[1] -= 0.01f;
			if(!m_bTerrPanel){
				m_vPPos.y += m_fSpd[1];
			} else {
				m_vPPos.z -= m_fSpd[1];
			}
			m_fSpd[0] += 0.005f;
			
			m_vRot[1].x -= m_fSpd[0] * 100.0f;
			m_vRot[2].x -= m_fSpd[0] * 100.0f;

			if(m_vRot[1].x <= dfEarRot.x){
				m_vRot[1].x = dfEarRot.x;
				m_vRot[2].x = dfEarRot.x;
			}
			
			if(m_iTimeCnt <= 10){
				m_vSca[0].y -= m_fSpd[0];
				m_vPos[0].y -= m_fSpd[0] / 2.0f;
				
			} else if(!m_bTerrPanel){
				if(m_vPPos.y <= m_vGround.y	){
					m_vPPos.y = m_vGround.y;
					m_vPOldRot = m_vPRot;
					m_vPOldSca = m_vPSca;
					m_vSca[0]= new Vector3 (1.0f,1.0f,1.0f);
					m_vPos[1] = dfEarPos;
					m_vRot[1] = dfEarRot;
					m_vSca[1] = dfEarSca;
					m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
					m_vRot[2] = new Vector3 (dfEarRot.x, 360.0f - dfEarRot.y, dfEarRot.z);
					m_vSca[2] = dfEarSca;
					for (int i = 0; i < 3; i ++) {
						m_fSpd[i] = 0.0f;
					}
					
					m_iActCnt = 0;
					m_iTimeCnt = 0;
					m_iActSw = 1;
				}
			}
			else {
				if(m_vPPos.z >= m_vGround.z){
					m_vPPos.z = m_vGround.z;
					m_vPOldRot = m_vPRot;
					m_vPOldSca = m_vPSca;
					m_vSca[0]= new Vector3 (1.0f,1.0f,1.0f);
					m_vPos[1] = dfEarPos;
					m_vRot[1] = dfEarRot;
					m_vSca[1] = dfEarSca;
					m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
					m_vRot[2] = new Vector3 (dfEarRot.x, 360.0f - dfEarRot.y, dfEarRot.z);
					m_vSca[2] = dfEarSca;
					for (int i = 0; i < 3; i ++) {
						m_fSpd[i] = 0.0f;
					}
					
					m_iActCnt = 0;
					m_iTimeCnt = 0;
					m_iActSw = 1;
				}
			}
			break;
		// Stand back up over 10 frames, reset the ears and return to Default; m_iTimeCnt is left
		// as is because Default's setup clears it.
		case 5:
			m_iTimeCnt ++;
			m_fSpd[0] += 0.005f;
			m_vSca[0].y += m_fSpd[0];
			m_vPos[0].y += m_fSpd[0] / 2.0f;
			m_vRot[1].x += m_fSpd[0] * 100.0f;
			m_vRot[2].x += m_fSpd[0] * 100.0f;
			if(m_iTimeCnt == 10){
				
				m_vPos[1] = dfEarPos;
				m_vRot[1] = dfEarRot;
				m_vSca[1] = dfEarSca;
				m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
				m_vRot[2] = new Vector3 (dfEarRot.x, 360.0f - dfEarRot.y, dfEarRot.z);
				m_vSca[2] = dfEarSca;
				
				m_enActSw = enMOVETYPE.enACT_DEFAULT;
				
			}
			break;
		}
	}
	
	
	//-------------------------------------------------------------------
	// ActSwDefault
	//		デフォルト行動
	//-------------------------------------------------------------------
	void ActSwDefault() {
		
		// Breathing idle in steps 1 and 2; after 10 cycles without damage, a longer idle runs in
		// steps 3 to 7, and step 8 restores everything and loops back to step 1.
		switch (m_iActSw) {
		case 0:
			
			if(!m_bDmgFlg){
				m_gBody.GetComponent<MeshRenderer>().material = m_Mate[0];
			}
			if(m_bClearFlg){
				m_gBody.GetComponent<MeshRenderer>().material = m_Mate[2];
			}
			m_vPOldPos 	= m_vPPos;
			m_vPOldRot 	= m_vPRot;
			m_vPOldSca 	= m_vPSca;
			
			m_vSca[0]= new Vector3 (1.0f,1.0f,1.0f);
			m_vPos[1] = dfEarPos;
			m_vRot[1] = dfEarRot;
			m_vSca[1] = dfEarSca;
			m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
			m_vRot[2] = new Vector3 (dfEarRot.x,360.0f - dfEarRot.y,dfEarRot.z);
			m_vSca[2] = dfEarSca;
			
			for (int i = 0; i < 3; i ++) {
				m_fAcc[i] = 0.0f;
				m_fSpd[i] = 0.0f;
			}
			
			m_iActCnt = 0;
			m_iTimeCnt = 0;
			m_iActSw++;											
			break;
		// Speed ramps up by 0.01 per frame for 30 frames and down for 30, giving about 4.35 + 4.65
		// = 9 degrees of ear tilt and 9/500 = 0.018 of body scale y; the step ends at frame 61.
		case 1:
			m_iTimeCnt ++;
			m_vRot[1].x += m_fSpd[1];
			m_vRot[2].x += m_fSpd[1];
			
			m_vSca[0].y += m_fSpd[1] / 500.0f;
			
			if(m_iTimeCnt <= 30){
				m_fSpd[1] += 0.01f;
			}
			else if(m_iTimeCnt <= 60){
				m_fSpd[1] -= 0.01f;
			}
			else{
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		// Mirror of step 1 that returns the ears and body; each full cycle lasts 122 frames and
		// bumps m_iActCnt, so the long idle starts after about 1220 frames.
		case 2:
			m_iTimeCnt ++;
			m_vRot[1].x -= m_fSpd[1];
			m_vRot[2].x -= m_fSpd[1];
			
			m_vSca[0].y -= m_fSpd[1] / 500.0f;
			
			if(m_iTimeCnt <= 30){
				m_fSpd[1] += 0.01f;
			}
			else if(m_iTimeCnt <= 60){
				m_fSpd[1] -= 0.01f;
			}
			else{
				m_iTimeCnt = 0;
				m_iActSw = 1;
				m_iActCnt ++;
			}
			
			// The counter changes only at cycle end; if it passes 10 while m_bDmgFlg is set, this
			// equality test never matches afterwards.
			if(!m_bDmgFlg){
				if(m_iActCnt == 10){
					m_iActSw = 3;
					m_iActCnt = 0;
				}
			}
			break;
		case 3:
			// Material 3 is set on every frame of this step; the ears drop to 270 with speed
			// growing by 0.1 per frame.
			m_gBody.GetComponent<MeshRenderer>().material = m_Mate[3];
			m_iTimeCnt ++;

			m_vRot[1].x -= m_fSpd[1];
			m_vRot[2].x -= m_fSpd[1];
			
			m_vSca[0].y += m_fSpd[1] / 500.0f;
			
			if(m_vRot[1].x >= 270.0f){
				m_fSpd[1] += 0.1f;
			}
			else {
				m_vRot[1].x = 270.0f;
				m_vRot[2].x = 270.0f;
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			
			break;
		// Ears rise only during the first 20 frames while speed falls by 0.05 per frame; after
		// that the speed stays fixed, so body and ear scale keep changing at a constant rate until
		// frame 120.
		case 4:
			m_iTimeCnt ++;
			if(m_iTimeCnt <= 20){
				m_vRot[1].x += m_fSpd[1];
				m_vRot[2].x += m_fSpd[1];
				m_fSpd[1] -= 0.05f;
			}
			
			if(m_iTimeCnt <= 120){
				m_vSca[0].y += m_fSpd[1] / 1000.0f;
				m_vSca[1].y += m_fSpd[1] / 1000.0f;
				m_vSca[2].y += m_fSpd[1] / 1000.0f;

				m_vPos[1].y += m_fSpd[1] / 1000.0f  / 2.0f;
				m_vPos[2].y += m_fSpd[1] / 1000.0f  / 2.0f;

			}else{
				m_iTimeCnt = 0;
				m_fSpd[1] = 0.0f;
				m_iActSw++;
			}
			break;
		case 5:
			
			// Parent yaw sways in 60-frame segments of 0.005 speed steps: about +9.15 and +8.85
			// degrees, then 9.15, 18 and 8.85 back, then 9.15 and 8.85 forward, for a net of
			// roughly zero.
			m_iTimeCnt ++;
			if(m_iTimeCnt <= 60){
				m_fSpd[1] += 0.005f;
				m_vPRot.y += m_fSpd[1];
			}
			else if(m_iTimeCnt <= 120){
				m_fSpd[1] -= 0.005f;
				m_vPRot.y += m_fSpd[1];
			}
			else if(m_iTimeCnt <= 180){
				m_fSpd[1] += 0.005f;
				m_vPRot.y -= m_fSpd[1];
			}
			else if(m_iTimeCnt <= 240){
				m_vPRot.y -= m_fSpd[1];
			}
			else if(m_iTimeCnt <= 300){
				m_fSpd[1] -= 0.005f;
				m_vPRot.y -= m_fSpd[1];
			}
			else if(m_iTimeCnt <= 360){
				m_fSpd[1] += 0.005f;
				m_vPRot.y += m_fSpd[1];
			}
			else if(m_iTimeCnt <= 420){
				m_fSpd[1] -= 0.005f;
				m_vPRot.y += m_fSpd[1];
			}
			else {
				m_iTimeCnt = 0;
				m_fSpd[1] = 0.0f;
				m_iActSw++;
				
			}
			break;
		case 6:
			// Ears drop to 270 while the body and ears shrink in y.
			m_iTimeCnt ++;
			m_vRot[1].x -= m_fSpd[1];
			m_vRot[2].x -= m_fSpd[1];
			
			m_vSca[0].y -= m_fSpd[1] / 150.0f;
			m_vSca[1].y -= m_fSpd[1] / 200.0f;
			m_vSca[2].y -= m_fSpd[1] / 200.0f;

			m_vPos[1].y -= m_fSpd[1] / 200.0f  / 2.0f;
			m_vPos[2].y -= m_fSpd[1] / 200.0f / 2.0f;

			if(m_vRot[1].x >= 270.0f){
				m_fSpd[1] += 0.1f;
			}
			else {
				m_vRot[1] = new Vector3(270.0f,dfEarRot.y,dfEarRot.z);
				m_vRot[2] = new Vector3(270.0f,360.0f - dfEarRot.y,dfEarRot.z);
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		case 7:
			// Ears return until x reaches rest, with speed falling by 0.1 per frame for 30 frames.
			m_iTimeCnt ++;
			m_vRot[1].x += m_fSpd[1];
			m_vRot[2].x += m_fSpd[1];
			m_vRot[1].y = dfEarRot.y;
			m_vRot[2].y = 360.0f - dfEarRot.y;
			m_vRot[1].z = dfEarRot.z;
			m_vRot[2].z = dfEarRot.z;
			
			
			if(m_iTimeCnt <= 30){
				m_fSpd[1] -= 0.1f;
			}
			
			if(m_vRot[1].x >= dfEarRot.x){
				m_iTimeCnt = 0;
				m_iActSw++;
			}
			break;
		case 8:
			// Restores the material, the saved parent pose and the rest ears, then returns to step
			// 1, skipping setup; only body scale y is reset, while x and z keep their values.
			m_gBody.GetComponent<MeshRenderer>().material = m_Mate[0];
			if(m_bClearFlg){
				m_gBody.GetComponent<MeshRenderer>().material = m_Mate[2];
			}
			m_vPPos = m_vPOldPos;
			m_vPRot = m_vPOldRot;
			m_vPSca = m_vPOldSca;
			//ポジションサイズ等確定
			
			m_vSca[0].y = 1.0f;
			m_vPos[1] = dfEarPos;
			m_vRot[1] = dfEarRot;
			m_vSca[1] = dfEarSca;
			m_vPos[2] = new Vector3 (-dfEarPos.x,dfEarPos.y,dfEarPos.z);
			m_vRot[2] = new Vector3 (dfEarRot.x, 360.0f - dfEarRot.y, dfEarRot.z);
			m_vSca[2] = dfEarSca;
			
			for (int i = 0; i < 3; i ++) {
				m_fAcc[i] = 0.0f;
				m_fSpd[i] = 0.0f;
			}
			m_iActCnt = 0;
			m_iTimeCnt = 0;
			m_iActSw = 1;
			break;
		}
		
	}
	
	
	
	
}

/*
 * Moves a "PlayerMin" object toward a target position each frame according to an action state that
 * other scripts set through the Set methods. Each Update clamps HP and SP at zero, then, for Move
 * or Damage, reads the current position of the scene object named "PlayerMin", steps it per axis
 * toward vTarPos, and clears the end flag while any axis still moves. Reflection then writes the
 * stored position and scale to m_GObjPlayerMin. GetTarEnd lets callers poll whether the last
 * processed frame made no movement.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

        public int m_iHP;
        public int m_iSP;
        /// <summary>
        /// Distance added per axis per frame; it is not scaled by frame time, so speed depends on
        /// frame rate.
        /// </summary>
        public float m_fMSpd;

        public GameObject m_GObjPlayerMin;

    private enum enACTION
        {
        enAct_Stop,
        enAct_Move,
        enAct_Damage,
        enAct_Think,
        }

        /// <summary>
        /// Per-frame state of the moved object; vPos is overwritten from the scene each Move or
        /// Damage frame, so SetMinPos only lasts while the action is Stop or Think.
        /// </summary>
        struct strPLAYER_STAT
        {
        //Action
        public enACTION enAction;//動作内容
        //Coordinate
        public Vector3 vPos;
        //Rotate
        public Vector3 vRot;
        //Target
        public Vector3 vTarPos;
        //Scale
        public Vector3 vScale;
        };

        //Value
        PlayerMove.strPLAYER_STAT m_PlayerMin;
        /// <summary>
        /// True only after a Move or Damage frame in which neither axis differed from the target,
        /// which is the frame after the one that clamps onto it.
        /// </summary>
        bool m_bTarEndFlg;

	// Use this for initialization
	void Start ()
        {
		
	}

        public bool GetTarEnd()
        {
        return m_bTarEndFlg;
        }

        public Vector3 GetMinPos()
        {
            return m_PlayerMin.vPos;
        }

        public void SetMinPos(Vector3 vPos)
        {
            m_PlayerMin.vPos = vPos;
        }

        public void SetMinTarPos(Vector3 vPos)
        {
            m_PlayerMin.vTarPos = vPos;
        }

        public void SetMinScale(Vector3 vSca)
        {
            m_PlayerMin.vScale = vSca;
        }

        /// <summary>
        /// The int maps to enACTION by declaration order: 0 Stop, 1 Move, 2 Damage, 3 Think; any
        /// other value matches no case, so only Reflection runs.
        /// </summary>
        public void SetMinAct (int iAct)
        {
        m_PlayerMin.enAction = (enACTION)iAct;
        }

        // Update is called once per frame
        void Update ()
        {
            // Values below zero are raised to 0; there is no upper bound.
            if(m_iHP <0)
            {
            m_iHP = 0;
            }

            if (m_iSP < 0)
            {
            m_iSP = 0;
            }

        switch (m_PlayerMin.enAction)
        {
        case enACTION.enAct_Stop:

            break;
            
        // X and Y are handled independently, so both can change in one frame and the path can be
        // diagonal; when both axes move, the Y branch's m_iDire value is the one left in place.
        case enACTION.enAct_Move:

            //移動終了フラグ
            m_bTarEndFlg = true;

            //座標取得
            m_PlayerMin.vPos = GameObject.Find("PlayerMin").transform.position;

            //X方向
            //右方向
            if (m_PlayerMin.vPos.x < m_PlayerMin.vTarPos.x)
            {
                m_PlayerMin.vPos.x += m_fMSpd;

                GameObject.Find("PlayerMin").GetComponent<Player>().m_iDire = 3;

                //移動終了フラグ
                m_bTarEndFlg = false;

                // Clamping stops overshoot: pos.x 0, target 0.25, speed 0.1 gives 0.1, 0.2, then
                // 0.3 clamped to 0.25.
                if (m_PlayerMin.vPos.x >= m_PlayerMin.vTarPos.x)
                {
                m_PlayerMin.vPos.x = m_PlayerMin.vTarPos.x;
                }
            }
            //左方向
            else if (m_PlayerMin.vPos.x > m_PlayerMin.vTarPos.x)
            {
                m_PlayerMin.vPos.x -= m_fMSpd;

                GameObject.Find("PlayerMin").GetComponent<Player>().m_iDire = 4;

                //移動終了フラグ
                m_bTarEndFlg = false;

                if (m_PlayerMin.vPos.x <= m_PlayerMin.vTarPos.x)
                {
                    m_PlayerMin.vPos.x = m_PlayerMin.vTarPos.x;
                }
            }
            //Y方向
            //上方向
            if (m_PlayerMin.vPos.y < m_PlayerMin.vTarPos.y)
            {
                m_PlayerMin.vPos.y += m_fMSpd;

                GameObject.Find("PlayerMin").GetComponent<Player>().m_iDire = 1;

                //移動終了フラグ
                m_bTarEndFlg = false;

                if (m_PlayerMin.vPos.y >= m_PlayerMin.vTarPos.y)
                {
                 m_PlayerMin.vPos.y = m_PlayerMin.vTarPos.y;
                }
            }
            //下方向
            else if (m_PlayerMin.vPos.y > m_PlayerMin.vTarPos.y)
            {
                m_PlayerMin.vPos.y -= m_fMSpd;

                GameObject.Find("PlayerMin").GetComponent<Player>().m_iDire = 2;

                //移動終了フラグ
                m_bTarEndFlg = false;

                if (m_PlayerMin.vPos.y <= m_PlayerMin.vTarPos.y)
                {
                    m_PlayerMin.vPos.y = m_PlayerMin.vTarPos.y;
                }
            }

            break;

            // Same stepping as Move at twice the speed and without setting m_iDire; with speed
            // 0.1, x 0 to 0.25 goes 0.2, then 0.4 clamped to 0.25.
            case enACTION.enAct_Damage:

            //移動終了フラグ
            m_bTarEndFlg = true;

            //座標取得
            m_PlayerMin.vPos = GameObject.Find("PlayerMin").transform.position;

            //X方向
            //前方向
            if (m_PlayerMin.vPos.x < m_PlayerMin.vTarPos.x)
            {
                m_PlayerMin.vPos.x += m_fMSpd*2;

                //移動終了フラグ
                m_bTarEndFlg = false;

                if (m_PlayerMin.vPos.x >= m_PlayerMin.vTarPos.x)
                {
                    m_PlayerMin.vPos.x = m_PlayerMin.vTarPos.x;
                }
            }
            //後方向
            else if (m_PlayerMin.vPos.x > m_PlayerMin.vTarPos.x)
            {
                m_PlayerMin.vPos.x -= m_fMSpd*2;

                //移動終了フラグ
                m_bTarEndFlg = false;

                if (m_PlayerMin.vPos.x <= m_PlayerMin.vTarPos.x)
                {
                    m_PlayerMin.vPos.x = m_PlayerMin.vTarPos.x;
                }
            }
            //Y方向
            //上方向
            if (m_PlayerMin.vPos.y < m_PlayerMin.vTarPos.y)
            {
                m_PlayerMin.vPos.y += m_fMSpd*2;

                //移動終了フラグ
                m_bTarEndFlg = false;

                if (m_PlayerMin.vPos.y >= m_PlayerMin.vTarPos.y)
                {
                    m_PlayerMin.vPos.y = m_PlayerMin.vTarPos.y;
                }
            }
            //下方向
            else if (m_PlayerMin.vPos.y > m_PlayerMin.vTarPos.y)
            {
                m_PlayerMin.vPos.y -= m_fMSpd*2;

                //移動終了フラグ
                m_bTarEndFlg = false;

                if (m_PlayerMin.vPos.y <= m_PlayerMin.vTarPos.y)
                {
                    m_PlayerMin.vPos.y = m_PlayerMin.vTarPos.y;
                }
            }
            // Only Damage returns to Stop on arrival; a finished Move stays in Move and keeps
            // re-reading the position each frame.
            if (m_bTarEndFlg)
            {
                m_PlayerMin.enAction = enACTION.enAct_Stop;
            }

            break;
           
        case enACTION.enAct_Think:

            break;
         }

            Reflection();
    }

    /// <summary>
    /// Called at the end of every Update, whatever the action; until SetMinScale is called, vScale
    /// holds the struct default of zero and that is written to localScale.
    /// </summary>
    void Reflection()
    {
        m_GObjPlayerMin.transform.position = m_PlayerMin.vPos;
        m_GObjPlayerMin.transform.localScale = m_PlayerMin.vScale;
    }
}

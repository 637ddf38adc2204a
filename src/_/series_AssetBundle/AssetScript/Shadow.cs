using UnityEngine;

/// <summary>
/// 地形オブジェクトの影のスクリプト
/// </summary>
public class Shadow : MonoBehaviour
{
	public GameObject m_gParent;			//親オブジェクト(地形オブジェクト)

	private Vector3 m_vPos;

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		//親が消えたら自分も消える
		if (m_gParent == null)
		{
			Destroy(this.gameObject);
		}
		else
		{
			//親のx,yについていく
			m_vPos = this.transform.position;
			m_vPos.x = m_gParent.transform.position.x;
			m_vPos.y = m_gParent.transform.position.y;
			this.transform.position = m_vPos;
		}
	}
}

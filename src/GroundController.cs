using UnityEngine;

public class GroundController : MonoBehaviour {

	/// <summary>
	/// Its ID becomes this object's name in Start, so it must be assigned before then.
	/// </summary>
	public MapInfo map;

	// Use this for initialization
	public void Start () {
		// トランスフォームの名前を生成した地雷の管理読み取り番号に紐付け
		transform.name = map.ID.ToString();
	}
}

using UnityEngine;

/// <summary>
/// One box of the grid; bxnum is its index, 0 to 49.
/// </summary>
public class Game_BoxNum : MonoBehaviour {

	public int bxnum;
	/// <summary>
	/// One sprite per state: 0 closed, 1 open for the drop, 2 opened by a pick, 4 picked in the
	/// second mode.
	/// </summary>
	public Sprite[] boxChr;

	public void Change (int bxf) {
		GetComponent<SpriteRenderer> ().sprite = boxChr [bxf];
	}
}

/*
 * Walks a piece down a 10-by-5 grid to its target cell, working in hundredths of a unit so that
 * exact equality tests hit grid lines. Row r sits at y = r*48 - 142 and column c at x = c*24 -
 * 108. At each row line the piece either walks toward a random detour column or, on the target
 * row, toward the target column. Once there, it drops 20 more and is destroyed.
 */
using UnityEngine;

public class Game_OwataInMove : MonoBehaviour {

	public int owtarget;
	public int owsubtar;
	float owx;
	float owy;
	float owvx;
	float owvy;
	/// <summary>
	/// Counts 0 to 7, so anit/4 toggles the walk frame every 4 frames.
	/// </summary>
	int anit;
	public Sprite[] mowataChr;

	void Start () {
		owx = transform.position.x * 100.0f;
		owy = transform.position.y * 100.0f;
		owvx = 0.0f;
		owvy = -2.0f;
		anit = 0;
	}
	
	void Update () {
		anit = (anit + 1) % 8;
		owx += owvx;
		owy += owvy;
		transform.position = new Vector3 (owx / 100.0f, owy / 100.0f, 0);
		if (owvy == -2.0f) {
			GetComponent<SpriteRenderer> ().sprite = mowataChr [0];
			GetComponent<SpriteRenderer> ().flipX = false;
			// Only rows 0 to 4 count. A floor of 5 or more means the piece is still above the
			// board and keeps falling.
			if (Mathf.Floor ((owy + 142.0f) / 48.0f) < 5) {
				if (Mathf.Floor ((owy + 142.0f) / 48.0f) * 48.0f == owy + 142.0f) {
					do {
						owsubtar = Random.Range (0, 10);
					} while (owx == (owsubtar * 24.0f - 108.0f) || ((owtarget % 10) == owsubtar));
					owvy = 0.0f;
					if (owy == Mathf.Floor (owtarget / 10) * 48.0f - 142.0f) {
						owvx = Mathf.Sign ((owtarget % 10) * 24.0f - 108.0f - owx) * 2.0f;
					} else {
						owvx = Mathf.Sign (owsubtar * 24.0f - 108.0f - owx) * 2.0f;
					}
				}
			}
		} else if (owvy == 0.0f) {
			GetComponent<SpriteRenderer> ().sprite = mowataChr [(Mathf.FloorToInt (anit / 4)) + 1];
			GetComponent<SpriteRenderer> ().flipX = (owvx < 0.0f);
			if (owy == Mathf.Floor (owtarget / 10) * 48.0f - 142.0f) {
				if (owx == ((owtarget % 10) * 24.0f - 108.0f)) {
					owvx = 0.0f;
					// The final 20-unit drop at 2.5 per frame takes exactly 8 frames and ends on
					// the box's y, which Game_Main places at row*48 - 162.
					owvy = -2.5f;
					GetComponent<SpriteRenderer> ().sortingOrder = 198;
				}
			} else {
				// Stepping by 2 from a midpoint or column lands exactly on the detour column,
				// after which falling resumes.
				if (owx == (owsubtar * 24.0f - 108.0f)) {
					owvx = 0.0f;
					owvy = -2.0f;
				}
			}
		} else if (owvy == -2.5f) {
			GetComponent<SpriteRenderer> ().sprite = mowataChr [0];
			GetComponent<SpriteRenderer> ().flipX = false;
			if (owy == Mathf.Floor (owtarget / 10) * 48.0f - 142.0f - 20.0f) {
				Destroy(gameObject);
			}
		}
	}
}

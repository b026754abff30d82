/*
 * Runs a sound test: buttons step through music and effect numbers and play them, and OK blinks
 * then fades back to the title.
 */
using UnityEngine;

public class STest_ButtonCtrl : MonoBehaviour {

	int bgmtrack;
	int setrack;
	float scrx;
	float scry;
	float scrz;
	int pbn;
	int pbc;
	Vector2 tp;
	Collider2D col;
	CharParent charPBGM;
	/// <summary>
	/// charPBGM and charPSE show the selected music and effect numbers as two digits.
	/// </summary>
	CharParent charPSE;
	SpriteRenderer buttonSR;
	SoundManager soundM;
	
	void Start () {
		GameObject.Find ("CharParent_STestNC").GetComponent<CharParent> ().SetText ("SOUND TEST", 1.0f, 1.0f, 1.0f);
		GameObject.Find ("CharParent_BGMNC").GetComponent<CharParent> ().SetText ("BGM", 0.5f, 0.5f, 0.75f);
		GameObject.Find ("CharParent_SENC").GetComponent<CharParent> ().SetText ("SE", 0.75f, 0.5f, 0.5f);
		charPBGM = GameObject.Find ("CharParent_BGMTrack").GetComponent<CharParent> ();
		charPSE = GameObject.Find ("CharParent_SETrack").GetComponent<CharParent> ();
		
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();
		soundM.bgmStop ();
		// Music number 0 means stop; 1 to 5 play clips 0 to 4. Effect numbers 0 to 6 map directly.
		bgmtrack = 0;
		setrack = 0;
		charPBGM.SetText (bgmtrack.ToString ("D2"), 1.0f, 1.0f, 1.0f);
		charPSE.SetText (setrack.ToString ("D2"), 1.0f, 1.0f, 1.0f);
		
		pbn = -1;
		// 105 frames: a 60-frame blink, then the fade at 45, then the load at 0.
		pbc = 105;
		
		FadeChange.isFadeIn = true;
	}
	
	void Update () {
		scrx = transform.position.x;
		scry = transform.position.y;
		scrz = transform.position.z;
		scry -= 0.005f;
		// Loops the background the same way as the ranking screen.
		if(scry <= (-0.16f))scry = 0.16f;
		transform.position = new Vector3(scrx, scry, 0);
		if (pbn == -1) {
			if (Input.GetMouseButtonDown (0)) {
				tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				col = Physics2D.OverlapPoint (tp);
				if (col != null) {
					if (col.gameObject.tag == "Button_OK") {
						// Only OK stores the button sprite, which the blink then recolors.
						buttonSR = col.gameObject.GetComponent<SpriteRenderer> ();
						soundM.sePlay (2,0.75f);
						pbn = 0;
					} else if (col.gameObject.tag == "Button_BNext") {
						bgmtrack = (bgmtrack + 1) % 6;
						charPBGM.SetText (bgmtrack.ToString ("D2"), 1.0f, 1.0f, 1.0f);
					} else if (col.gameObject.tag == "Button_BPrev") {
						// Adding 5 mod 6 steps back without going negative: 0 becomes 5.
						bgmtrack = (bgmtrack + 5) % 6;
						charPBGM.SetText (bgmtrack.ToString ("D2"), 1.0f, 1.0f, 1.0f);
					} else if (col.gameObject.tag == "Button_BPlay") {
						if (bgmtrack == 0) {
							soundM.bgmStop ();
						} else {
							soundM.bgmPlay (bgmtrack-1, 0.5f);
						}
					} else if (col.gameObject.tag == "Button_SNext") {
						setrack = (setrack + 1) % 7;
						charPSE.SetText (setrack.ToString ("D2"), 1.0f, 1.0f, 1.0f);
					} else if (col.gameObject.tag == "Button_SPrev") {
						// Same wrap for effects: 0 becomes 6.
						setrack = (setrack + 6) % 7;
						charPSE.SetText (setrack.ToString ("D2"), 1.0f, 1.0f, 1.0f);
					} else if (col.gameObject.tag == "Button_SPlay") {
						soundM.sePlay (setrack, 0.75f);
					}
					
				}
			}
		} else {
			pbc -= 1;
			if (pbc > 45) {
				// Blinks every 10 frames: pbc 104 gives 59, so the button darkens; 99 gives 54, so
				// it brightens again.
				if ((pbc - 45) % 10 == 9) {
					buttonSR.color = new Color (0.5f, 0.5f, 0.5f);
				} else if ((pbc - 45) % 10 == 4) {
					buttonSR.color = new Color (1.0f, 1.0f, 1.0f);
				}
			} else if (pbc == 45) {
				FadeChange.isFadeOut = true;
			} else if (pbc <= 0) {
				// Stops the test music before the scene change.
				soundM.bgmStop ();
				DontDestroyOnLoad (GameObject.Find ("SoundManager"));
				Application.LoadLevel ("title");
			}
		}
	}
}

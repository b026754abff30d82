/*
 * Runs one play session as a per-frame state machine in one of two rule sets, chosen by the static
 * gamem. The phase number gamef and the frame counter gamec drive every step, and box and target
 * hold the shared board. In mode 0, a countdown is followed by 40 pieces being shot onto a 50-cell
 * board, which the player then opens one cell at a time until a round is cleared or lives run out.
 * In the other mode, five cells are hidden and the player must pick exactly those five, guided by
 * a count hint. Each mode fades out and loads its own next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_Main : MonoBehaviour {

	/// <summary>
	/// Chooses the rule set: 0 runs the round-based mode, and any other value runs the five-pick
	/// mode. Start and Update only read it.
	/// </summary>
	static public int gamem;
	/// <summary>
	/// gamef is the current phase, and gamec counts down frames within that phase; it is reloaded
	/// whenever gamef changes.
	/// </summary>
	static public int gamef;
	static public int gamec;
	/// <summary>
	/// Mode 0 uses only slot 0, with -1 meaning no pending click. The other mode fills all five
	/// slots with distinct box numbers, and -1 marks an empty slot.
	/// </summary>
	static public int[] target=new int[5];
	/// <summary>
	/// One entry per cell of a 10-column, 5-row board, indexed row*10 + column. 0 is empty, 1 holds
	/// a piece, and -1 marks a cell already opened in mode 0.
	/// </summary>
	static public int[] box=new int[50];
	static public int score;
	/// <summary>
	/// The life bar is drawn 16 units wide per life, so 10 lives give a width of 160.
	/// </summary>
	static public int life;

	Vector2 tp;
	Collider2D col;

	Transform tboxTR;
	public Sprite[] bowataChr;
	SpriteRenderer bowataSR;
	Transform owatapTR;
	Transform boxpTR;
	GameObject fukiGO;
	CharParent hintCP;
	CharParent scoreCP;
	SpriteRenderer lifeSR;
	SoundManager soundM;

	void Start () {
		GameObject.Find ("CharParent_ScoreNC").GetComponent<CharParent> ().SetText ("SCORE:", 1.0f, 1.0f, 1.0f);

		bowataSR = GameObject.Find ("BigOwata").GetComponent<SpriteRenderer> ();
		owatapTR = GameObject.Find ("OwataParent").transform;
		boxpTR = GameObject.Find ("BoxParent").transform;
		fukiGO = GameObject.Find ("FukiParent");
		hintCP = GameObject.Find ("CharParent_Hint").GetComponent<CharParent> ();
		scoreCP = GameObject.Find ("CharParent_Score").GetComponent<CharParent> ();
		lifeSR = GameObject.Find ("Life").GetComponent<SpriteRenderer> ();
		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();

		fukiGO.SetActive (false);

		// The other mode starts at 999 points and 0 lives, and loses one point per wrong guess
		// instead.
		if (gamem == 0) {
			score = 0;
			// D3 pads the score to three digits, so 5 shows as "005".
			scoreCP.SetText (score.ToString ("D3"), 1.0f, 1.0f, 1.0f);
			// With score 0 this gives 10 lives; each 40 points removes one, never below 1 (score
			// 360 or more gives 1).
			life = Mathf.Max (10 - Mathf.FloorToInt (score / 40), 1);
			lifeSR.size = new Vector2 (16 * life, 16);
		} else {
			score = 999;
			scoreCP.SetText (score.ToString ("D3"), 1.0f, 1.0f, 1.0f);
			life = 0;
			lifeSR.size = new Vector2 (16 * life, 16);
		}
		
		// The countdown runs for 240 frames after the fade-in ends, with cues at 160, 120, 80 and
		// 40 and play starting at 0.
		gamef = 0;
		gamec = 240;
		FadeChange.isFadeIn = true;
	}

	void Update () {
		if (gamem == 0) {
			if (gamef == 0) {
				// The countdown only advances once FadeChange reports that the fade-in has
				// finished.
				if (FadeChange.isFadeIn == false) {
					gamec -= 1;
					if (gamec == 160) {
						soundM.sePlay (0,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("3", 0.0f, 0.75f, 0.75f);
					} else if (gamec == 120) {
						soundM.sePlay (0,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("2", 0.0f, 0.75f, 0.75f);
					} else if (gamec == 80) {
						soundM.sePlay (0,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("1", 0.0f, 0.75f, 0.75f);
					} else if (gamec == 40) {
						soundM.sePlay (1,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3(-0.4f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("START!", 0.0f, 0.75f, 0.75f);
					} else if (gamec <= 0) {
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
						soundM.bgmPlay (1, 0.5f);
						// Every cell is reset to empty before the shots fill 40 of them.
						for(int i = 0; i < 50; i++){
							box [i] = 0;
							GameObject.Find ("Box_" + i.ToString()).GetComponent<Game_BoxNum> ().Change (1);
						}
						bowataSR.sprite = bowataChr [1];
						gamef = 1;
						// Starting at 401 makes the first decrement land on 400. Spawns then
						// happen at 400, 390, … 10, which is 40 shots.
						gamec = 401;
					}
				}
			} else if (gamef == 1) {
				if (gamec > 0) {
					gamec -= 1;
				}
				if (gamec > 0) {
					if (gamec % 10 == 0) {
						int tbox;
						// Retries until it finds a cell that holds nothing, so all 40 pieces land
						// in different cells. This always ends because at most 40 of the 50 cells
						// get filled.
						do {
							tbox = Random.Range (0, 50);
						} while (box [tbox] >= 1);
						box [tbox] += 1;

						GameObject tbmiObj = Resources.Load("Prefabs/MiniOwata_Shot") as GameObject;
						GameObject tbmiObj_ = Instantiate(tbmiObj);
						tbmiObj_.transform.parent = owatapTR;
							// The launch x alternates sides: gamec 400 gives 40, which is even, so
							// x is -0.2; gamec 390 gives 39, so x is 0.2.
							tbmiObj_.transform.position = new Vector3 ((Mathf.Floor(gamec / 10) % 2.0f * 0.4f) - 0.2f, 1.2f, 0);
						tbmiObj_.GetComponent<Game_OwataShotMove> ().owtarget = tbox;
						soundM.sePlay(3,0.75f);
					}
					if (gamec == 1) {
						bowataSR.sprite = bowataChr [0];
					}
				} else if (owatapTR.childCount == 0) {
					soundM.sePlay (1,0.75f);
					for(int i = 0; i < 50; i++){
						GameObject.Find ("Box_" + i.ToString()).GetComponent<Game_BoxNum> ().Change (0);
					}
					target[0] = -1;
					gamef = 2;
					gamec = 0;
				}
			} else if (gamef == 2) {
				// A click on an opened cell (-1) is ignored. A valid click is resolved in this
				// same frame by the block below.
				if (Input.GetMouseButtonDown (0)) {
					tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					col = Physics2D.OverlapPoint (tp);
					if ((col != null) && (col.gameObject.tag == "Box")) {
						if (box [col.gameObject.GetComponent<Game_BoxNum> ().bxnum] != -1) {
							target [0] = col.gameObject.GetComponent<Game_BoxNum> ().bxnum;
							col.gameObject.GetComponent<Game_BoxNum> ().Change (2);
						}
					}
				}
				if (target[0] != -1) {
					
					soundM.sePlay (4,0.75f);

					if (box [target[0]] > 0) {
						GameObject tbmoObj = Resources.Load("Prefabs/MiniOwata_Out") as GameObject;
						GameObject tbmoObj_ = Instantiate(tbmoObj);
						tbmoObj_.transform.parent = owatapTR;
						// Maps a cell to world space: column target%10 and row target/10 give x =
						// col*0.24 - 1.08 and y = row*0.48 - 1.62, so cell 23 lands at (-0.36,
						// -0.66).
						tbmoObj_.transform.position = new Vector3 (target[0] % 10 * 0.24f - 1.08f, Mathf.Floor(target[0] / 10) * 0.48f - 1.62f, 0);
						soundM.sePlay (5,0.75f);
						score += 1;
						scoreCP.SetText (score.ToString ("D3"), 1.0f, 1.0f, 1.0f);
						// Setting the cell to -1 on both a hit and a miss keeps it from being
						// picked again.
						box [target[0]] = -1;
						gamef = 3;
						gamec = 30;
					} else {
						life -= 1;
						lifeSR.size = new Vector2 (16 * life, 16);
						box [target[0]] = -1;
						gamef = 4;
						gamec = 30;
					}
				}
			} else if (gamef == 3) {
				gamec -= 1;
				if (gamec % 5 == 4) {
					// Every 5 frames the sprite alternates between 0 and 2: at gamec 29, 29/5 = 5
					// is odd, giving 2; at 24, 4 is even, giving 0.
					bowataSR.sprite = bowataChr [(Mathf.FloorToInt (gamec / 5) % 2) * 2];
				}
				if (gamec <= 0) {
					target [0] = -1;
					// A round starts with the score at a multiple of 40 and holds 40 pieces, so
					// reaching the next multiple means every piece was found.
					if (score % 40 == 0) {
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.4f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("CLEAR!", 0.75f, 0.75f, 0.0f);
						soundM.bgmPlay (3, 0.5f);
						gamef = 5;
						gamec = 360;
					} else {
						gamef = 2;
						gamec = 0;
					}
				}
			} else if (gamef == 4) {
				gamec -= 1;
				// 29 is the first frame of this phase, since the phase is entered with gamec 30.
				if (gamec == 29) {
					bowataSR.sprite = bowataChr [3];
				}
				if (gamec <= 0) {
					target [0] = -1;
					if (life <= 0) {
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.64f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("GAME OVER", 0.75f, 0.0f, 0.75f);
						soundM.bgmPlay (4, 0.5f);
						gamef = 6;
						gamec = 360;
					} else {
						bowataSR.sprite = bowataChr [0];
						gamef = 2;
						gamec = 0;
					}
				}
			} else if (gamef == 5) {
				gamec -= 1;
				if (gamec % 5 == 4) {
					bowataSR.sprite = bowataChr [(Mathf.FloorToInt (gamec / 5) % 2) * 2];
				}
				if (gamec <= 0) {
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
					soundM.bgmPlay (1, 0.5f);
					// Each cleared round gives fewer lives: a score of 40 gives 9, and 80 gives 8.
					life = Mathf.Max (10 - Mathf.FloorToInt (score / 40), 1);
					lifeSR.size = new Vector2 (16 * life, 16);
					for(int i = 0; i < 50; i++){
						box [i] = 0;
						GameObject.Find ("Box_" + i.ToString()).GetComponent<Game_BoxNum> ().Change (1);
					}
					bowataSR.sprite = bowataChr [1];
					gamef = 1;
					gamec = 401;
				}
			} else {
				// This branch handles the game-over phase: the fade starts 45 frames before the
				// scene load.
				gamec -= 1;
				if (gamec == 45) {
					FadeChange.isFadeOut = true;
				} else if (gamec <= 0) {
					Application.LoadLevel ("submiti");
				}
			}
		} else {
			if (gamef == 0) {
				if (FadeChange.isFadeIn == false) {
					gamec -= 1;
					if (gamec == 160) {
						soundM.sePlay (0,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("3", 0.0f, 0.75f, 0.75f);
					} else if (gamec == 120) {
						soundM.sePlay (0,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("2", 0.0f, 0.75f, 0.75f);
					} else if (gamec == 80) {
						soundM.sePlay (0,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (0.0f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("1", 0.0f, 0.75f, 0.75f);
					} else if (gamec == 40) {
						soundM.sePlay (1,0.75f);
						GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.4f,0.0f,0.0f);
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("START!", 0.0f, 0.75f, 0.75f);
					} else if (gamec <= 0) {
						GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().ClrText ();
						soundM.bgmPlay (2, 0.5f);
						for(int i = 0; i < 50; i++){
							box [i] = 0;
							GameObject.Find ("Box_" + i.ToString()).GetComponent<Game_BoxNum> ().Change (0);
						}
						// Five distinct cells are given a piece. The do-while rejects cells that
						// already hold one.
						for (int i = 0; i < 5; i++) {
							int tbox;
							do {
								tbox = Random.Range (0, 50);
							} while (box [tbox] >= 1);
							box [tbox] += 1;
						}
						for(int i = 0; i < 5; i++){
							target [i] = -1;
						}
						gamef = 1;
						gamec = 0;
					}
				}
			} else if (gamef == 1) {
				if (Input.GetMouseButtonDown (0)) {
					tp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					col = Physics2D.OverlapPoint (tp);
					if ((col != null) && (col.gameObject.tag == "Box")) {
						// A click fills the first empty slot, but only if that box number is not
						// already in any slot. Repeat clicks on a picked box are therefore
						// ignored, and the five picks stay distinct.
						for (int i = 0; i < 5; i++) {
							if ((target [i] == -1) && (target [0] != col.gameObject.GetComponent<Game_BoxNum> ().bxnum) && (target [1] != col.gameObject.GetComponent<Game_BoxNum> ().bxnum) && (target [2] != col.gameObject.GetComponent<Game_BoxNum> ().bxnum) && (target [3] != col.gameObject.GetComponent<Game_BoxNum> ().bxnum) && (target [4] != col.gameObject.GetComponent<Game_BoxNum> ().bxnum)) {
								
								soundM.sePlay (0,0.75f);

								target [i] = col.gameObject.GetComponent<Game_BoxNum> ().bxnum;
								col.gameObject.GetComponent<Game_BoxNum> ().Change (4);
								break;
							}
						}
					}
				}
				// Once the fifth slot is filled, the sum counts how many picks hold a piece; only
				// a full 5 clears the game.
				if (target [4] != -1) {
					if (((box [target [0]])+ (box [target [1]]) + (box [target [2]]) + (box [target [3]]) + (box [target [4]])) < 5) {
						gamef = 2;
						// 105 frames: the hint appears at 75, 30 frames in, and the picks reset at
						// 0.
						gamec = 105;
					} else {
						gamef = 3;
						gamec = 390;
					}
				}
			} else if (gamef == 2) {
				gamec -= 1;
				if (gamec == 75) {
					
					soundM.sePlay (6,0.75f);

					// Each wrong set of five costs one point, and the score never goes below 0.
					score =	Mathf.Max (0, score - 1);
					scoreCP.SetText (score.ToString ("D3"), 1.0f, 1.0f, 1.0f);
					bowataSR.sprite = bowataChr [2];
					fukiGO.SetActive (true);
					// The hint shows how many of the five picks are correct, for example "3".
					hintCP.SetText(((box [target [0]])+ (box [target [1]]) + (box [target [2]]) + (box [target [3]]) + (box [target [4]])).ToString (), 1.0f, 1.0f, 1.0f);
				} else if (gamec <= 0) {
					for (int i = 0; i < 5; i++) {
						// Resets the five picked boxes and empties every slot so picking can start
						// over.
						GameObject.Find ("Box_" + target [i].ToString ()).GetComponent<Game_BoxNum> ().Change (0);
						target [i] = -1;
					}
					bowataSR.sprite = bowataChr [0];
					hintCP.ClrText ();
					fukiGO.SetActive (false);
					gamef = 1;
					gamec = 0;
				}
			} else {
				// This is the clear phase, entered at 390. The first 30 frames only count down,
				// then at 360 the win is shown and the flicker runs until the fade.
				gamec -= 1;
				if ((gamec < 360) && (gamec % 5 == 4)) {
					bowataSR.sprite = bowataChr [(Mathf.FloorToInt (gamec / 5) % 2) * 2];
				}
				if (gamec == 360) {
					GameObject.Find ("CharParent_CountD").transform.position = new Vector3 (-0.4f,0.0f,0.0f);
					GameObject.Find ("CharParent_CountD").GetComponent<CharParent> ().SetText ("CLEAR!", 0.75f, 0.75f, 0.0f);
					soundM.bgmPlay (3, 0.5f);

					soundM.sePlay (4,0.75f);
					soundM.sePlay (5,0.75f);
					
					for (int i = 0; i < 5; i++) {
						GameObject tbmoObj = Resources.Load("Prefabs/MiniOwata_Out") as GameObject;
						GameObject tbmoObj_ = Instantiate(tbmoObj);
						tbmoObj_.transform.parent = owatapTR;
						// Uses the same cell-to-world mapping as mode 0, one flying piece per
						// picked cell.
						tbmoObj_.transform.position = new Vector3 (target[i] % 10 * 0.24f - 1.08f, Mathf.Floor(target[i] / 10) * 0.48f - 1.62f, 0);
						GameObject.Find ("Box_" + target [i].ToString ()).GetComponent<Game_BoxNum> ().Change (2);
					}
				}
				if (gamec == 45) {
					FadeChange.isFadeOut = true;
				} else if (gamec <= 0) {
					Application.LoadLevel ("submitii");
				}
			}
		}
	}
}

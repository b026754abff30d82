/*
 * Drives a ranking screen: scrolls the background, shows two leaderboards, then returns to the
 * title on a click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ranking_ButtonCtrl : MonoBehaviour {

	int pbn;
	int pbc;
	float scrx;
	float scry;
	float scrz;
	int ranklc;
	SoundManager soundM;

	void Start () {
		GameObject.Find ("CharParent_GameINC").GetComponent<CharParent> ().SetText ("I", 0.75f, 0.5f, 0.5f);
		GameObject.Find ("CharParent_GameIINC").GetComponent<CharParent> ().SetText ("II", 0.75f, 0.75f, 0.5f);

		soundM = GameObject.Find ("SoundManager").GetComponent<SoundManager> ();

		// Music is only started if none is already playing from the previous scene.
		if (soundM.bgmCheck () == false) {
			soundM.bgmPlay (0, 0.5f);
		}

		pbn = -1;
		pbc = 46;

		// Only the "ranking" scene loads leaderboards; it takes 152 frames, during which clicks
		// are ignored.
		if (SceneManager.GetActiveScene ().name == "ranking") {
			ranklc = 152;
		} else {
			ranklc = 0;
		}

		FadeChange.isFadeIn = true;
	}
	
	void Update () {
		scrx = transform.position.x;
		scry = transform.position.y;
		scrz = transform.position.z;
		scry -= 0.005f;
		// Wraps the scroll from -0.16 back to 0.16, so it loops every 64 frames.
		if(scry <= -0.16f)scry = 0.16f;
		transform.position = new Vector3(scrx, scry, 0);

		if (ranklc > 0) {
			ranklc -= 1;
			if (ranklc == 151) {
				// The class name is set 30 frames before each fetch, and each board's text is
				// filled in the fetch callback.
				GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().rankingClassName = "GameI_Ranking";
			} else if (ranklc == 121) {
				GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().FetchRanking (() => {
					GameObject.Find ("GameI_Ranking").GetComponent<Text> ().text = GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().GetRankingByText ();
				});
			} else if (ranklc == 61) {
				GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().rankingClassName = "GameII_Ranking";
			} else if (ranklc == 31) {
				GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().FetchRanking (() => {
					GameObject.Find ("GameII_Ranking").GetComponent<Text> ().text = GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().GetRankingByText ();
				});
			}
		} else {
			if (pbn == -1) {
				if (Input.GetMouseButtonDown (0)) {
					soundM.sePlay (2,0.75f);
					pbn = 0;
				}
			} else {
				pbc -= 1;
				// pbc starts at 46, so the fade begins on the first frame after the click and the
				// scene changes 45 frames later.
				if (pbc == 45) {
					FadeChange.isFadeOut = true;
				} else if (pbc <= 0) {
					// Keeps SoundManager alive across the load so the music carries into the
					// title.
					DontDestroyOnLoad (GameObject.Find ("SoundManager"));
					Application.LoadLevel ("title");
				}
			}
		}
	}
}

/*
 * Shows a splash for 240 frames, fading in at frame 1 and out at 200, while starting a ranking
 * fetch, then loads the title.
 */
using UnityEngine;

public class RogoTimer : MonoBehaviour {
	
	int rogocnt;

	void Start () {
		GameObject.Find ("QuickRanking").GetComponent<QuickRanking> ().FetchRanking (null);
		rogocnt = 0;
	}
	
	void Update () {
		rogocnt += 1;
		if (rogocnt == 1) {
			FadeChange.isFadeIn = true;
		} else if (rogocnt == 200) {
			FadeChange.isFadeOut = true;
		} else if (rogocnt == 240) {
			Application.LoadLevel ("title");
		}
    }
}

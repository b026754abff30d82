using UnityEngine;

/// <summary>
/// Fades the full-screen sprite in (to clear) or out (to opaque) over 30 frames when a flag is
/// set, and turns the flag false when done.
/// </summary>
public class FadeChange : MonoBehaviour {

	static public bool isFadeIn;
	static public bool isFadeOut;
	int fadec;
	SpriteRenderer fadeSR;

	void Start () {
		fadeSR = GetComponent<SpriteRenderer> ();
	}

	void Update () {
		if (isFadeIn || isFadeOut) {
			fadec += 1;
			fadeSR.color = new Color (0.0f, 0.0f, 0.0f, isFadeIn ? 1.0f - fadec / 30.0f : fadec / 30.0f);
			if (fadec == 30) {
				isFadeIn = false;
				isFadeOut = false;
				fadec = 0;
			}
		}
	}
}

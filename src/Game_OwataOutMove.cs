/*
 * Throws a piece in a random arc: it is launched up at 1.0 to 2.5 and sideways at -1.5 to 1.5,
 * pulled down 0.25 per frame, and destroyed below -224 hundredths.
 */
using UnityEngine;

public class Game_OwataOutMove : MonoBehaviour {

	float owx;
	float owy;
	float owvx;
	float owvy;
	
	void Start () {
		owx = transform.position.x * 100.0f;
		owy = transform.position.y * 100.0f;
		owvx = Random.Range (-6, 7) * 0.25f;
		owvy = Random.Range (4, 11) * 0.25f;
	}
	
	void Update () {
		owvy -= 0.25f;
		owx += owvx;
		owy += owvy;
		transform.position = new Vector3 (owx / 100.0f, owy / 100.0f, 0);
		if (owy <= (-224.0f)) {
			Destroy(gameObject);
		}
	}
}

/*
 * Flies a shot upward at 3 per frame with a random horizontal drift. At 344 hundredths it hands
 * its target to a new falling piece under the same parent and removes itself.
 */
using UnityEngine;

public class Game_OwataShotMove : MonoBehaviour {

	public int owtarget;
	float owx;
	float owy;
	float owvx;
	float owvy;
	
	void Start () {
		owx = transform.position.x * 100.0f;
		owy = transform.position.y * 100.0f;
		owvx = Random.Range (-6, 7) * 0.25f;
		owvy = 3.0f;
	}
	
	void Update () {
		owx += owvx;
		owy += owvy;
		transform.position = new Vector3 (owx / 100.0f, owy / 100.0f, 0);
		// A comparison of at least 344, not equality, is used because steps of 3 from 120 never
		// hit 344 exactly.
		if (owy >= 344.0f) {
			GameObject tbmiObj = Resources.Load("Prefabs/MiniOwata_In") as GameObject;
			GameObject tbmiObj_ = Instantiate(tbmiObj);
			tbmiObj_.transform.parent = transform.parent;
			// Entry x is one of the nine points midway between columns, -0.96 to 0.96.
			tbmiObj_.transform.position = new Vector3 (Random.Range (-4, 5) * 0.24f, 3.44f, 0);
			tbmiObj_.GetComponent<Game_OwataInMove> ().owtarget = owtarget;
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// Shows a text as one glyph sprite per character, 0.16 apart from this object's x.
/// </summary>
public class CharParent : MonoBehaviour {

	/// <summary>
	/// Glyphs in character code order from the space (32) on.
	/// </summary>
	public Sprite[] fontChr;

	public void SetText (string text, float r, float g, float b) {
		ClrText ();
		for (int i = 0; i < text.Length; i++) {
			GameObject chrObj = new GameObject ("Char");
			SpriteRenderer chrSR = chrObj.AddComponent<SpriteRenderer> ();
			chrSR.sprite = fontChr [text [i] - 32];
			chrSR.color = new Color (r, g, b);
			chrObj.transform.parent = transform;
			chrObj.transform.position = transform.position + new Vector3 (i * 0.16f, 0.0f, 0.0f);
		}
	}

	public void ClrText () {
		for (int i = 0; i < transform.childCount; i++) {
			Destroy (transform.GetChild (i).gameObject);
		}
	}
}

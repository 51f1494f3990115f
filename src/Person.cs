/*
 * Swaps and fades an inspector-assigned set of portrait sprites by setting the SpriteRenderer's
 * sprite and, once per frame, its alpha.
 */
using UnityEngine;
using System.Collections;

public class Person : MonoBehaviour {

	[SerializeField, Tooltip ("立ち絵画像集")]
	private Sprite[] _pictuers;
	private SpriteRenderer spriteRanderer;
	// === Properties ========================================
	private Sprite[] Pictures
	{
	    get { return _pictuers; }
	}
	// =======================================================
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void changePicture(int pict_id){
		spriteRanderer = GetComponent<SpriteRenderer> ();
		// An index outside the array's bounds throws.
		spriteRanderer.sprite = Pictures [pict_id];
	}

	public IEnumerator fadeIn(int fadeFrame){
		for (int i = 0; i < fadeFrame; i++) {
			// Alpha is (i+1)/fadeFrame: with 4 frames it goes 0.25, 0.5, 0.75, 1; a fadeFrame of 0
			// or less changes nothing.
			GetComponent<SpriteRenderer>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
	}

	public IEnumerator fadeOut(int fadeFrame){
		for (int i = 0; i < fadeFrame; i++) {
			// Fades to alpha 0, and both fades also reset the tint to white.
			GetComponent<SpriteRenderer>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f - 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
	}
}

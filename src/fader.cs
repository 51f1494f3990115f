/*
 * On start, silences the AudioSource and runs two coroutines side by side: one raises the music
 * volume, and the other waits, fades in the "Canvas/back" image and then sets
 * titleManagement.title_level to 1, which unlocks its press-any-key step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class fader : MonoBehaviour {

	// Use this for initialization
	void Start () {
				GetComponent<AudioSource>().volume = 0.0f;	
				StartCoroutine(bgmFade());
				StartCoroutine(backGraphicFade(120));

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected IEnumerator bgmFade(){
				while (GetComponent<AudioSource>().volume < 1.0f) {
						// Adds half the frame time each frame, so the volume reaches 1 after about
						// two seconds.
						GetComponent<AudioSource>().volume += Time.deltaTime / 2;
						yield return null;
				}
		}
	
	protected IEnumerator backGraphicFade(int fadeFrame){
		int i=0;

		for (i = 0; i < fadeFrame; i++) {
						yield return null;
				}
		for (i = 0; i < fadeFrame; i++) {
						GameObject.Find ("Canvas/back").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f * (i + 1) / fadeFrame);
						yield return null;
		}
		// Needs a titleManagement on this same GameObject.
		GetComponent<titleManagement>().title_level = 1;
	}
}

/*
 * Fades a logo sprite in, holds it and fades it out, then spawns the inspector-assigned title
 * object at the origin and destroys itself. Start turns off VSync and targets 60 frames per
 * second, so frame-counted fades last fixed times only when that rate is met.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class logoFaderPlusAlpha : MonoBehaviour {

	[SerializeField, Tooltip ("タイトル制御する奴")]
	protected GameObject _title_mannager;

	// === Properties ========================================
	protected GameObject Title_mannager
	{
		get {return _title_mannager;}
	}
	// =======================================================
	// Use this for initialization
	void Start () {
		QualitySettings.vSyncCount = 0;  // VSyncをしない
		Application.targetFrameRate = 60; // ターゲットフレームレートを60FPSに
		// Starts transparent so nothing shows before the coroutine's first frame.
		GetComponent<SpriteRenderer>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		StartCoroutine (FadeAndAscending (60));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	protected IEnumerator FadeAndAscending(int fadeFrame){
		for (int i=0; i < fadeFrame; i++) {
			GetComponent<SpriteRenderer>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
		// The hold lasts twice the fade; with 60 the whole run is 60 + 120 + 60 = 240 frames,
		// about four seconds at 60 fps.
		for (int i=0; i < 2*fadeFrame; i++) {
			yield return null;
		}
		for (int i=0; i < fadeFrame; i++) {
			GetComponent<SpriteRenderer>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f - 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
		Instantiate(Title_mannager, new Vector3 (0, 0, 0), Quaternion.identity);
		Destroy(gameObject);
	}
}

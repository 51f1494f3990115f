/*
 * Short scripted scene run as one coroutine from Start, using the same inherited helpers as the
 * story scenes: the letter view, pictures, music, backgrounds, a message and fades. Most steps sit
 * behind a Space, Return or Z press. Unlike AdvScript5_5b, it leaves saved progress untouched. It
 * ends with a whole-screen fade and loads NextScene three seconds later.
 */
using UnityEngine;
using System.Collections;

public class AdvScriptTest : AdvEngine {
	// Use this for initialization
	void Start () {
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		StartCoroutine (ADVScript ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator ADVScript(){
		eraseMessage ();

		// Waits for a first press before anything is shown. The one-frame wait after each gate
		// keeps a single press from passing two gates.
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		//begin ADV
		
		ringSE (0);
		// viewLetter1 is shown first; eraseLetter runs only after the next press, once music and
		// the screen fade-in have started.
		viewLetter1 ();

		changePict ("avenger_adv_camisole", 0);
		changePict ("avenger_adv_standOrdinal", 0);
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		changeBGM (0, true);
		StartCoroutine (totalFadeIn (120));
		changeBack (1);

		eraseLetter ();
		throwMessage ("System", "this is test message");

		movePict ("avenger_adv_camisole", personPosition.left);
		fadeInPict ("avenger_adv_camisole", 30);

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changeBGM (1, true);
		changeBack (2);
		fadeOutPict ("avenger_adv_camisole", 30);

		yield return new WaitForSeconds (30.0f / Application.targetFrameRate);
		movePict ("avenger_adv_camisole", personPosition.outer);
		movePict ("avenger_adv_standOrdinal", personPosition.left);
		fadeInPict ("avenger_adv_standOrdinal", 30);
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		changePict ("avenger_adv_standOrdinal", 3);
		fadeOutPict ("avenger_adv_standOrdinal", 30);
		
		// The screen fade runs as its own coroutine. The 180-frame wait, three seconds at 60 fps,
		// is three times the 60 passed to it.
		StartCoroutine (totalFadeOut (60));
		yield return new WaitForSeconds (180.0f / Application.targetFrameRate);

		Application.LoadLevel (NextScene);

	}

}

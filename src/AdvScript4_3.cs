/*
 * Plays a later dialogue scene. Start raises stored progress to at least 18 and starts one
 * coroutine. That coroutine brings in two portraits, waits for Space, keypad Enter or Z between
 * lines, and ends with a fade-out before loading NextScene. Midway it moves one portrait to the
 * outer position and fades a second sprite set in at the left spot.
 */
using UnityEngine;
using System.Collections;

public class AdvScript4_3 : AdvEngine
{


	void Start()
	{
		QualitySettings.vSyncCount = 0;  // VSyncをしない
        Application.targetFrameRate = 60;  // 60FPSに設定
		// Max keeps a higher stored value, so replaying this scene never lowers progress.
		PlayerPrefs.SetInt ("clearedStage", System.Math.Max (18, PlayerPrefs.GetInt ("clearedStage")));
		StartCoroutine (ADVScript ());
	}

	//更新
	void Update () {
	}
	
	//ADVスクリプト本文
	IEnumerator ADVScript()
	{
		eraseMessage ();

		yield return new WaitForSeconds(30f/Application.targetFrameRate);

		changePict ("avenger_adv_standOrdinal", 2);
		changePict ("watcher_adv", 0);

		changeBGM(0,true);
		// Started as a separate coroutine, so the script goes straight on to set the background
		// and first line while the fade runs.
		StartCoroutine(totalFadeIn(120));
		changeBack (0);

		eraseLetter ();
		throwMessage ("シャルロッテ", "始まったな……。");

		movePict ("avenger_adv_standOrdinal", personPosition.left);
		fadeInPict ("avenger_adv_standOrdinal", 30);

		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		// As in each loop below, this one-frame wait stops the press that ended the loop from also
		// ending the next loop in the same frame.
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();

		movePict ("watcher_adv", personPosition.right);
		fadeInPict ("watcher_adv", 30);

		throwMessage ("バロール", "うん。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();

		throwMessage ("バロール", "……これで終わり、僕たちの勝利だ。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();

		changePict ("avenger_adv_standOrdinal", 0);
		throwMessage ("シャルロッテ", "……。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		// No one-frame wait is needed here, because the pause of 120 frame-times, two seconds at
		// 60, passes before the next key loop.
		changePict ("avenger_adv_standOrdinal", 2);

		yield return new WaitForSeconds(120f/Application.targetFrameRate);
		eraseMessage ();

		changePict ("avenger_adv_standOrdinal", 3);
		throwMessage ("シャルロッテ", "そうか。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(15f/Application.targetFrameRate);
		eraseMessage ();
		// The wait below uses the same 60 as this fade, one second at 60 frames per second, before
		// the sound effect and the sprite swap.
		fadeOutPict ("avenger_adv_standOrdinal", 60);
		yield return new WaitForSeconds(60f/Application.targetFrameRate);
		ringSE (0);
		yield return new WaitForSeconds(30f/Application.targetFrameRate);
		// The old portrait is moved to the outer position rather than removed. The new one takes
		// the left spot, and changePict with 2 is applied after its fade has been started.
		movePict ("avenger_adv_standOrdinal",personPosition.outer);
		movePict ("avenger_adv_standOpened",personPosition.left);
		fadeInPict ("avenger_adv_standOpened", 60);
		changePict ("avenger_adv_standOpened",2);

		throwMessage ("シャルロッテ", "おかげで、少しだけだけど長生きできそうだ。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();

		throwMessage ("シャルロッテ", "私の体の動くうちに、あいつを見つけて、私の手で殺してやりたかった。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "殺してやりたかったんだけれどもな……。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "……もう終わってしまったんだな。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "……。");

		//エンディングに移行
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}

		yield return new WaitForSeconds(60f/Application.targetFrameRate);

		// totalFadeOut runs alongside; the 240 frame-time wait, four seconds at 60, is twice the
		// 120 passed to the fade, and the level loads after it.
		StartCoroutine (totalFadeOut (120));
		eraseMessage ();

		yield return new WaitForSeconds(240f/Application.targetFrameRate);
        Application.LoadLevel(NextScene);
	}

}

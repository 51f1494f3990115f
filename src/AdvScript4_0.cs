/*
 * Plays one scripted dialogue scene. Start fixes the frame rate, records stage progress and starts
 * one coroutine. That coroutine shows portraits and lines in order, waits for a key press between
 * lines, then fades out and loads NextScene. Every timed pause is a frame count divided by
 * targetFrameRate, so at the 60 set here, 30f/60 waits half a second.
 */
using UnityEngine;
using System.Collections;

public class AdvScript4_0 : AdvEngine
{


	void Start()
	{
		QualitySettings.vSyncCount = 0;  // VSyncをしない
        Application.targetFrameRate = 60;  // 60FPSに設定
		// Progress only rises: a stored 17 stays 17, while a stored 10, or no stored value (read
		// as 0), becomes 15.
		PlayerPrefs.SetInt ("clearedStage", System.Math.Max (15, PlayerPrefs.GetInt ("clearedStage")));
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
		ringSE (0);
		viewLetter2 ();

		yield return new WaitForSeconds(30f/Application.targetFrameRate);
		changePict ("avenger_adv_standOrdinal", 0);
		changePict ("watcher_adv", 0);

		// Polls once per frame until Space, keypad Enter or Z goes down in that frame.
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		// The extra frame keeps the same press, which GetKeyDown still reports during this frame,
		// from also ending the next wait loop and skipping a line.
		yield return new WaitForSeconds(1f/Application.targetFrameRate);

		changeBGM(0,true);
		// Runs as its own coroutine, so the background, message and portraits below are set up
		// while the fade is still under way.
		StartCoroutine(totalFadeIn(120));
		changeBack (0);
		eraseLetter ();
		throwMessage ("バロール", "……これがうまくいけば最後だろう。");
		movePict ("avenger_adv_standOrdinal", personPosition.left);
		fadeInPict ("avenger_adv_standOrdinal", 30);
		movePict ("watcher_adv", personPosition.right);
		fadeInPict ("watcher_adv", 30);
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "……。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		changePict ("watcher_adv", 1);
		throwMessage ("バロール", "もし作戦が終われば、狼の軍勢との戦いに君が関わることはなくなるはずだ。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 2);
		throwMessage ("シャルロッテ", "……。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		changePict ("watcher_adv", 0);
		throwMessage ("バロール", "……だからって、これを失敗させようだなんて馬鹿なことは考えてないだろうね。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 3);
		throwMessage ("シャルロッテ", "……ああ。そんなつもりは全くない。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 0);
		throwMessage ("シャルロッテ", "任せてくれ。");


		//エンディングに移行
		yield return new WaitForSeconds(60f/Application.targetFrameRate);
		// The fade-out runs alongside; the two waits below add up to 180 frame-times, three
		// seconds at 60, before the scene changes.
		StartCoroutine (totalFadeOut (60));

		yield return new WaitForSeconds(60f/Application.targetFrameRate);
		eraseMessage ();

		yield return new WaitForSeconds(120f/Application.targetFrameRate);
        Application.LoadLevel(NextScene);

	}	

}

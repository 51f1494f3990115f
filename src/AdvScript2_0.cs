/*
 * Plays a scripted dialogue scene as a coroutine on top of AdvEngine. Start fixes the frame rate,
 * raises the saved progress value and launches ADVScript. ADVScript sets pictures, music and
 * background, then steps through lines of dialogue, each waiting for Space, keypad Enter or Z.
 * Timings are written as frame counts divided by the target frame rate, so they rely on Start
 * setting that rate to 60 first. After the last line the screen fades out and the scene named by
 * NextScene loads.
 */
using UnityEngine;
using System.Collections;

public class AdvScript2_0 : AdvEngine
{	
	void Start ()
	{
		// Vsync is turned off so the target frame rate of 60 takes effect; every wait below
		// divides by that rate, so 30.0f becomes half a second.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		
		// A missing key reads as 0, passes this test and is raised to 6. A stored 3 becomes 6 and
		// a stored 8 stays 8. Only a stored value of -1 or less is rewritten as -1.
		if(PlayerPrefs.GetInt("clearedStage") > -1)
		{
			PlayerPrefs.SetInt("clearedStage", System.Math.Max(6, PlayerPrefs.GetInt("clearedStage")));
		}
		else
		{
			PlayerPrefs.SetInt("clearedStage", -1);
		}
		
		StartCoroutine(ADVScript());
	}
	
	void Update ()
	{
	}
	
	IEnumerator ADVScript()
	{
		eraseMessage();
		changePict("avenger_adv_camisole" , 0);
		changePict("watcher_adv" , 1);
		changeBGM(0 , true);
		// Waits 30/60 = 0.5 seconds after the pictures and music are set, before the fade-in
		// begins.
		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);
		
		// The fade runs as its own coroutine, so the dialogue below goes on without waiting for it
		// to finish.
		StartCoroutine(totalFadeIn(60));
		changeBack(1);
		eraseLetter();

		throwMessage("バロール","ロッティ、起きろ！");		
		movePict("watcher_adv" , personPosition.right);
		
		fadeInPict("watcher_adv" , 30);
		// Each key wait checks once per frame until one of the three keys goes down in that frame.
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		// The one-frame pause moves past the frame of the press. Without it the next key-wait loop
		// could run in the same frame, see the same GetKeyDown and skip a line.
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		movePict("avenger_adv_camisole" , personPosition.left);
		throwMessage("シャルロッテ","ふぁ……、なんだ？");
		fadeInPict("avenger_adv_camisole" , 30);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		throwMessage("バロール","敵の襲撃だ！");
		fadeOutPict("avenger_adv_camisole" , 30);
		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);

		changePict("avenger_adv_standOrdinal" , 0);
		movePict("avenger_adv_standOrdinal" , personPosition.left);
		fadeInPict("avenger_adv_standOrdinal" , 30);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		changePict("avenger_adv_standOrdinal" , 7);
		throwMessage("シャルロッテ","……はぁ？　この前、森にいた連中はつぶしたんじゃなかったのか？");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		throwMessage("バロール","別の部隊が現れたようだ。");
		changePict("watcher_adv" , 0);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		throwMessage("バロール","この前のより大規模な部隊が近くの町に現れ、暴れているそうだ。");
		changePict("watcher_adv" , 1);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		changePict("avenger_adv_standOrdinal" , 6);
		throwMessage("シャルロッテ","……なんだよ、それ。");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		throwMessage("バロール","僕たちにもそちらに向かうよう指示が出ている。");
		changePict("watcher_adv" , 0);
		changePict("avenger_adv_standOrdinal" , 7);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		throwMessage("バロール","準備はいいかい？");
		changePict("watcher_adv" , 1);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_standOrdinal" , 2);
		throwMessage("シャルロッテ","ああ、当然だすぐに向かおう。");
		// The last line advances on its own after one second (60/60) instead of waiting for a key.
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);
		StartCoroutine(totalFadeOut(60));
		// Three seconds (180/60) pass after the fade-out starts before the next scene loads, so
		// the fade plays while this scene is still active.
		yield return new WaitForSeconds(180.0f/Application.targetFrameRate);

		Application.LoadLevel(NextScene);
	}
}

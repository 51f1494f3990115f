/*
 * Plays a later dialogue scene in the same manner. Start sets a frame rate of 60, raises the saved
 * progress value to at least 10 and starts ADVScript. The script mixes timed beats, sound effects
 * and key-gated lines. Partway through, it fades the whole screen out and back in and, while the
 * screen is faded, swaps the left figure from one picture set to another. After the last line it
 * fades out and loads NextScene.
 */
using UnityEngine;
using System.Collections;

public class AdvScript3_0 : AdvEngine
{	
	void Start ()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		// There is no negative check here. A missing key reads 0 and becomes 10, a stored 12 stays
		// 12, and a stored -1 is also raised to 10.
		PlayerPrefs.SetInt("clearedStage", System.Math.Max(10, PlayerPrefs.GetInt("clearedStage")));
		
		StartCoroutine(ADVScript());
	}

	void Update ()
	{
	}
	
	IEnumerator ADVScript()
	{
		eraseMessage();
		changePict("avenger_adv_camisole" , 1);
		changePict("avenger_adv_standOrdinal" , 0);
		changePict("watcher_adv" , 0);
		changeBGM(0 , true);
		// Waits one second (60/60) before the fade-in of 90 starts.
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);
		
		StartCoroutine(totalFadeIn(90));
		changeBack(1);
		eraseLetter();

		movePict("avenger_adv_camisole" , personPosition.left);
		fadeInPict("avenger_adv_camisole" , 30);
		// These timed beats show the picture, then the line, then change the picture index half a
		// second later, all before any key is needed.
		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);
		throwMessage("シャルロッテ","……。");
		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);
		changePict("avenger_adv_camisole" , 2);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		
		
		// The sound cue and the two 15/60 waits play while the left figure fades out. The right
		// figure then fades in, with no key press in between.
		ringSE(0);
		changePict("avenger_adv_camisole" , 1);
		throwMessage("シャルロッテ","ほら、お前の分だ。食え。");
		yield return new WaitForSeconds(15.0f/Application.targetFrameRate);
		fadeOutPict("avenger_adv_camisole" , 30);
		yield return new WaitForSeconds(15.0f/Application.targetFrameRate);
		
		movePict("watcher_adv" , personPosition.right);
		fadeInPict("watcher_adv" , 30);
		yield return new WaitForSeconds(45.0f/Application.targetFrameRate);
		
		// The message is cleared only after the 45/60 wait, so the earlier line stays on screen
		// until the reply replaces it.
		eraseMessage();
		ringSE(1);
		changePict("watcher_adv" , 1);
		throwMessage("バロール","わ、っと……。");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("watcher_adv" , 0);
		throwMessage("バロール","食べ物を投げるのはどうかと思うなぁ。");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		// Only a fade-in is needed, because the left picture was faded out earlier but never
		// moved.
		fadeInPict("avenger_adv_camisole" , 30);
		throwMessage("シャルロッテ","うるさい。");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		
		// The fade-out starts and 90/60 = 1.5 seconds pass, so the moves below happen while the
		// screen is faded.
		StartCoroutine(totalFadeOut(90));
		yield return new WaitForSeconds(90.0f/Application.targetFrameRate);
		
		// The first picture set goes to the outer position and the second takes the left place,
		// swapping the shown figure during the fade.
		movePict("avenger_adv_camisole" , personPosition.outer);
		movePict("avenger_adv_standOrdinal" , personPosition.left);
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);
		// The last line stays up through the swap and is cleared only once the screen has faded.
		eraseMessage();
		
		// The screen fade-in and both picture fade-ins run together, and the 1.5-second wait lets
		// them play before the next line.
		StartCoroutine(totalFadeIn(90));

		fadeInPict("watcher_adv" , 30);
		fadeInPict("avenger_adv_standOrdinal" , 30);
		yield return new WaitForSeconds(90.0f/Application.targetFrameRate);
		
		throwMessage("バロール","……また手紙が来てたよ。");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		throwMessage("シャルロッテ","そうか。");
		changePict("avenger_adv_standOrdinal" , 2);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		throwMessage("シャルロッテ","内容は？");
		changePict("avenger_adv_standOrdinal" , 0);
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		throwMessage("バロール","「敵の研究施設に潜入してデータを盗んで来い」だってさ。");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		throwMessage("バロール","地下水道から敷地の中に入り込むそうだ。");
		while (!(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Z)))
		yield return null;
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		throwMessage("シャルロッテ","……今度はまるでネズミみたいだな。");
		changePict("avenger_adv_standOrdinal" , 3);
		// As in the earlier scene, the final line advances after one second with no key press.
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);

		StartCoroutine(totalFadeOut(60));
		// Three seconds pass after the fade-out starts before the next scene loads.
		yield return new WaitForSeconds(180.0f/Application.targetFrameRate);

		Application.LoadLevel(NextScene);
	}
}

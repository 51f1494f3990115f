/*
 * Plays one scripted scene on top of the inherited AdvEngine helpers: Start fixes the frame rate,
 * records stage progress and launches a single coroutine that runs the whole scene. The coroutine
 * calls the message, picture, BGM, sound and fade helpers in strict order. It pauses either with
 * timed waits, counted in frames and turned into seconds by dividing by targetFrameRate, or with
 * loops that poll every frame until Space, Return or Z is pressed. After the dialogue it fades the
 * screen out, scrolls the staff roll upward and loads NextScene.
 */
using UnityEngine;
using System.Collections;

public class AdvScript5_5a : AdvEngine {

	// Use this for initialization
	void Start () {
		// With vSync on, the target frame rate is ignored; every wait below divides by
		// targetFrameRate, so both settings must be in place before the coroutine starts.
		QualitySettings.vSyncCount = 0;  // VSyncをOFFにする
		Application.targetFrameRate = 60;// フレームレートを60fpsに設定
		// Only raises the stored progress, never lowers it: an absent key reads as 0 and becomes
		// 24, while a stored 30 stays 30.
		PlayerPrefs.SetInt("clearedStage",Mathf.Max(24,PlayerPrefs.GetInt("clearedStage")));
		StartCoroutine(ADVScript());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator ADVScript()
	{
		eraseMessage();
		// 30 frames at 60 fps is a 0.5 second wait.
		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);
		changePict("avenger_adv_knife",1);
		changePict("scar_adv",2);
		changeBGM(0,true);
		// Started with StartCoroutine rather than yielded, so the background, sound and text steps
		// below run while the fade plays.
		StartCoroutine(totalFadeIn(90));

		changeBack(0);
		ringSE(0);
		eraseLetter();
		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);

		throwMessage("＜傷の男＞","……？");
		// The picture is placed before its fade-in starts, so it appears already at its position.
		movePict("scar_adv",personPosition.right);
		fadeInPict("scar_adv",60);
		// Waits for Space, Return or Z before the next line. GetKeyDown is true only during the
		// frame of the press, so the loop polls every frame.
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		// Yielding here moves on to a later frame. Without it, the next key loop would run in the
		// same frame, where GetKeyDown is still true, and one press would skip two lines.
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		ringSE(1);

		throwMessage("シャルロッテ","……よう。");
		// Waits one second before the second character appears beside the first.
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);
		movePict("avenger_adv_knife",personPosition.left);
		fadeInPict("avenger_adv_knife",60);
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		// Each line swaps the speaker's picture index before showing the text, so the pose changes
		// together with the message.
		changePict("avenger_adv_knife",0);
		throwMessage("シャルロッテ","久しぶりだな、つってもお前は覚えてないだろうが。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("scar_adv",3);
		throwMessage("＜傷の男＞","ああ、すまないね。僕は君のことが分からない。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_knife",1);
		throwMessage("シャルロッテ","そうか。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		
		changePict("avenger_adv_knife",0);
		throwMessage("シャルロッテ","まあ、そんなことどうでもいい。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_knife",1);
		throwMessage("シャルロッテ","お前の命をいただく。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_knife",0);
		changePict("scar_adv",2);
		throwMessage("＜傷の男＞","仕事柄恨みを買われていたのは分かってる。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("scar_adv",3);
		throwMessage("＜傷の男＞","そのために、できる限り身の回りを固めていたんだがね。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("scar_adv",2);
		throwMessage("＜傷の男＞","……私の部下がたくさんいたはずなんだが。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_knife",1);
		throwMessage("シャルロッテ","みんな殺したよ。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_knife",0);
		changePict("scar_adv",3);
		throwMessage("＜傷の男＞","そうか。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		// This message and the following steps advance on timers alone, with no key wait, until
		// the next input loop.
		throwMessage("＜傷の男＞","それはご苦労なことだったね。");

		// 90 frames is 1.5 seconds.
		yield return new WaitForSeconds(90.0f/Application.targetFrameRate);

		changePict("scar_adv",2);

		yield return new WaitForSeconds(15.0f/Application.targetFrameRate);
		// Lands 15 frames after the picture change, and the message follows 45 frames later.
		ringSE(2);

		yield return new WaitForSeconds(45.0f/Application.targetFrameRate);

		eraseMessage();

		throwMessage("シャルロッテ","！");

		yield return new WaitForSeconds(15.0f/Application.targetFrameRate);

		// Starts a 15-frame fade, then waits 45 frames before the sound, music change and picture
		// swap below.
		fadeOutPict("avenger_adv_knife",15);

		yield return new WaitForSeconds(45.0f/Application.targetFrameRate);
		ringSE(3);
		changeBGM(1,true);
		// The knife picture is sent to the outer position and the standing picture takes over. The
		// standing picture is moved left and faded in 90 frames later.
		changePict("avenger_adv_standOrdinal",7);
		movePict("avenger_adv_knife",personPosition.outer);

		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);

		changePict("scar_adv",0);
		
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);

		movePict("avenger_adv_standOrdinal",personPosition.left);
		fadeInPict("avenger_adv_standOrdinal",60);

		eraseMessage();
		throwMessage("＜傷の男＞","ぐ、がはっ。");

		// 105 frames, 1.75 seconds, pass before the sound, then another 30 before the picture
		// fades.
		yield return new WaitForSeconds(105.0f/Application.targetFrameRate);
		ringSE(4);
		yield return new WaitForSeconds(30.0f/Application.targetFrameRate);
		fadeOutPict("scar_adv",60);

		eraseMessage();
		throwMessage("シャルロッテ","……。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_standOrdinal",2);
		throwMessage("シャルロッテ","……やった。");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_standOrdinal",5);
		throwMessage("Avenger","やったよ、父さん。母さん。");

		// The picture index changes 1.5 seconds into this line, but the line itself still waits
		// for a key.
		yield return new WaitForSeconds(90.0f/Application.targetFrameRate);
		changePict("avenger_adv_standOrdinal",4);

		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		// The following 90-frame wait uses the same count as this fade, so the next message starts
		// only after it.
		fadeOutPict("avenger_adv_standOrdinal",90);

		yield return new WaitForSeconds(90.0f/Application.targetFrameRate);

		eraseMessage();

		throwMessage("シャルロッテ","うっ、痛っ……？！　眼が……。");
		ringSE(5);

		// 180 frames is 3 seconds before the music change and another second before the next line.
		yield return new WaitForSeconds(180.0f/Application.targetFrameRate);
		changeBGM(2,true);
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);
		eraseMessage();

		throwMessage("シャルロッテ","お、思ったより、早く来たな……。");
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);
		
		// The standing picture leaves before the suffering picture is placed in the middle, given
		// index 0 and faded in over 180 frames.
		movePict("avenger_adv_standOrdinal",personPosition.outer);

		movePict("avenger_adv_suffered",personPosition.middle);
		changePict("avenger_adv_suffered",0);
		fadeInPict("avenger_adv_suffered",180);
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		changePict("avenger_adv_suffered",1);
		throwMessage("シャルロッテ","もうちょっと、持ってくれてもいいんじゃないか……？");
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		throwMessage("シャルロッテ","バロール……。");
		// The picture index changes 0.75 seconds into this line, and the text stays up until a key
		// is pressed.
		yield return new WaitForSeconds(45.0f/Application.targetFrameRate);
		changePict("avenger_adv_suffered",0);

		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();
		changePict("avenger_adv_suffered",1);
		throwMessage("シャルロッテ","ふ、ふふ、なんで最後にお前のことが思い浮かぶんだよ……。");
		
		while (!Input.GetKeyDown(KeyCode.Space) 
		       && !Input.GetKeyDown(KeyCode.Return)
		       && !Input.GetKeyDown(KeyCode.Z)) {
			yield return null;
		}
		yield return new WaitForSeconds(1.0f/Application.targetFrameRate);
		eraseMessage();

		throwMessage("シャルロッテ","……お前といた時間。そこそこ楽しかった、ぜ。……じゃあ、な。");

		// The closing line stays for 2 seconds, the picture changes, and the sound plays 1.5
		// seconds later.
		yield return new WaitForSeconds(120.0f/Application.targetFrameRate);
		changePict("avenger_adv_suffered",0);

		yield return new WaitForSeconds(90.0f/Application.targetFrameRate);

		ringSE(4);

		fadeOutPict("avenger_adv_suffered",180);

		// Two waits back to back total 240 frames, 4 seconds, before the screen fade begins.
		yield return new WaitForSeconds(180.0f/Application.targetFrameRate);
		yield return new WaitForSeconds(60.0f/Application.targetFrameRate);

		// The wait below uses the same 240 count, so the staff roll starts once that wait has
		// passed.
		StartCoroutine(totalFadeOut(240));

		eraseMessage();

		yield return new WaitForSeconds(240.0f/Application.targetFrameRate);

		// 3600 passes of one unit each move the staff roll 3600 units up in its own local space.
		// At 60 fps this takes at least 60 seconds. The object is looked up by its hierarchy path
		// on every pass.
		for (int i=0; i<3600; i++) {
			
			GameObject.Find("Canvas/StaffRoll").transform.Translate(new Vector3(0.0f,1.0f,0.0f));
			// The cast avoids integer division: 1/60 in integers is 0, whereas 1/60f is about
			// 0.0167 seconds.
			yield return new WaitForSeconds(1/(float)Application.targetFrameRate);
		}
		// Runs only after the whole scroll has finished, loading the scene whose name is held in
		// the inherited NextScene.
		Application.LoadLevel(NextScene);
	}
}

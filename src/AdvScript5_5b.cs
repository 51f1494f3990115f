/*
 * Plays one scripted cutscene as a single coroutine started from Start, then scrolls a staff roll
 * and loads the next scene. Start fixes the frame rate at 60 and raises the saved clearedStage
 * value to at least 25 before the script begins. The script calls helpers it inherits for
 * pictures, messages, music, sound effects and fades. It paces itself in two ways: fixed delays
 * written as a frame count divided by targetFrameRate, and gates that wait for a Space, Return or
 * Z press between lines. Steps run strictly in order; inside the script, only the two whole-screen
 * fades are started as separate coroutines.
 */
using UnityEngine;
using System.Collections;

public class AdvScript5_5b : AdvEngine {
	// Use this for initialization
	void Start () {
		// Turning vSync off lets targetFrameRate take effect. Every delay below divides a frame
		// count by this 60, so 30.0f / 60 waits half a second.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;
		// Stores the larger of 25 and the saved value, so reaching this scene never lowers
		// progress. With no saved key, GetInt returns 0 and 25 is written.
		PlayerPrefs.SetInt ("clearedStage", Mathf.Max (25, PlayerPrefs.GetInt("clearedStage")));
		// Start only launches the coroutine; Update is empty and all pacing happens inside
		// ADVScript.
		StartCoroutine (ADVScript ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs the whole scene from top to bottom, yielding to Unity between steps. There is no early
	/// exit or skip, and it ends by loading NextScene.
	/// </summary>
	IEnumerator ADVScript(){
		eraseMessage ();
		// Half-second pause at 60 fps before the scene is set up.
		yield return new WaitForSeconds (30.0f / Application.targetFrameRate);

		//begin ADV
		changePict ("avenger_adv_knife", 1);
		changePict ("scar_adv", 2);
		changeBGM (0, true);
		// Started as its own coroutine so the following calls run while the fade is still going;
		// the script does not wait for it to finish.
		StartCoroutine (totalFadeIn (90));
		changeBack (0);
		ringSE (0);
		eraseLetter ();
		yield return new WaitForSeconds (30.0f / Application.targetFrameRate);
		throwMessage ("＜傷の男＞", "……？");
		// Each picture is moved to its slot before fadeInPict is called, the same order used for
		// every entrance in this script.
		movePict("scar_adv" , personPosition.right);
		fadeInPict ("scar_adv", 60);
		
		// Input gate: yields one frame at a time until Space, Return or Z is pressed. GetKeyDown
		// is true only during the frame in which the key went down.
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		// Waiting one frame after the press moves past the frame in which GetKeyDown was true.
		// Without it, a later gate reached in the same frame would see the same press and skip a
		// line.
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		// From here on, every throwMessage call follows an eraseMessage call.
		eraseMessage ();
		ringSE (1);
		throwMessage ("シャルロッテ", "……よう。");
		// A timed one-second delay rather than an input gate, so the second picture fades in on
		// its own after the line appears.
		yield return new WaitForSeconds (60.0f / Application.targetFrameRate);
		movePict("avenger_adv_knife" , personPosition.left);
		fadeInPict ("avenger_adv_knife", 60);
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_knife", 0);
		throwMessage ("シャルロッテ", "久しぶりだな、つってもお前は覚えてないだろうが。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);

		eraseMessage ();
		changePict ("scar_adv", 3);
		throwMessage ("＜傷の男＞", "ああ、すまないね。僕は君のことが分からない。");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_knife", 1);
		throwMessage ("シャルロッテ", "そうか。");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);

		eraseMessage ();
		changePict ("avenger_adv_knife", 0);
		throwMessage ("シャルロッテ", "まあ、そんなことどうでもいい。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);

		eraseMessage ();
		changePict ("avenger_adv_knife", 1);
		throwMessage ("シャルロッテ", "お前の命をいただく。");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_knife", 0);
		changePict ("scar_adv", 2);
		throwMessage ("＜傷の男＞", "仕事柄恨みを買われていたのは分かってる。");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("scar_adv", 3);
		throwMessage ("＜傷の男＞", "そのために、できる限り身の回りを固めていたんだがね。");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("scar_adv", 2);
		throwMessage ("＜傷の男＞", "……私の部下がたくさんいたはずなんだが。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_knife", 1);
		throwMessage ("シャルロッテ", "みんな殺したよ。");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_knife", 0);
		changePict ("scar_adv", 3);
		throwMessage ("＜傷の男＞", "そうか。");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("＜傷の男＞", "それはご苦労なことだったね。");
		
		// The scene runs without input from here to the next gate. The delays are
		// 90+15+45+60+30+60 = 300 frames, five seconds at 60 fps, with the sound, music and
		// picture changes placed between them.
		yield return new WaitForSeconds (90.0f / Application.targetFrameRate);
		changePict ("scar_adv", 2);
		yield return new WaitForSeconds (15.0f / Application.targetFrameRate);
		ringSE (2);
		yield return new WaitForSeconds (45.0f / Application.targetFrameRate);

		eraseMessage ();
		throwMessage ("シャルロッテ", "！");

		yield return new WaitForSeconds (60.0f / Application.targetFrameRate);
		
		ringSE (3);
		changeBGM (1, true);

		yield return new WaitForSeconds (30.0f / Application.targetFrameRate);
		changePict ("scar_adv", 0);

		yield return new WaitForSeconds (60.0f / Application.targetFrameRate);

		changePict ("avenger_adv_knife", 1);

		eraseMessage ();
		throwMessage ("シャルロッテ", "な……");
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("＜傷の男＞", "な、何……？");

		// Another timed run with no gate. There are 15 frames before the sound, 30 before the
		// fade-out and 120 more before the next line.
		yield return new WaitForSeconds (15.0f / Application.targetFrameRate);

		ringSE (4);

		yield return new WaitForSeconds (30.0f / Application.targetFrameRate);

		fadeOutPict ("scar_adv", 60);

		yield return new WaitForSeconds (120.0f / Application.targetFrameRate);

		eraseMessage ();
		throwMessage ("シャルロッテ", "……バロール？");

		fadeOutPict ("avenger_adv_knife", 30);

		// This 30-frame wait matches the 30 passed to fadeOutPict just above, so the swap below
		// happens only after that much time has passed.
		yield return new WaitForSeconds (30.0f / Application.targetFrameRate);

		changePict ("avenger_adv_standOrdinal", 7);
		// avenger_adv_knife is moved to personPosition.outer and avenger_adv_standOrdinal takes
		// the left slot, so the two are never both at left when the new one fades in.
		movePict ("avenger_adv_knife", personPosition.outer);
		movePict ("avenger_adv_standOrdinal", personPosition.left);
		fadeInPict ("avenger_adv_standOrdinal", 30);
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);

		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 8);
		throwMessage ("シャルロッテ", "バロール、お前、何を……？！");

		yield return new WaitForSeconds (60.0f / Application.targetFrameRate);

		// The music changes one second after the line appears, while the line is still on screen
		// and before its gate.
		changeBGM (2, true);
		
		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		throwMessage ("バロール", "……今が撃ち時だと思ってね。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 6);
		throwMessage ("シャルロッテ", "なんで……、なんでお前が……");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 8);
		throwMessage ("シャルロッテ", "なんでお前が撃った！！　言え、バロール！！");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		throwMessage ("シャルロッテ", "あいつは、私の！　私が殺さなきゃならなかったんだぞ！！");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		throwMessage ("バロール", "わかってる。彼が君と、君の両親の仇で、");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 6);
		throwMessage ("バロール", "君がもう一度死んででも復讐を遂げたがっていたということも。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 7);
		throwMessage ("バロール", "それでも。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		throwMessage ("バロール", "君を死なせたくなかった。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		throwMessage ("シャルロッテ", "……。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 6);
		throwMessage ("シャルロッテ", "ふざ……けるなよ……。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 8);
		throwMessage ("シャルロッテ", "ふざけるなよ！　バロール！！");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		throwMessage ("バロール", "すまない。僕のエゴだ。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 6);
		throwMessage ("シャルロッテ", "……今からそちらに向かう。絶対に、絶対に許さないからな、バロール。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		throwMessage ("バロール", "ああ。すまない。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 7);
		throwMessage ("バロール", "君のことを待ってる。ロッティ。");

		while (!Input.GetKeyDown (KeyCode.Space) && !Input.GetKeyDown (KeyCode.Return) && !Input.GetKeyDown (KeyCode.Z))
			yield return null;
		// After the last press there is a one-second wait, then the screen fade starts and the
		// message is cleared. Another 240 frames, four seconds, pass before the staff roll moves.
		yield return new WaitForSeconds (60.0f / Application.targetFrameRate);
		StartCoroutine (totalFadeOut (120));
		eraseMessage ();
		yield return new WaitForSeconds (240.0f / Application.targetFrameRate);

		// Scrolls the staff roll in 3600 steps. Each step moves it one unit up in its own local
		// space, which is Translate's default, and then waits one frame's time, so the roll takes
		// at least about 60 seconds at 60 fps. GameObject.Find runs on every step and finds only
		// active objects, so Canvas/StaffRoll must exist and stay active the whole time.
		for (int i = 0; i < 3600; i++) {
			GameObject.Find ("Canvas/StaffRoll").transform.Translate (new Vector3 (0, 1, 0));
			yield return new WaitForSeconds (1.0f / Application.targetFrameRate);
		}

		// Reached only after the full roll; Application.LoadLevel loads the scene named by
		// NextScene.
		Application.LoadLevel (NextScene);
	}
}

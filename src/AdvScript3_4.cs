/*
 * Plays one scripted dialogue scene as a single Unity coroutine. Start fixes the frame rate at 60,
 * records stage progress in PlayerPrefs and launches ADVScript, which then runs from start to end
 * with no branching, calling helpers inherited from AdvEngine. Between steps it waits either for a
 * fixed number of frames, converted to seconds, or until the player presses an advance key. Fades
 * launched with StartCoroutine run alongside the script, so the wait after each one decides how
 * much of the fade plays before the next step. After the last wait the scene loads NextScene.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Declares no fields. NextScene, personPosition and every helper called below come from outside
/// this class body.
/// </summary>
public class AdvScript3_4 : AdvEngine {
	#region UnityMethods

	// Use this for initialization
	void Start () {
		// Unity ignores targetFrameRate while vSync is on, so vSync is turned off first. Otherwise
		// the frame rate follows the display's refresh rate.
		QualitySettings.vSyncCount = 0;
		// The waits below divide by this configured value, not by the measured frame rate. A wait
		// of 60 therefore lasts one second even if frames actually run slower.
		Application.targetFrameRate = 60;
		// Progress can only rise, never fall. With nothing stored, GetInt returns 0 and the value
		// becomes 14; a stored 10 also becomes 14; a stored 20 stays 20.
		PlayerPrefs.SetInt ("clearedStage", System.Math.Max (14, PlayerPrefs.GetInt ("clearedStage")));
		// Start returns once the coroutine reaches its first yield. From then on ADVScript drives
		// the whole scene.
		StartCoroutine (ADVScript ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#endregion


	#region AdvScript

	/// <summary>
	/// Runs the scene as one linear sequence. Each message is held by the same key loop followed by
	/// a one-frame wait. A handful of lines instead advance on a timer. Parallel fades are started
	/// and then covered by waits at least as long as their argument. The scene cannot be skipped:
	/// every key wait must be passed to reach the scene load at the end.
	/// </summary>
	IEnumerator ADVScript() {
		// Both picture keys are set to index 0 here, before either is moved or faded in after the
		// one-second wait.
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 0);
		changePict ("watcher_adv", 0);
		changeBGM (0, true);
		// Every timed wait is counted in frames and divided by targetFrameRate. At the 60 set in Start,
		// 60 frames is 1 second, 30 is 0.5 seconds and 1 is about one frame. All timings here
		// depend on that rate.
		yield return new WaitForSeconds(60.0f / Application.targetFrameRate);
		// totalFadeIn is not yielded on, so changeBack(1) and the first picture move happen in the
		// same frame the fade starts.
		StartCoroutine (totalFadeIn (90));
		changeBack (1);
		movePict ("avenger_adv_standOrdinal", personPosition.left);
		fadeInPict ("avenger_adv_standOrdinal", 30);
		// The second picture starts 30 frames after the first, which is the first fade's length.
		// The first message follows 45 frames later.
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		movePict ("watcher_adv", personPosition.right);
		fadeInPict ("watcher_adv", 30);
		yield return new WaitForSeconds(45.0f / Application.targetFrameRate);
		throwMessage ("シャルロッテ", "……。バロール、これをここに差し込めばいいのか？");
		// The scene waits here until Space, keypad Enter or Z is pressed. GetKeyDown is true only
		// on the frame of the press, so the loop re-checks every frame.
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		// GetKeyDown stays true for the whole frame of the press. Without this wait, the next key
		// loop would see the same press and skip the following message at once.
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "そうだね。そうしたらしばらくは情報のコピーに時間がかかる。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		// changePict is used mid-dialogue on a visible picture. The indices used in this scene are
		// 0, 1, 2, 6, 7 and 8 for avenger_adv_standOrdinal, 0 to 4 for avenger_adv_standOpened,
		// and 0 and 1 for watcher_adv.
		changePict ("avenger_adv_standOrdinal", 7);
		throwMessage ("バロール", "敵が入ってこないか、周囲を警戒していてくれ。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 2);
		throwMessage ("シャルロッテ", "わかった。");
		// This message has a timed gap before its key wait. Thirty frames after it appears, the
		// left picture fades out over 30 while the text stays. Only then does the key loop hold
		// the message.
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		fadeOutPict ("avenger_adv_standOrdinal", 30);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		fadeOutPict ("watcher_adv", 30);
		StartCoroutine (totalFadeOut (90));
		// The 120 frames cover the 90 given to totalFadeOut plus 30 more. The picture reset and
		// totalFadeIn below therefore start only after the fade-out has run its length.
		yield return new WaitForSeconds(120.0f / Application.targetFrameRate);
		changePict ("avenger_adv_standOrdinal", 0);
		fadeInPict ("avenger_adv_standOrdinal", 30);
		StartCoroutine (totalFadeIn (90));
		// watcher_adv was faded out before the screen fade and is not faded back in here. It
		// returns only when it next speaks.
		throwMessage ("シャルロッテ", "……");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		ringSE (0);
		StartCoroutine (changeBackFade (2, 30));
		// The message and picture change land 15 frames into a changeBackFade that was given 30.
		// The script does not wait for that fade to finish.
		yield return new WaitForSeconds(15.0f / Application.targetFrameRate);
		throwMessage ("シャルロッテ", "……？！");
		changePict ("avenger_adv_standOrdinal", 7);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		// The right picture reappears over 30 frames while its message is shown. The key loop does
		// not wait for the fade, so a quick press moves on mid-fade.
		fadeInPict ("watcher_adv", 30);
		throwMessage ("バロール", "どうした？");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "……いた。");
		changePict ("avenger_adv_standOrdinal", 6);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "……あいつだ！　あいつが……私の……！");
		changePict ("avenger_adv_standOrdinal", 8);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "……？");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "まさかロッティ、彼が君の探している……。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		// The picture fades out over 15 frames and then gets 30, twice that, before its index is
		// changed to 6. It then comes back with a short fade of 5 alongside ringSE(1).
		fadeOutPict ("avenger_adv_standOrdinal", 15);
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "待てっ！");
		changePict ("watcher_adv", 1);
		changePict ("avenger_adv_standOrdinal", 6);
		yield return new WaitForSeconds(20.0f / Application.targetFrameRate);
		ringSE (1);
		fadeInPict ("avenger_adv_standOrdinal", 5);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "っ！！");
		// Both pictures change index in the same frame as the message. Their order relative to
		// throwMessage does not delay either one.
		changePict ("watcher_adv", 0);
		changePict ("avenger_adv_standOrdinal", 7);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "離せ！　バロール！");
		changePict ("avenger_adv_standOrdinal", 8);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "……君を行かせるわけにはいかない。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "なんで！");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "僕たちは最初に約束したはずだ。");
		changePict ("watcher_adv", 1);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "狼の軍勢にまつわる仕事を回し報酬も払う。その代わりに命令を逸脱した行動はしない。");
		changePict ("avenger_adv_standOrdinal", 7);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "忘れたとは言わせない。");
		changePict ("watcher_adv", 0);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "……ちっ。");
		changePict ("avenger_adv_standOrdinal", 6);
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		// ringSE(2) fires in the same frame as the message, before any key wait.
		ringSE (2);
		throwMessage ("バロール", "……データの回収が終わった。戻るよ、ロッティ。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "……。");
		changePict ("avenger_adv_standOrdinal", 7);
		// The last line of this section advances on a 60-frame timer, not a key press.
		yield return new WaitForSeconds(60.0f / Application.targetFrameRate);
		StartCoroutine (totalFadeOut (60));
		// The 90 frames are totalFadeOut's 60 plus 30. The right picture then fades out in 15,
		// with 30 more frames before the message is erased.
		yield return new WaitForSeconds(90.0f / Application.targetFrameRate);
		fadeOutPict ("watcher_adv", 15);
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		eraseMessage ();
		// changeBack(3) and changeBGM(1) fall between the end of the fade-out and the start of the
		// next totalFadeIn, so both switch before the screen fades back in.
		changeBack (3);
		changeBGM (1, true);
		StartCoroutine (totalFadeIn (90));
		// Here fadeInPict is called before changePict, the reverse of the earlier order. Both
		// still happen in the same frame.
		fadeInPict ("avenger_adv_standOrdinal", 30);
		changePict ("avenger_adv_standOrdinal", 0);
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		changePict ("watcher_adv", 0);
		fadeInPict ("watcher_adv", 30);
		throwMessage ("バロール", "ロッティ、そろそろ聞かせてもらおうか。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("バロール", "あの男が何なのか。そして、君は何故あの男を追い続けているのか。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOrdinal", 1);
		throwMessage ("シャルロッテ", "……それは。");
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		// Swaps between the two left-side keys. The ordinal picture fades out over 30 frames and
		// avenger_adv_standOpened is set to index 0. After 60 frames the ordinal picture is parked
		// at personPosition.outer, and the opened one is placed at left and faded in over 60.
		fadeOutPict ("avenger_adv_standOrdinal", 30);
		changePict ("avenger_adv_standOpened", 0);
		yield return new WaitForSeconds(60.0f / Application.targetFrameRate);
		eraseMessage ();
		ringSE (3);
		movePict ("avenger_adv_standOrdinal", personPosition.outer);
		movePict ("avenger_adv_standOpened", personPosition.left);
		fadeInPict ("avenger_adv_standOpened", 60);
		// changeBGM(2) starts in the same frame as ringSE(3) and the picture fade-in. Its text
		// follows 30 frames later.
		changeBGM (2, true);
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		throwMessage ("シャルロッテ", "あの男が私の両親。そして……多分私自身の仇だからだ。");
		// This message has no key wait. It stays for 120 frames before the same fade-out pattern
		// runs: 60 plus a 30-frame margin, a 15-frame picture fade, then 30 more.
		yield return new WaitForSeconds(120.0f / Application.targetFrameRate);
		StartCoroutine (totalFadeOut (60));
		yield return new WaitForSeconds(90.0f / Application.targetFrameRate);
		fadeOutPict ("watcher_adv", 15);
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		eraseMessage ();
		// A further 60 frames pass with nothing shown before the background and BGM change to 4
		// and 3.
		yield return new WaitForSeconds(60.0f / Application.targetFrameRate);
		changeBack (4);
		changeBGM (3, true);
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		StartCoroutine (totalFadeIn (90));
		// avenger_adv_standOrdinal was last moved to personPosition.outer, and no movePict follows
		// before this fade-in.
		fadeInPict ("avenger_adv_standOrdinal", 30);
		changePict ("avenger_adv_standOrdinal", 0);
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		throwMessage ("シャルロッテ", "数年前、名もない小さな村での話だ。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "私は、そこで両親と暮らしていた。……月並みな言い方だが、結構幸せな暮らしだった。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		// After this key press the wait is 90 frames, not one, so the message stays during the
		// pause. It is erased in the same frame totalFadeOut(60) starts. The 120-frame wait covers
		// that fade plus 60 more.
		yield return new WaitForSeconds(90.0f / Application.targetFrameRate);
		StartCoroutine (totalFadeOut (60));
		eraseMessage ();
		yield return new WaitForSeconds(120.0f / Application.targetFrameRate);
		StartCoroutine (totalFadeIn (90));
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		throwMessage ("シャルロッテ", "そこにある日突然、あいつらが現れた。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 2);
		throwMessage ("シャルロッテ", "狼の仮面をかぶった男たちが、村の片っ端から火をつけて、手当たり次第村の人たちを殺していった。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		// changeBackFade is given 90 and runs beside the message. The key loop does not wait for
		// it, so a quick press can move on while it is still running.
		StartCoroutine (changeBackFade (5, 90));
		throwMessage ("シャルロッテ", "私たちは、なんとか村の外れまで逃げてきて、ようやく隣町への道にたどり着いたその瞬間。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 4);
		throwMessage ("シャルロッテ", "あの男が現れた。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 2);
		throwMessage ("シャルロッテ", "父さんと母さんは私を逃がそうとして、あの男に殺された。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "その後何が起きたか私の記憶にはない。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		// The background fade and the right picture's fade-in both start in this frame and are
		// both given 30.
		StartCoroutine (changeBackFade (3, 30));
		fadeInPict ("watcher_adv", 30);
		throwMessage ("シャルロッテ", "目が覚めたときには、雨が降っていて、私の目にはこの印が刻まれていて、");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "ひとりぼっちになっていた。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 0);
		throwMessage ("シャルロッテ", "なんとか立ち上がって、隣町まで逃げてきて、そうしたらそこもあいつらに破壊しつくされた後で。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "何日もあてどもなく歩いた。正直、飲まず食わずの日だっていくつもあった。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "でも、体の疲労とかは全然感じなくって。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 2);
		throwMessage ("シャルロッテ", "おかしいな？　って思って、私はそのとき気づいたんだ。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "もう、私の心臓が動いていないということに。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		// watcher_adv switches to index 1 here and is not reset to 0 before the scene ends.
		changePict ("watcher_adv", 1);
		throwMessage ("バロール", "……。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 3);
		throwMessage ("シャルロッテ", "……ははっ、お前まだ気づいてなかったんだな。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 2);
		throwMessage ("シャルロッテ", "もう、私はとうの昔に死んでいる。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 0);
		throwMessage ("シャルロッテ", "なんとなくの直感なんだけれども、あの男に殺された後、私は何らかの力で甦った。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 2);
		throwMessage ("シャルロッテ", "おそらく、あの兵士たちが動き続けているのと同じ力によって。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 1);
		throwMessage ("シャルロッテ", "私が動き続けられるのは多分、私があの男を殺すまで。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 0);
		throwMessage ("シャルロッテ", "もしくは、ぽっくりとある日、私の体はもう動かなくなるのかもしれない。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "あとどれだけ私が動いていられるのか、その猶予があるのかもわからない。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		yield return new WaitForSeconds(1.0f / Application.targetFrameRate);
		eraseMessage ();
		changePict ("avenger_adv_standOpened", 2);
		throwMessage ("シャルロッテ", "だから、早くあの男を見つけ出して、私のこの手で終わらせたいんだ。");
		while(!Input.GetKeyDown(KeyCode.Space)&&!Input.GetKeyDown(KeyCode.KeypadEnter)&&!Input.GetKeyDown(KeyCode.Z)){
			yield return null;
		}
		// After the last press: 60 frames, then totalFadeOut(60) with 180 more frames. At 60 that
		// is 4 seconds from the final press to the scene load.
		yield return new WaitForSeconds(60.0f / Application.targetFrameRate);
		StartCoroutine (totalFadeOut (60));
		yield return new WaitForSeconds(180.0f / Application.targetFrameRate);
		// NextScene is read only here. Whatever it holds when this line runs decides the scene
		// that loads.
		Application.LoadLevel (NextScene);
	}

	#endregion
}

/*
 * Plays a short narration scene. Start raises stored progress to at least 19 and starts the script
 * coroutine. That coroutine shows four lines, each ended by Space, keypad Enter or Z, then fades
 * out and loads NextScene. Two helper coroutines run alongside the text: one fades out a map
 * sprite, and the other places two background sprites and drifts them apart while fading them in
 * and then out.
 */
using UnityEngine;
using System.Collections;

public class AdvScript5_0 : AdvEngine
{

	
	void Start()
	{
		QualitySettings.vSyncCount = 0;  // VSyncをしない
        Application.targetFrameRate = 60;  // 60FPSに設定
		PlayerPrefs.SetInt ("clearedStage", System.Math.Max (19, PlayerPrefs.GetInt ("clearedStage")));
		StartCoroutine (ADVScript ());

	}
	
	//更新
	void Update () {
	}
	
	//ADVスクリプト本文
	IEnumerator ADVScript()
	{
		eraseMessage ();
		changeBGM(0,true);
		StartCoroutine(totalFadeIn(90));
		yield return new WaitForSeconds(30f/Application.targetFrameRate);

		throwMessage ("シャルロッテ", "遥か極東の地。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		// Started without waiting, so the map fades while the next line is shown.
		StartCoroutine(deleteWorldMap());

		throwMessage ("シャルロッテ", "積み重なった家屋により生み出された異形の街。その廃墟。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		StartCoroutine(clossTwo());
		throwMessage ("シャルロッテ", "私に残された、最後の＜傷の男＞への手がかり。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);
		eraseMessage ();
		throwMessage ("シャルロッテ", "さあ、私の、私による、私のための復讐を始めよう。");
		while(!(	Input.GetKeyDown(KeyCode.Space) ||
			Input.GetKeyDown(KeyCode.KeypadEnter) ||
			Input.GetKeyDown(KeyCode.Z)))
		{
			yield return null;
		}
		yield return new WaitForSeconds(1f/Application.targetFrameRate);



		//エンディングに移行
		yield return new WaitForSeconds(60f/Application.targetFrameRate);
		StartCoroutine (totalFadeOut (60));
		eraseMessage ();

		yield return new WaitForSeconds(120f/Application.targetFrameRate);
        Application.LoadLevel(NextScene);
	}
	
	/// <summary>
	/// Sets the found object's alpha once per frame: i=0 gives 119/120 and i=119 gives 0, so it is
	/// fully transparent after 120 frames. The object and its SpriteRenderer must exist in the
	/// scene.
	/// </summary>
	IEnumerator deleteWorldMap()
	{
		GameObject worldMap = GameObject.Find ("sekaichizu_kai");
		for(int i=0;i<120;i++)
		{
			worldMap.GetComponent<SpriteRenderer> ().color = new Color(1,1,1,(1 - (1f * (i + 1)/ 120)));
			yield return null;
		}
	}

	/// <summary>
	/// Runs 1200 frames in total: b01 moves down 0.005 and b02 up 0.01 per frame, so b01 ends 6
	/// units lower and b02 12 units higher.
	/// </summary>
	IEnumerator clossTwo()
	{
		GameObject b01 =GameObject.Find ("back_01");
		b01.GetComponent<SpriteRenderer>().sprite = Backpaper[0];
		b01.GetComponent<SpriteRenderer> ().transform.position = new Vector3 (7.5f,-1f,1);
		GameObject b02 =GameObject.Find ("back_02");
		b02.GetComponent<SpriteRenderer>().sprite = Backpaper[1];
		b02.GetComponent<SpriteRenderer> ().transform.position= new Vector3 (-6f,-6,0);

		// Alpha rises from 1/600 to 300/600, so it stops at half opacity.
		for(int i=0;i<300;i++)
		{
			b01.GetComponent<SpriteRenderer> ().color = new Color(1,1,1, (1f * (i + 1))/ 600);
			b01.transform.Translate(new Vector3(0,-0.005f,0));
			b02.GetComponent<SpriteRenderer> ().color = new Color(1,1,1, (1f * (i + 1))/ 600);
			b02.transform.Translate(new Vector3(0,+0.01f,0));

			yield return null;
		}

		// Alpha goes on from 0.5, falling to 0.5 - 900/1800 = 0 on the last frame.
		for(int i=0;i<900;i++)
		{
			b01.GetComponent<SpriteRenderer> ().color = new Color(1,1,1, (0.5f - (1f * (i + 1))/ 1800));
			b01.transform.Translate(new Vector3(0,-0.005f,0));
			b02.GetComponent<SpriteRenderer> ().color = new Color(1,1,1, (0.5f - (1f * (i + 1))/ 1800));
			b02.transform.Translate(new Vector3(0,+0.01f,0));

			yield return null;
		}
	}
}

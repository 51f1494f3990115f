/*
 * Runs the title screen as a state machine on title_level: each frame it updates the blinking
 * prompt, reads keys, then redraws the side menu, the 25 stage thumbnails and the stage text by
 * finding Canvas objects by path. fader raises the level from 0 to 1; any key then opens the menu,
 * confirm keys move on to stage select or start a scene, and X steps back one level. Stage select
 * only loads stages whose number is at most the PlayerPrefs value "clearedStage". Starting a scene
 * runs Acending, which blocks input while it darkens the screen and then loads the scene by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class titleManagement : MonoBehaviour {

	/// <summary>
	/// Prefab cloned once per sound by ringSE; it needs an AudioSource.
	/// </summary>
	[SerializeField, Tooltip ("SE用オブジェクト")]
	protected GameObject _se_unit;
	protected GameObject SE_unit
	{
		get {return _se_unit;}
	}
	
	/// <summary>
	/// ringSE uses index 1 for confirm and cursor moves and index 0 for back and refusals, so at
	/// least two clips are needed.
	/// </summary>
	[SerializeField, Tooltip ("SE集")]
	private AudioClip[] _se;
	private AudioClip[] SE
	{
		get {return _se;}
	}
	
	/// <summary>
	/// When set, Start overwrites "clearedStage" with -1, so every stage in stage select counts as
	/// not cleared and cannot be started; New Game still loads Stage1-0.
	/// </summary>
	[SerializeField, Tooltip ("これは体験版ですか？")]
	private bool _isTaikenban;
	private bool IsTaikenban
	{
		get {return _isTaikenban;}
	}
	

	/// <summary>
	/// No branch here handles 0, so keys are ignored until fader sets the level to 1 after its
	/// background fade.
	/// </summary>
	public int title_level = 0;
	// 0: 背景のフェードが終わるまで
	// 1: なんかボタンが押されるまで
	// 2: メニュー1 ( New Game, Stage Select, back )
	// 3: ステージセレクト
	
	private bool isSceneAscending = false;
	
	/// <summary>
	/// The prompt text is shown while blink_checker is true and hidden while it is false;
	/// blink_counter counts frames in level 1 toward the next toggle.
	/// </summary>
	private bool blink_checker = false;
	private int blink_counter = 0;
	
	/// <summary>
	/// Menu cursor: 0 New Game, 1 Stage Select, 2 back; it keeps its value when the menu is left
	/// and reentered.
	/// </summary>
	private int choosen_menu = 0;
	
	/// <summary>
	/// Stays within 1 to 25 because input_Mannager clamps it each frame in level 3, the only level
	/// where it changes; sceneName maps it to a scene.
	/// </summary>
	private int selecting_scene_number = 1; // 次に飛ぶシーンを指定
	
	// Use this for initialization
	void Start () {
		// Creates the key with 0 when it is missing; with 0 every stage number is above it, so
		// stage select starts fully locked.
		if (!PlayerPrefs.HasKey("clearedStage"))
		{
			PlayerPrefs.SetInt("clearedStage", 0);
		}
		if (IsTaikenban)
		{
			PlayerPrefs.SetInt("clearedStage", -1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Input is read before the three view methods, so the screen reflects a key press in the
		// same frame.
		blink_gameStart_message();
		input_Mannager();
		menu_viewer();
		scene_viewer();
		scene_discription();
	}
	
	private void blink_gameStart_message(){
		// Outside level 1 the counter resets but blink_checker keeps its value, so on returning to
		// level 1 the prompt resumes in whichever phase it was in.
		if (blink_checker && title_level == 1)
		{
			GameObject.Find("Canvas/pressAnyKey").GetComponent<Text>().text ="Press Any Key to Start the Game";
			blink_counter += 1;
		}
		else if (title_level == 1)
		{
			GameObject.Find("Canvas/pressAnyKey").GetComponent<Text>().text =string.Empty;
			blink_counter += 1;
		}else{
			GameObject.Find("Canvas/pressAnyKey").GetComponent<Text>().text =string.Empty;
			blink_counter = 0;
		}
		// The toggle happens when the counter reaches 91, so the prompt shows for 91 frames and
		// hides for 91, about 1.5 seconds each at 60 fps.
		if (blink_counter > 90)
		{
			blink_checker = !blink_checker;
			blink_counter = 0;
		}
	}
	
	private void input_Mannager(){
		// isSceneAscending is true while Acending fades out, so no key can change the level or
		// start a second fade meanwhile.
		if (!isSceneAscending)
		{
			// Levels are tested in an else-if chain, so at most one level change happens per frame
			// and the key that opens the menu is not also read as a menu key.
			if (title_level==1){
				if (Input.anyKeyDown == true)
				{
					ringSE(1);
					title_level = 2;
				}
			}
			else if (title_level == 2){
				if (Input.GetKeyDown(KeyCode.X))
				{
							ringSE(0);
						title_level = 1;
				}
				// 決定と先に進む
				else if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter))
				{
					// With the cursor on back, confirm acts like X and returns to level 1.
					if (choosen_menu == 0)
					{
						ringSE(1);
						StartCoroutine(Acending("Stage1-0",120));
					}else if(choosen_menu == 1){
						ringSE(1);
						title_level = 3;
					}else{
						ringSE(0);
						title_level = 1;
					}
				}	
				// １つ上へ
				else if (Input.GetKeyDown(KeyCode.UpArrow))
				{
					ringSE(1);
					// Adding 2 mod 3 steps the cursor up with wraparound: from 0 it goes to 2,
					// from 2 to 1.
					choosen_menu += 2;
					choosen_menu = choosen_menu % 3;
				}	
				// １つ下へ
				else if (Input.GetKeyDown(KeyCode.DownArrow))
				{
					ringSE(1);
					// Down wraps from 2 back to 0.
					choosen_menu += 1;
					choosen_menu = choosen_menu % 3;
				}
			}
			else if (title_level == 3){
				if (Input.GetKeyDown(KeyCode.X))
				{
							ringSE(0);
						title_level = 2;
				}
				// 決定と先に進む
				else if(Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter))
				{
					// Example: with clearedStage 3, numbers 1 to 3 (Stage1-0 to Stage1-2) start; 4
					// and above play sound 0 instead.
					if (selecting_scene_number <= PlayerPrefs.GetInt("clearedStage"))
					{
						ringSE(1);
						StartCoroutine(Acending(sceneName(),120));
					}else{
						ringSE(0);
					}
				}
				// →
				else if (Input.GetKeyDown(KeyCode.RightArrow))
				{
					ringSE(1);
					// The arrows always play a sound and change the number; the clamp below then
					// undoes a step past either end, so Right at 25 stays 25.
					selecting_scene_number += 1;
				}	
				// ←
				else if (Input.GetKeyDown(KeyCode.LeftArrow))
				{
					ringSE(1);
					selecting_scene_number -= 1;
				}

				if (selecting_scene_number >25)
				{
					selecting_scene_number = 25;
				}else if (selecting_scene_number <1)
				{
					selecting_scene_number = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Each call clones SE_unit at the origin and plays the clip on the clone's AudioSource, so
	/// overlapping sounds each get their own object; this method does not remove the clones.
	/// </summary>
	protected void ringSE(int SE_id){
		GameObject SE_Unit = Instantiate (SE_unit, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		SE_Unit.GetComponent<AudioSource> ().clip = SE [ SE_id ];
		SE_Unit.GetComponent<AudioSource> ().Play ();
	}
	
	private void menu_viewer(){
		// Levels 2 and 3 both show the menu panels in half-transparent black, so the menu stays
		// visible beside stage select.
		if (title_level == 2 || title_level == 3)
		{
			GameObject.Find("Canvas/SideMenu").GetComponent<Image>().color = new Color (0.0f, 0.0f, 0.0f, 0.5f);
			GameObject.Find("Canvas/SceneViewer").GetComponent<Image>().color = new Color (0.0f, 0.0f, 0.0f, 0.5f);
			// The chosen entry is wrapped in rich-text <b> tags so it shows in bold.
			if (choosen_menu == 0)
			{
				GameObject.Find("Canvas/SideMenu/SideMenuText").GetComponent<Text>().text ="\n<b>New Game</b>\n\n\nStage Select\n\n\nback";
			}
			else if (choosen_menu == 1)
			{
				GameObject.Find("Canvas/SideMenu/SideMenuText").GetComponent<Text>().text ="\nNew Game\n\n\n<b>Stage Select</b>\n\n\nback";
			}
			else if (choosen_menu == 2)
			{
				GameObject.Find("Canvas/SideMenu/SideMenuText").GetComponent<Text>().text ="\nNew Game\n\n\nStage Select\n\n\n<b>back</b>";
			}else
			{
				GameObject.Find("Canvas/SideMenu/SideMenuText").GetComponent<Text>().text ="\nNew Game\n\n\nStage Select\n\n\nback";
			}
		}
		else
		{
			// Otherwise both panels get alpha 0 and the menu text is cleared.
			GameObject.Find("Canvas/SideMenu").GetComponent<Image>().color = new Color (0.5f, 0.5f, 0.5f, 0.0f);
			GameObject.Find("Canvas/SceneViewer").GetComponent<Image>().color = new Color (0.5f, 0.5f, 0.5f, 0.0f);
			GameObject.Find("Canvas/SideMenu/SideMenuText").GetComponent<Text>().text =string.Empty;
		}

	}
	
	/// <summary>
	/// Darkens the "Dim" Image from transparent to opaque black over fadeFrame frames, then loads
	/// NextScene by name with Application.LoadLevel; 120 frames is two seconds at 60 fps. An object
	/// named Dim with an Image must be in the scene.
	/// </summary>
	protected IEnumerator Acending(string NextScene, int fadeFrame){
		isSceneAscending = true;
		GameObject dim = GameObject.Find("Dim");
		Graphic dimGraphic = dim.GetComponent<Image>();
		for (int i = 0; i < fadeFrame;i++){
			dimGraphic.color = new Color (0.0f, 0.0f, 0.0f, 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
		isSceneAscending = false;
		Application.LoadLevel (NextScene);
	}
	
	
	private void scene_viewer(){
		// Every frame in level 3 all 25 thumbnails are made fully opaque, and in any other level
		// they are set to alpha 0; no thumbnail depends on the selection or on the cleared state.
		if (title_level == 3)
		{
			GameObject.Find("Canvas/SceneViewer/SceneImage01").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage02").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage03").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage04").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage05").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage06").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage07").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage08").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage09").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage10").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage11").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage12").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage13").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage14").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage15").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage16").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage17").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage18").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage19").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage20").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage21").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage22").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage23").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage24").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage25").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			GameObject.Find("Canvas/SceneViewer/SceneImage01").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage02").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage03").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage04").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage05").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage06").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage07").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage08").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage09").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage10").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage11").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage12").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage13").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage14").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage15").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage16").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage17").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage18").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage19").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage20").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage21").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage22").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage23").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage24").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
			GameObject.Find("Canvas/SceneViewer/SceneImage25").GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
		}
	}
	
	private void scene_discription(){
		if (title_level == 3)
		{
			// The text is the scene name followed by its description, for example "Stage1-1", an
			// ideographic space and the act tag on the first line, then the summary; a stage not
			// yet cleared shows its name and the not-cleared note.
			GameObject.Find("Canvas/SceneViewer/SceneAbstract").GetComponent<Text>().text =sceneName () + sceneDiscriptionMessage();
		}
		else
		{
			GameObject.Find("Canvas/SceneViewer/SceneAbstract").GetComponent<Text>().text =string.Empty;
		}
	}
	
	/// <summary>
	/// Stage groups have 5, 4, 5, 4 and 7 scenes, so numbers map through a fixed table rather than
	/// a formula: 6 is Stage2-0, and 24 and 25 are Stage5-5a and Stage5-5b.
	/// </summary>
	private string sceneName(){
		if (selecting_scene_number == 1)
		{
			return "Stage1-0";
		}else if (selecting_scene_number == 2)
		{
			return "Stage1-1";
		}else if (selecting_scene_number == 3)
		{
			return "Stage1-2";
		}else if (selecting_scene_number == 4)
		{
			return "Stage1-3";
		}else if (selecting_scene_number == 5)
		{
			return "Stage1-4";
		}else if (selecting_scene_number == 6)
		{
			return "Stage2-0";
		}else if (selecting_scene_number == 7)
		{
			return "Stage2-1";
		}else if (selecting_scene_number == 8)
		{
			return "Stage2-2";
		}else if (selecting_scene_number == 9)
		{
			return "Stage2-3";
		}else if (selecting_scene_number == 10)
		{
			return "Stage3-0";
		}else if (selecting_scene_number == 11)
		{
			return "Stage3-1";
		}else if (selecting_scene_number == 12)
		{
			return "Stage3-2";
		}else if (selecting_scene_number == 13)
		{
			return "Stage3-3";
		}else if (selecting_scene_number == 14)
		{
			return "Stage3-4";
		}else if (selecting_scene_number == 15)
		{
			return "Stage4-0";
		}else if (selecting_scene_number == 16)
		{
			return "Stage4-1";
		}else if (selecting_scene_number == 17)
		{
			return "Stage4-2";
		}else if (selecting_scene_number == 18)
		{
			return "Stage4-3";
		}else if (selecting_scene_number == 19)
		{
			return "Stage5-0";
		}else if (selecting_scene_number == 20)
		{
			return "Stage5-1";
		}else if (selecting_scene_number == 21)
		{
			return "Stage5-2";
		}else if (selecting_scene_number == 22)
		{
			return "Stage5-3";
		}else if (selecting_scene_number == 23)
		{
			return "Stage5-4";
		}else if (selecting_scene_number == 24)
		{
			return "Stage5-5a";
		}else if (selecting_scene_number == 25)
		{
			return "Stage5-5b";
		}
		// Reached only for numbers outside 1 to 25, which the clamp in input_Mannager keeps from
		// happening.
		return string.Empty;
	}
	
	private string sceneDiscriptionMessage(){
		// The lock check comes first, so an uncleared stage shows only the not-cleared note; the
		// same test blocks loading in input_Mannager.
		if (selecting_scene_number > PlayerPrefs.GetInt("clearedStage"))
		{
			return "\n\n<未クリア>";	
		}
		// Each summary begins with an ideographic space and an adv or act tag, followed by a blank
		// line and the text shown under the scene name.
		if (selecting_scene_number == 1)
		{
			return "\u3000：adv\n\n狼の仮面をつけた兵士の出現を聞いた二人は\n現場へと向かう。";	
		}else if (selecting_scene_number == 2)
		{
			return "\u3000：act\n\n森ステージ１";	
		}else if (selecting_scene_number == 3)
		{
			return "\u3000：act\n\n森ステージ２";
		}else if (selecting_scene_number == 4)
		{
			return "\u3000：act\n\n森ステージ３";
		}else if (selecting_scene_number == 5)
		{
			return "\u3000：adv\n\n敵拠点の情報を得た二人は、セーフハウスへと戻った。\nしかし、シャルロッテはどこか焦っているそぶりを見せる。";
		}else if (selecting_scene_number == 6)
		{
			return "\u3000：adv\n\nバロールの声に起こされるシャルロッテ。\n彼曰く、狼仮面の兵士が街に多数現れたらしい。";
		}else if (selecting_scene_number == 7)
		{
			return "\u3000：act\n\n市街ステージ１";
		}else if (selecting_scene_number == 8)
		{
			return "\u3000：act\n\n市街ステージ２";
		}else if (selecting_scene_number == 9)
		{
			return "\u3000：act\n\n市街ステージ３";
		}else if (selecting_scene_number == 10)
		{
			return "\u3000：adv\n\n市街地での一件も収束し、新たな指令が彼女たちに伝えられる。\nそれは、敵研究施設へと侵入し、\n機密情報を盗んでくるというものであった。";
		}else if (selecting_scene_number == 11)
		{
			return "\u3000：act\n\n地下水道ステージ１";
		}else if (selecting_scene_number == 12)
		{
			return "\u3000：act\n\n地下水道ステージ２";
		}else if (selecting_scene_number == 13)
		{
			return "\u3000：act\n\n地下水道ステージ３";
		}else if (selecting_scene_number == 14)
		{
			return "\u3000：adv\n\n敵研究施設に潜入したシャルロッテ達。\nそこで発見したのは、仇である＜傷の男＞だった。\nあの男は何者なのか問いただすバロール、\n彼女はそれに応え、彼女の過去を話し始めた。";
		}else if (selecting_scene_number == 15)
		{
			return "\u3000：adv\n\nついに総攻撃の作戦が通達される。\nこれが終われば、全ての戦いが収束し、\n彼女と＜傷の男＞とのつながりは失われるだろうというバロール。\n「任せてくれ」と答えたシャルロッテ。\n最後の戦いが始まろうとしていた。";		
		}else if (selecting_scene_number == 16)
		{
			return "\u3000：act\n\n敵基地ステージ１";
		}else if (selecting_scene_number == 17)
		{
			return "\u3000：act\n\n敵基地ステージ２";
		}else if (selecting_scene_number == 18)
		{
			return "\u3000：adv\n\n敵基地は攻め落とされ、ついに戦いは終わった。\nどこか、シャルロッテの表情は悲しそうに見えた。";
		}else if (selecting_scene_number == 19)
		{
			return "\u3000：adv\n\n戦いは終わり、されど復讐は終わらず。\nついに彼女たちは＜傷の男＞の居場所を突き止める。";
		}else if (selecting_scene_number == 20)
		{
			return "\u3000：act\n\n廃墟ステージ１";
		}else if (selecting_scene_number == 21)
		{
			return "\u3000：act\n\n廃墟ステージ２";
		}else if (selecting_scene_number == 22)
		{
			return "\u3000：act\n\n廃墟ステージ３";
		}else if (selecting_scene_number == 23)
		{
			return "\u3000：act\n\n廃墟ステージ４";
		}else if (selecting_scene_number == 24)
		{
			return "\u3000：adv\n\n＜傷の男＞と対面するシャルロッテ。\n彼女は自分の命と引き換えに、彼への復讐を遂げるのであった。";
		}else if (selecting_scene_number == 25)
		{
			return "\u3000：adv\n\n＜傷の男＞と対面するシャルロッテ。\nにらみ合う両者、\nそんな中、一発の銃声が部屋の中に響いた。";
		}
		return string.Empty;
	}
}

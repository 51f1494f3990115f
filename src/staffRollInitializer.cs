/*
 * Builds the staff roll text in Start by appending lines, each ending in a newline, to a string
 * field, then assigns the result to the Text component on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class staffRollInitializer : MonoBehaviour {
	/// <summary>
	/// Starts as null. C# string concatenation treats null as an empty string, so the first +=
	/// yields just its right-hand text.
	/// </summary>
	string staffRoll;
	// Use this for initialization
	void Start () {
		// Lines holding only a newline add blank lines between sections. The order of the += calls
		// is the order shown on screen.
		staffRoll += "Avenge of the Edge ：開発スタッフ\n";
		staffRoll += "\n";
		staffRoll += "企画・原案\n";
		staffRoll += "ミナト\n";
		staffRoll += "\n";
		staffRoll += "グラフィック\n";
		staffRoll += "ミナト\n";
		staffRoll += "sora\n";
		staffRoll += "\n";
		staffRoll += "プログラム\n";
		staffRoll += "kei\n";
		staffRoll += "ミナト\n";
		staffRoll += "\n";
		staffRoll += "シナリオ・キャラクターデザイン\n";
		staffRoll += "ミナト\n";
		staffRoll += "\n";
		staffRoll += "テストプレイ\n";
		staffRoll += "ミナト\n";
		staffRoll += "sora\n";
		staffRoll += "ユズ\n";
		staffRoll += "kei\n";
		staffRoll += "\n";
		staffRoll += "\n";
		staffRoll += "お借りした素材元\n";
		staffRoll += "BGM\n";
		staffRoll += "甘茶の音楽工房　様\n";
		staffRoll += "http://amachamusic.chagasi.com/\n";
		staffRoll += "H/MIX GALLERY　様\n";
		staffRoll += "http://www.hmix.net/\n";
		staffRoll += "\n";
		staffRoll += "SE\n";
		staffRoll += "効果音ラボ　様\n";
		staffRoll += "http://soundeffect-lab.info/\n";
		staffRoll += "山本　一郎　様\n";
		staffRoll += "http://sound-person.example/\n";
		staffRoll += "On-Jin ～音人～　様\n";
		staffRoll += "http://on-jin.com/\n";
		staffRoll += "くらげ工匠　様\n";
		staffRoll += "http://www.kurage-kosho.info/\n";
		staffRoll += "Music is VFR　様\n";
		staffRoll += "http://musicisvfr.com/\n";
		staffRoll += "\n";
		staffRoll += "画像素材\n";
		staffRoll += "あやえも研究所　様\n";
		staffRoll += "http://www.flickr.com/photos/00000000@N00/0000000000/ by photo-author (modified by あやえも研究所)\n";
		staffRoll += "is licensed under a Creative Commons license:\n";
		staffRoll += "http://creativecommons.org/licenses/by/2.0/deed.en\n";
		staffRoll += "GATAG　様\n";
		staffRoll += "http://www.gatag.net/\n";
		staffRoll += "ゆうぐれスタジオ　様\n";
		staffRoll += "http://illust-person.example/\n";
		staffRoll += "Alex Sample　様\n";
		staffRoll += "http://textures-person.example/\n";
		staffRoll += "BEIZ Graphics　様\n";
		staffRoll += "http://www.beiz.jp/\n";
		staffRoll += "いらすとや　様\n";
		staffRoll += "http://www.irasutoya.com/\n";
		staffRoll += "\n";
		staffRoll += "\n";
		staffRoll += "\n";
		staffRoll += "Thank you for playing!\n";
		staffRoll += "\n";
		staffRoll += "presented by\n";

		// Requires a UnityEngine.UI.Text component on this GameObject; without one, GetComponent
		// returns null and setting text throws. Start runs once per component, so the text is
		// built and assigned once.
		GetComponent<Text> ().text = staffRoll;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Base of every AdvScript: the story scene's commands. It works on the scene's objects found by
/// name: the portraits (Person, by their own names), "Canvas/MessageWindow/Name" and
/// "Canvas/MessageWindow/Message" (Text) for the speaker and the line, "Background" and
/// "BackgroundFade" (SpriteRenderer) for the background, "Dim" (Image) for the whole screen,
/// "Canvas/Letter" (Image) for the letter, and "BGM" and "SE" (AudioSource).
/// </summary>
public class AdvEngine : MonoBehaviour
{
	/// <summary>
	/// 立ち絵の位置。outerは画面の外
	/// </summary>
	public enum personPosition
	{
		left,
		middle,
		right,
		outer,
	}

	private static readonly float[] PersonPositionX = { -5f, 0f, 5f, 30f };

	[SerializeField, Tooltip("次のシーンの名前")]
	private string _nextScene;
	protected string NextScene { get { return _nextScene; } }

	[SerializeField, Tooltip("背景画像集")]
	private Sprite[] _backpaper;
	protected Sprite[] Backpaper { get { return _backpaper; } }

	[SerializeField, Tooltip("BGM集")]
	private AudioClip[] _bgm;
	private AudioClip[] BGM { get { return _bgm; } }

	[SerializeField, Tooltip("SE集")]
	private AudioClip[] _se;
	private AudioClip[] SE { get { return _se; } }

	[SerializeField, Tooltip("手紙の画像(1枚目, 2枚目)")]
	private Sprite[] _letter;
	private Sprite[] Letter { get { return _letter; } }

	protected void throwMessage(string who, string message)
	{
		GameObject.Find("Canvas/MessageWindow/Name").GetComponent<Text>().text = who;
		GameObject.Find("Canvas/MessageWindow/Message").GetComponent<Text>().text = message;
	}

	protected void eraseMessage()
	{
		throwMessage(string.Empty, string.Empty);
	}

	protected void changePict(string name, int pict_id)
	{
		GameObject.Find(name).GetComponent<Person>().changePicture(pict_id);
	}

	/// <summary>
	/// Only x changes: the portrait keeps its height and depth.
	/// </summary>
	protected void movePict(string name, personPosition position)
	{
		Transform person = GameObject.Find(name).transform;
		person.position = new Vector3(PersonPositionX[(int)position], person.position.y, person.position.z);
	}

	/// <summary>
	/// The fade runs on the portrait alongside the script.
	/// </summary>
	protected void fadeInPict(string name, int fadeFrame)
	{
		Person person = GameObject.Find(name).GetComponent<Person>();
		person.StartCoroutine(person.fadeIn(fadeFrame));
	}

	protected void fadeOutPict(string name, int fadeFrame)
	{
		Person person = GameObject.Find(name).GetComponent<Person>();
		person.StartCoroutine(person.fadeOut(fadeFrame));
	}

	protected void changeBack(int back_id)
	{
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = Backpaper[back_id];
	}

	/// <summary>
	/// Cross-fade: the new background shows in front over fadeFrame frames, then takes the place of
	/// the old one.
	/// </summary>
	protected IEnumerator changeBackFade(int back_id, int fadeFrame)
	{
		SpriteRenderer front = GameObject.Find("BackgroundFade").GetComponent<SpriteRenderer>();
		front.sprite = Backpaper[back_id];
		for (int i = 0; i < fadeFrame; i++)
		{
			front.color = new Color(1.0f, 1.0f, 1.0f, 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
		changeBack(back_id);
		front.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}

	protected void changeBGM(int bgm_id, bool loop)
	{
		AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
		bgm.clip = BGM[bgm_id];
		bgm.loop = loop;
		bgm.Play();
	}

	protected void ringSE(int se_id)
	{
		AudioSource se = GameObject.Find("SE").GetComponent<AudioSource>();
		se.clip = SE[se_id];
		se.Play();
	}

	/// <summary>
	/// The screen comes out of black: Dim's alpha falls to exactly 0 over fadeFrame frames.
	/// </summary>
	protected IEnumerator totalFadeIn(int fadeFrame)
	{
		for (int i = 0; i < fadeFrame; i++)
		{
			GameObject.Find("Dim").GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 1.0f - 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
	}

	/// <summary>
	/// The screen goes to black: Dim's alpha rises to exactly 1 over fadeFrame frames.
	/// </summary>
	protected IEnumerator totalFadeOut(int fadeFrame)
	{
		for (int i = 0; i < fadeFrame; i++)
		{
			GameObject.Find("Dim").GetComponent<Image>().color = new Color(0.0f, 0.0f, 0.0f, 1.0f * (i + 1) / fadeFrame);
			yield return null;
		}
	}

	protected void viewLetter1()
	{
		viewLetter(0);
	}

	protected void viewLetter2()
	{
		viewLetter(1);
	}

	private void viewLetter(int letter_id)
	{
		Image letter = GameObject.Find("Canvas/Letter").GetComponent<Image>();
		letter.sprite = Letter[letter_id];
		letter.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}

	protected void eraseLetter()
	{
		GameObject.Find("Canvas/Letter").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}
}

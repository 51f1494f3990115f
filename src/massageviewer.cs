/*
 * Shows queued messages one at a time in its Text, holding each for 5 frames per character, and
 * tells the text_background_blinker to show the backdrop while a message is up.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class massageviewer : MonoBehaviour 
{
	int data_num = 0;

	string[] massageQueue = new string[64];

	void Start()
	{
		StartCoroutine(MassageCoroutine());
	}

	/// <summary>
	/// Fixed 64-slot queue; messages arriving while it is full are dropped.
	/// </summary>
	public void enqueue(string newmessage)
	{
		if(data_num >= 64)
		{
			return;
		}
		massageQueue[data_num] = newmessage;
		data_num++;
	}

	void dequeue()
	{
		for(int check_num = 0; check_num < 64 - 1; check_num++)
		{
			massageQueue[check_num] = massageQueue[check_num + 1];
		}
		massageQueue[64 - 1] = string.Empty;
		data_num--;
		if(data_num < 0)
		{
			data_num = 0;
		}
		else GameObject.Find("text_background").GetComponent<text_background_blinker>().isMessageEmpty = false;
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	IEnumerator MassageCoroutine()
	{
		while (true) 
		{
			GetComponent<Text>().text = massageQueue[0];
			dequeue();
			// A 20-character message shows for 100 frames, about 1.7 s at 60 fps; an empty text
			// waits no time at all.
			yield return new WaitForSeconds(GetComponent<Text>().text.Length * 5f / Application.targetFrameRate);
			GameObject.Find("text_background").GetComponent<text_background_blinker>().isMessageEmpty = true;
		}
	}
}

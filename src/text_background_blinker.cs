/*
 * Each frame, hides the Image when isMessageEmpty is set and otherwise shows it as 60%-opaque
 * black.
 */
using UnityEngine;

public class text_background_blinker : MonoBehaviour 
{
	public bool isMessageEmpty = true;

	void Start() 
	{

	}

	void Update()
	{
		if (isMessageEmpty) 
		{ GetComponent<UnityEngine.UI.Image>().color = Color.clear; }
		else
		{ GetComponent<UnityEngine.UI.Image>().color = new Color(0, 0, 0, 0.6f); }


	}
}

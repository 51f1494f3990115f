/*
 * Queues a line of dialogue once, when the avenger's x reaches this object, formatted as red
 * speaker name, colon, text, and then removes itself.
 */
using UnityEngine;
using System.Collections;

public class massagethrower : MonoBehaviour 
{
	[SerializeField, Tooltip("誰が喋ってるか")]
	private string WhoIsTalking = string.Empty;

	[SerializeField, Tooltip("何てしゃべってるか")]
	private string whatIsMassage = string.Empty;

	private string newmassage;

    
	private GameObject avenger;

	void Start () 
    {
        avenger = GameObject.Find("Avenger");
        newmassage = "<color=red>" + WhoIsTalking + "</color>: " + whatIsMassage;
		StartCoroutine (messageThrowCoroutine());
	}

	IEnumerator messageThrowCoroutine()
	{
		yield return null;
		// Waiting one frame lets the avenger settle first; if it is already past, for example
		// after a respawn, the message is dropped unshown.
		if (avenger.transform.position.x > transform.position.x) 
		{
			Destroy (gameObject);
			yield break;
		}

		while (true) 
		{
			if (avenger.transform.position.x >= transform.position.x) 
			{
				var mv = GameObject.Find("Text").GetComponent<massageviewer>();
				mv.enqueue(newmassage);
				Destroy(gameObject);
			}
			yield return null;
		}
	}
}

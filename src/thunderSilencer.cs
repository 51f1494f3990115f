using UnityEngine;

public class thunderSilencer : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Looked up each frame; throws if no object named "Avenger" exists.
		GameObject avenger = GameObject.Find("Avenger");
		float distance = avenger.transform.position.x - this.transform.position.x;
		// Sound is on only while the player is within 10 units horizontally.
		if(distance > 10 || distance < -10)
		{
			GetComponent<AudioSource> ().volume = 0;
		}
		else
		{
			GetComponent<AudioSource> ().volume = 1;
		}
	}
}

/*
 * Spawns three fire_front copies at x+3, x+10 and x+15 from this object, with y -0.5 and z -6,
 * then spawns the same three again after a delay.
 */
using UnityEngine;
using System.Collections;

public class fire_front_setter : MonoBehaviour 
{
	public GameObject fire_front;

	private float firstPosition_x;

	private Animator animator;
	

	void Start()
	{
		firstPosition_x = this.transform.position.x;
		Instantiate(fire_front, new Vector3(firstPosition_x + 3, -0.5f, -6), Quaternion.identity);
		Instantiate(fire_front, new Vector3(firstPosition_x + 10, -0.5f, -6), Quaternion.identity);
		Instantiate(fire_front, new Vector3(firstPosition_x + 15, -0.5f, -6), Quaternion.identity);
		StartCoroutine(delayFireSetter());
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	IEnumerator delayFireSetter()
	{
		// 60 frames at the target rate, 1 s at 60 fps.
		yield return new WaitForSeconds(60f / Application.targetFrameRate);
		Instantiate(fire_front, new Vector3(firstPosition_x + 3, -0.5f, -6), Quaternion.identity);
		Instantiate(fire_front, new Vector3(firstPosition_x + 10, -0.5f, -6), Quaternion.identity);
		Instantiate(fire_front, new Vector3(firstPosition_x + 15, -0.5f, -6), Quaternion.identity);
		yield return null;
	}
}

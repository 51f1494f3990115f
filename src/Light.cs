using UnityEngine;
using System.Collections;

/// <summary>
/// Darkens a UI Image with a black overlay while remainAutoPowerOnTime counts down. Battery2Core
/// sets the count, and this coroutine lowers it by one per frame, stopping at 0.
/// </summary>
public class Light : MonoBehaviour {

	public int remainAutoPowerOnTime;

	void Start () {
		remainAutoPowerOnTime=0;
		StartCoroutine(AutoPowerOnCoroutine());
	}
	void Update () 
	{
		float alpha;
		// During a countdown the overlay sits at 0.8 alpha. Single frames at 40, 30 and 22 lighten
		// it, giving a flicker, and it clears at 0.
		switch(remainAutoPowerOnTime)
		{
			case 40:alpha=0.5f;break;
			case 30:alpha=0.3f;break;
			case 22:alpha=0.0f;break;
			case 0:alpha=0.0f;break;
			default:alpha=0.8f;break;
		}
		GetComponent<UnityEngine.UI.Image>().color=new Color(0, 0, 0,alpha);
	}
	
	IEnumerator AutoPowerOnCoroutine(){
		while(true){
			remainAutoPowerOnTime=Assets.Utility.Clamp(remainAutoPowerOnTime - 1,0,int.MaxValue);
			yield return null;
		}
	}
}

/*
 * Starts the assigned clip on this object's AudioSource. When willFadeIn is set, the volume begins
 * at 0 and rises by deltaTime/FadeInTime each frame: with FadeInTime 2 it reaches full volume
 * after about 2 s.
 */
using UnityEngine;

public class BGMMannager : MonoBehaviour {
	[SerializeField,Tooltip("このBGMはフェードインさせるか否か")] 
	bool willFadeIn;
	[SerializeField,Tooltip("もしフェードインさせるなら何秒かけてフェードインするか")]
	float FadeInTime;
	
	public AudioClip bgm;
		
	private AudioSource audioSource;
	void Start () 
	{
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.clip = bgm;
		audioSource.Play();
		
		if(willFadeIn){
			audioSource.volume = 0.0f;
		}
	}
	
	void Update () 
	{
		if(audioSource.volume<1.0f)
		{
			audioSource.volume += Time.deltaTime/FadeInTime;
		}
	}
}

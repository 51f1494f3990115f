/*
 * Holds the Avenger back until the Gimmick on the same object is operated, then plays a lightning
 * sound, shows an end message and keeps spawning lightning effects around itself. Start runs two
 * coroutines. ActivationCoroutine finds the Avenger after a short delay and then enables the
 * push-back in Update. If the Avenger is already to the right at that point, it switches straight
 * to the broken state. Update turns an operation into isAlive going false and drives the animator
 * from that flag.
 */
using UnityEngine;
using System.Collections;

public class AntenaCore : MonoBehaviour {
	
	[SerializeField,Tooltip("バリア有効時に出るエフェクト")]
	GameObject[] _effectObject;
	GameObject[] EffectObject{get{return _effectObject;}}
	
	[SerializeField,Tooltip("撃ち終わった後のセリフ")]
	GameObject _endMessage;
	GameObject EndMessage{get{return _endMessage;}}
	
	[SerializeField,Tooltip("稲妻効果音")]
	AudioClip _se;
	AudioClip SE{get{return _se;}}
	
	bool isAlive;
	bool wasAlive;
	bool isActive;
	
	Animator animator;
	Gimmick gimmick;
	Avenger avenger;
	
	void Start () {
		isAlive=true;
		wasAlive=true;
		isActive=false;
		
		animator=GetComponent<Animator>();
		gimmick=GetComponent<Gimmick>();
				
		StartCoroutine(GenerateEffectCoroutine());
		StartCoroutine(ActivationCoroutine());
	}
	
	void Update () {
		if(gimmick.IsOperated)
		{
			isAlive=false;
			// Removing the Gimmick component also removes its pictogram, through
			// Gimmick.OnDestroy.
			Destroy(gimmick);
		}
		
		if(isAlive && isActive)
		{
			// The push-back keeps the Avenger at most 3 units right of this object. At x=10, an
			// Avenger at 14.5 gives an overrun of 1.5 and is moved back to 13.
			float overrun=avenger.transform.position.x - this.transform.position.x - 3.0f;
			if(overrun>0.0f){
				avenger.transform.position += Vector3.left * overrun;
			}
		}
		
		// isAlive is only ever set false after Start, so this fires on the frame it flips.
		// ActivationCoroutine clears both flags together, so a barrier the Avenger has already
		// passed gets no end message.
		if(wasAlive != isAlive)
		{
			GetComponent<AudioSource>().clip=SE;
			GetComponent<AudioSource>().Play();
			Instantiate(EndMessage,GameObject.Find("Avenger").transform.position,Quaternion.identity);
		}
		wasAlive=isAlive;
		animator.SetBool("isAlive",isAlive);
	}
	
	IEnumerator GenerateEffectCoroutine(){
		while(true){
			if(isAlive==false){
				int random_eff_num=Random.Range(0,EffectObject.Length);
				float random_x_pos=Random.Range(-2.0f,2.0f);
				float random_y_pos=Random.Range(-1.6f,1.6f);
				Vector3 random_vec=new Vector3(random_x_pos,random_y_pos,0.0f);
				Object effect=Instantiate(EffectObject[random_eff_num],this.transform.position + random_vec,Quaternion.identity);
				// 30 divided by the target frame rate is the length of 30 frames at that rate, 0.5
				// s at 60 fps. The waits below use the same conversion.
				Destroy(effect,30.0f / Application.targetFrameRate);
				
				//エフェクトの音の大きさ調整
				//アベンジャーが離れていれば音を消す
				if(avenger.transform.position.x - this.transform.position.x > 10.0f
					||avenger.transform.position.x - this.transform.position.x < -10.0f
					)
				{
					GetComponent<AudioSource>().volume=0.0f;
				}else{
					GetComponent<AudioSource>().volume=1.0f;
				}
				
				yield return new WaitForSeconds(Random.Range(0.0f,10.0f)/ Application.targetFrameRate);
			}else {
				yield return null;
			}
			
		}
	}
	
	IEnumerator ActivationCoroutine(){
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		avenger=GameObject.Find("Avenger").GetComponent<Avenger>();
		
		if(avenger.transform.position.x > this.transform.position.x)
		{
			isAlive=false;
			wasAlive=false;
			GetComponent<AudioSource>().clip=SE;
			GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		// The Avenger reference is set 30 frames earlier, so Update never reads it before this.
		isActive=true;
	}
}

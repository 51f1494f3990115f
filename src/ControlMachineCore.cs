/*
 * Holds the Avenger back like AntenaCore does, but has no animator or end message. The barrier
 * breaks when its Gimmick is operated. ActivationCoroutine looks up the Avenger after a short
 * delay and only then enables the push-back. If the Avenger is already past, it breaks the barrier
 * immediately. Once broken, the effect coroutine spawns lightning around the object.
 */
using UnityEngine;
using System.Collections;

public class ControlMachineCore : MonoBehaviour {
	[SerializeField,Tooltip("バリア有効時に出るエフェクト")]
	GameObject[] _effectObject;
	GameObject[] EffectObject{get{return _effectObject;}}
	
	[SerializeField,Tooltip("稲妻効果音")]
	AudioClip _se;
	AudioClip SE{get{return _se;}}
	
	bool isAlive;
	bool wasAlive;
	bool isActive;
	
	Gimmick gimmick;
	Avenger avenger;
	
	void Start () {
		isAlive=true;
		wasAlive=true;
		
		gimmick=GetComponent<Gimmick>();
		
		isActive=false;
		StartCoroutine(GenerateEffectCoroutine());
		StartCoroutine(ActivationCoroutine());
	}
	
	void Update () {
		if(gimmick.IsOperated)
		{
			isAlive=false;
			// Removing the Gimmick stops further operations and removes its pictogram through
			// Gimmick.OnDestroy.
			Destroy(gimmick);
		}
		
		// isActive only becomes true after avenger is assigned, so this guard also keeps the
		// reference valid.
		if(isAlive && isActive)
		{
			// An Avenger at x=15 with this object at x=10 is 2 units too far and is moved back to
			// x=13.
			float overrun=avenger.transform.position.x - this.transform.position.x - 3.0f;
			if(overrun>0.0f){
				avenger.transform.position += Vector3.left * overrun;
			}
		}
		
		// isAlive only flips from true to false, so the sound plays once, on the flip. The
		// activation path sets both flags together and plays its own sound instead.
		if(wasAlive != isAlive)
		{
			GetComponent<AudioSource>().clip=SE;
			GetComponent<AudioSource>().Play();
		}
		
		wasAlive=isAlive;
	}
	
	IEnumerator GenerateEffectCoroutine(){
		while(true){
			if(isAlive==false){
				int random_eff_num=Random.Range(0,EffectObject.Length);
				float random_x_pos=Random.Range(-2.0f,2.0f);
				float random_y_pos=Random.Range(-1.6f,1.6f);
				Vector3 random_vec=new Vector3(random_x_pos,random_y_pos,0.0f);
				Object effect=Instantiate(EffectObject[random_eff_num],this.transform.position + random_vec,Quaternion.identity);
				// Each effect lives for 30 frames' worth of seconds. It is placed within ±2 units
				// horizontally and ±1.6 units vertically of this object.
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
				
				// The next effect follows after a random 0 to 10 frames' worth of time. While
				// alive, the loop just waits one frame at a time.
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
			GetComponent<AudioSource>().clip=SE;
			GetComponent<AudioSource>().Play();
			isAlive=false;
			wasAlive=false;
		}
		yield return new WaitForSeconds(30.0f / Application.targetFrameRate);
		isActive=true;
	}
}

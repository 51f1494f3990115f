/*
 * Marks an object the Avenger can operate and shows a pictogram while the Avenger is near. Each
 * frame that the Avenger is inside the Width by Height rectangle centred here, it passes itself to
 * Avenger.NearGimmick. Owning scripts poll IsOperated and call Accepted to clear it. Operated sets
 * the flag.
 */
using UnityEngine;
using System.Collections;
using Assets;

public class Gimmick : MonoBehaviour {
	
	[SerializeField,Tooltip("Cキーを使えるときに表示するピクトグラム")]
	GameObject _pictgram;
	GameObject PictgramObject{get{return _pictgram;}}
	
	[SerializeField,Tooltip("ピクトグラムを表示する範囲x幅")]
	float _width;
	float Width{get{return _width;}}
	
	[SerializeField,Tooltip("ピクトグラムを表示する範囲y幅")]
	float _height;
	float Height{get{return _height;}}
	
	public bool IsOperated{get;private set;}
	
	protected Avenger avenger;
	private GameObject pictgram;
	
	public void Operated(){IsOperated=true;}
	public void Accepted(){IsOperated=false;}
	
	protected Vector3 distanceVectorAvenger{get{return avenger.transform.position - this.transform.position;}}
	/// <summary>
	/// Width and Height are full extents: with Width 4, the Avenger must be less than 2 units to
	/// either side.
	/// </summary>
	protected bool nearAvenger{get{return Mathf.Abs(distanceVectorAvenger.x) < Width/2.0f && Mathf.Abs(distanceVectorAvenger.y) < Height/2.0f;}}
	
	void Start(){
		IsOperated=false;
		avenger=GameObject.Find("Avenger").GetComponent<Avenger>();
		
		// The pictogram is spawned 3 units above this object and is destroyed with this component
		// in OnDestroy.
		pictgram=Instantiate(PictgramObject,this.transform.position + new Vector3(0,3,0),Quaternion.identity) as GameObject;
		StartCoroutine(PictgramCoroutine());
	}
	
	void Update(){
		if(nearAvenger){
			avenger.NearGimmick(this);
		}
	}
	
	IEnumerator PictgramCoroutine(){
		float fade_rate=0.0f;
		while(true){
			if(nearAvenger){
				// fade_rate moves 0.1 per frame, so a full fade takes 10 frames.
				fade_rate=Utility.Clamp(fade_rate + 0.1f,0.0f,1.0f);
			}
			else{
				fade_rate=Utility.Clamp(fade_rate - 0.1f,0.0f,1.0f);
			}
		
			var color=pictgram.GetComponent<SpriteRenderer>().material.color;
			// Cosine easing: a rate of 0.5 gives alpha 0.5 and a rate of 0.1 gives about 0.024, so
			// the fade starts and ends gently.
			color.a=(1.0f - Mathf.Cos(fade_rate * Mathf.PI))*0.5f;
			pictgram.GetComponent<SpriteRenderer>().material.color=color;
			
			yield return null;
		}
	}
	
	void OnDestroy(){
		Destroy(pictgram);
	}
}

/*
 * A lever that cuts power and turns it back on by itself. Each operation toggles Conductive.
 * Switching off starts a countdown of AutoPowerOnTime frames, which is written both here and to
 * the linked Light so the light's overlay follows it. The coroutine counts down one step per frame
 * and plays a warning sound at 60. When the count reaches 0 it turns Conductive back on.
 */
using UnityEngine;
using System.Collections;

public class Battery2Core : MonoBehaviour {
	
	
	[SerializeField,Tooltip("レバー上げ下げ")]
	AudioClip[] _se;
	AudioClip[] SE{get{return _se;}}
	
	[SerializeField,Tooltip("自動で点灯するまでのフレーム数")]
	int _autoPowerOnTime;
	int AutoPowerOnTime{get{return _autoPowerOnTime;}}
	
	[SerializeField,Tooltip("対応する照明エフェクト")]
	GameObject _gimmick_Light;
	GameObject Gimmick_Light{get{return _gimmick_Light;}}
	
	
	public bool Conductive { get; private set; }
	public int RemainAutoPowerOnTime{ get; private set;}
	
	Animator animator;
	Gimmick gimmick;
	
	void Start ()
	{
		Conductive=true;
		RemainAutoPowerOnTime=0;
		
		animator=GetComponent<Animator>();
		gimmick=GetComponent<Gimmick>();
		
		StartCoroutine(AutoPowerOnCoroutine());
	}
	
	void Update () 
	{
		if(gimmick.IsOperated){
			Conductive = !Conductive;
			// Clears the flag so a single operation toggles the lever once.
			gimmick.Accepted();
			
			if(!Conductive)
			{
				RemainAutoPowerOnTime=AutoPowerOnTime;
				Gimmick_Light.GetComponent<Light>().remainAutoPowerOnTime=AutoPowerOnTime;
			}
			else
			{
				RemainAutoPowerOnTime=0;
				Gimmick_Light.GetComponent<Light>().remainAutoPowerOnTime=0;
			}
			
			
			
			GetComponent<AudioSource>().clip=SE[0];
			GetComponent<AudioSource>().Play();
		}
		animator.SetBool("conductive",Conductive);
	}
	
	IEnumerator AutoPowerOnCoroutine(){
		while(true){
			// The count is clamped so it rests at 0 rather than going negative. With
			// AutoPowerOnTime 300, SE[1] plays about 240 frames after the lever goes down and
			// power returns about 60 frames later.
			RemainAutoPowerOnTime=Assets.Utility.Clamp(RemainAutoPowerOnTime - 1,0,int.MaxValue);
			
			//照明が点灯する60フレーム前にSE再生
			if(RemainAutoPowerOnTime==60)
			{
				GetComponent<AudioSource>().clip=SE[1];
				GetComponent<AudioSource>().Play();
			}
			
			// While already conductive the count sits at 0, so this simply reasserts true every
			// frame.
			if(RemainAutoPowerOnTime==0){
				Conductive=true;
			}
			yield return null;
		}
	}
}

/*
 * A lever that starts off and flips Conductive on each operation, playing SE[1] when switched on
 * and SE[0] when switched off, and mirrors the state to the animator.
 */
using UnityEngine;

public class BatteryCore : MonoBehaviour {
	
	public bool Conductive { get; private set; }
	
	[SerializeField,Tooltip("レバー上げ下げ")]
	AudioClip[] _se;
	AudioClip[] SE{get{return _se;}}
	
	Animator animator;
	Gimmick gimmick;
	
	void Start ()
	{
		Conductive=false;
		
		animator=GetComponent<Animator>();
		gimmick=GetComponent<Gimmick>();
	}
	
	void Update () 
	{
		if(gimmick.IsOperated){
			Conductive = !Conductive;
			gimmick.Accepted();
			if(Conductive){
				GetComponent<AudioSource>().clip=SE[1];
			}else{
				GetComponent<AudioSource>().clip=SE[0];
			}
			GetComponent<AudioSource>().Play();
		}
		animator.SetBool("conductive",Conductive);
	}
}

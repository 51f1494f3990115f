/*
 * A trap that is armed by operating it and kills walkers when one enters range. State 0 is idle, 1
 * is armed and 2 is a short snapping phase. Start must chain to KillSomeone.Start so that the
 * Avenger lookup happens.
 */
using UnityEngine;
using System.Collections;
using Assets;

public class BearTrapCore : KillSomeone {
	
	const int Activated=0;
	const int Ready=1;
	const int Activate=2;
	
	int state;
		
	[SerializeField,Tooltip("開け閉め")]
	AudioClip[] _se;
	AudioClip[] SE{get{return _se;}}
	
	Animator animator;
	Gimmick gimmick;
	
	override protected void Start(){
		base.Start();
		
		state = Activated;
		
		animator=GetComponent<Animator>();
		gimmick=GetComponent<Gimmick>();
	}
	
	void Update () 
	{
		if(gimmick.IsOperated){
			// The trap can only be armed while idle and with no killable walker in range. The
			// operation is consumed either way.
			if(state==Activated && !isKillableWalker()){
				state = Ready;
				GetComponent<AudioSource>().clip=SE[0];
				GetComponent<AudioSource>().Play();
			}
			gimmick.Accepted();
		}
		
		if(state == Ready && isKillableWalker())
		{
			// The coroutine sets state 2 before its first yield, so next frame the armed check
			// fails and the kill does not repeat.
			StartCoroutine(ActivateCoroutine());
			GetComponent<AudioSource>().clip=SE[1];
			GetComponent<AudioSource>().Play();
			kill ();
		}
		
		animator.SetInteger("state",state);
	}
	
	IEnumerator ActivateCoroutine(){
		state = Activate;
		// State returns to idle after 15 frames' worth of time.
		yield return new WaitForSeconds(15.0f / Application.targetFrameRate);
		state = Activated;
	}
}

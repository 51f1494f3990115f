/*
 * Picks a flame animation variant from 1 to 5 by truncating Random.value*5+1.
 */
using UnityEngine;

public class flame_randomizer : MonoBehaviour {

private Animator animator;

	void Start () {
				animator = GetComponent<Animator>();
		animator.SetInteger("fire_anim_var",(int)(Random.value*5+1));
		}
	
	void Update () {
		
		}
}

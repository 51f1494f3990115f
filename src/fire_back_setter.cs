/*
 * Spawns three fire_back objects at this object's x plus 0, 5 and 12, with y 0.5 and z 2. After
 * one second it spawns another three at the same spots.
 */
using UnityEngine;
using System.Collections;

public class fire_back_setter : MonoBehaviour {
		public GameObject fire_back;

		float firstPosition_x;
		
		private Animator animator;

		void Start () {
				firstPosition_x = this.transform.position.x;
				
			    Instantiate(fire_back,new Vector3 (firstPosition_x      , 0.5f, 2),Quaternion.identity);
				Instantiate(fire_back,new Vector3 (firstPosition_x + 5, 0.5f, 2),Quaternion.identity);
				Instantiate(fire_back,new Vector3 (firstPosition_x + 12, 0.5f, 2),Quaternion.identity);
				StartCoroutine(delayFireSetter());
				
				
		}
	
		void Update () {
		
		}
		
		IEnumerator delayFireSetter(){
				// The second set overlaps the first in position but appears one second later.
				yield return new WaitForSeconds (1.0f);
				Instantiate(fire_back,new Vector3 (firstPosition_x      , 0.5f, 2),Quaternion.identity);
				Instantiate(fire_back,new Vector3 (firstPosition_x + 5, 0.5f, 2),Quaternion.identity);
				Instantiate(fire_back,new Vector3 (firstPosition_x + 12, 0.5f, 2),Quaternion.identity);
				yield return null;
						
			
			}
}

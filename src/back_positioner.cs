using UnityEngine;

/// <summary>
/// Background parallax: its x shifts by the camera's x times z/4. At z=2 it follows the camera at
/// half speed, and at z=4 it keeps pace.
/// </summary>
public class back_positioner : MonoBehaviour {

	private GameObject viewer;
		
	private float default_position;

	void Start () {
				default_position = this.transform.position.x;
		}
	
	void Update () {
				viewer = GameObject.Find("Main Camera");
				this.transform.position = new Vector3 (default_position + viewer.transform.position.x * (this.transform.position.z/4), this.transform.position.y, this.transform.position.z);
		}
}

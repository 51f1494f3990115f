using UnityEngine;

/// <summary>
/// Foreground parallax: this moves opposite to the camera at half its x speed, starting from its
/// own x.
/// </summary>
public class front_positioner : MonoBehaviour {

private GameObject viewer;
	
private float default_position;

	void Start () {
				default_position = this.transform.position.x;
		}
	
	void Update () {
				viewer = GameObject.Find("Main Camera");
				this.transform.position = new Vector3 (default_position -viewer.transform.position.x/2, this.transform.position.y, this.transform.position.z);
		}
}

using UnityEngine;

public class scenario_branch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	// Requires an object named "goal" that has a SceneAscending component. Otherwise Find or
	// GetComponent returns null and the call throws.
	GameObject.Find("goal").GetComponent<SceneAscending>().branching();
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}

/*
 * Lays out rows of scenery at startup by cloning three prefabs along the x axis, and does nothing
 * after Start.
 */
using UnityEngine;

public class Setter : MonoBehaviour {

	public GameObject ground_unit;
	public int number_of_ground_unit;

	public float front_unit_altitude;
	public float back_unit_altitude;

	public GameObject back_unit;
	public GameObject front_unit;

	public int number_of_back_unit;
	// Use this for initialization
	void Start () 
	{
	for(var i=0;i<number_of_ground_unit;i++)
	{
		// Ground clones start at x = -20 and step 2.5, so the tenth clone (i = 9) sits at x = 2.5.
		Instantiate(ground_unit, new Vector3(2.5f * i - 20, -0.95f, -5), Quaternion.identity);
	}

	// number_of_back_unit sets the count of both back and front clones. For i = 1 the back clones
	// land at x 0.48 and 10.48, the second one raised by 1, and the front ones at 20.96 and 41.44.
	for(var i=0;i<number_of_back_unit;i++)
	{

			
			
			Instantiate(back_unit, new Vector3(20.48f * i - 20, back_unit_altitude, 2f), Quaternion.identity);
			Instantiate(back_unit, new Vector3(20.48f * i - 10, back_unit_altitude+1, 3f), Quaternion.identity);
			Instantiate(front_unit, new Vector3(40.96f * i - 20, front_unit_altitude, -7), Quaternion.identity);
			Instantiate(front_unit, new Vector3(40.96f * i + 0.48f, front_unit_altitude, -7), Quaternion.identity);
		}
	}
}

/*
 * Makes a zone deadly while its linked battery switch is conductive. Each frame it calls the
 * inherited kill(). A coroutine, started after the base Start, keeps spawning short-lived
 * lightning clones at random spots above the zone.
 */
using UnityEngine;
using System.Collections;

public class WetZoneCore : KillSomeone {
	[SerializeField]
	[Tooltip("対応するバッテリースイッチオブジェクト")]
	private GameObject _battery;

	[SerializeField]
	[Tooltip("稲妻オブジェクト")]
	private GameObject[] _lightning;

	private GameObject Battery {
		get { return _battery; }
	}

	private GameObject[] Lightning {
		get { return _lightning; }
	}

	/// <summary>
	/// Looks up BatteryCore on every read, so the battery object must be assigned and carry that
	/// component.
	/// </summary>
	private bool conductive {
		get { return Battery.GetComponent<BatteryCore>().Conductive; }
	}

	protected override void Start () {
		base.Start();
		StartCoroutine(GenerateLightningCoroutine());
	}
	
	// Update is called once per frame
	void Update () {
		if(conductive){
			kill();
		}
	}

	IEnumerator GenerateLightningCoroutine(){
		while(true){
			if(conductive){
				// Picks any lightning prefab and an x offset within ±1.6 of the zone.
				int random_eff_num = Random.Range(0, Lightning.Length);
				float random_x_pos = Random.Range(-1.6f, 1.6f);
				var lightning = Instantiate(Lightning[random_eff_num],
				                            transform.position + new Vector3(random_x_pos, 0.25f),
				                            Quaternion.identity);
				// Each bolt lasts 30 frames' worth of time at the target rate, e.g. 0.5 s at 60
				// fps.
				Destroy(lightning, 30.0f / Application.targetFrameRate);
				// The next bolt comes 5 to 60 frames' worth later. While the zone is not
				// conductive, the coroutine only polls once per frame.
				yield return new WaitForSeconds(Random.Range(5.0f, 60.0f) / Application.targetFrameRate);
			}
			else {
				yield return null;
			}
		}
	}
}

/*
 * Shows a tutorial pictogram near a gimmick. The pictogram fades in while the Avenger is inside a
 * box centred on the gimmick and fades out otherwise. Other code sets IsOperated through Operated
 * and clears it through Accepted. The pictogram is spawned in Start and destroyed along with this
 * object.
 */
using UnityEngine;
using System.Collections;

public class tutorialGimmick : MonoBehaviour {

	[SerializeField]
	[Tooltip("チュートリアル用のピクトグラム")]
	private GameObject _tutorialPict;

	private GameObject TutorialPict {
		get { return _tutorialPict; }
	}

	public bool IsOperated {
		get; private set;
	}

	protected Avenger avenger;
	protected Vector3 distanceVectorAvenger{
		get {
			return (avenger.transform.position - transform.position);
		}
	}
	protected bool nearAvenger{
		get {
			// Half the totals: within 5 units in x and 1 unit in y.
			return Mathf.Abs(distanceVectorAvenger.x) < Width / 2
				&& Mathf.Abs(distanceVectorAvenger.y) < Height / 2;
		}
	}


	private GameObject pictgram;
	private float Width = 10; //ギミックの認識幅の総和
	private float Height = 2; //同高さ

	public void Operated() {
		IsOperated = true;
	}
	public void Accepted() {
		IsOperated = false;
	}


	// Use this for initialization
	void Start () {
		IsOperated = false;
		avenger = GameObject.Find("Avenger").GetComponent<Avenger>();
		pictgram = Instantiate(TutorialPict, transform.position + new Vector3(-4,4,-8),Quaternion.identity) as GameObject;
		StartCoroutine(PictgramCoroutine());
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator PictgramCoroutine(){
		float fade_rate = 0;
		while(true){
			if(nearAvenger){
				// The sound plays on a step that starts from a fade below 0.05, such as the first
				// frame of approach from fully hidden.
				if(fade_rate < 0.05f){
					GetComponent<AudioSource>().Play();
				}
				// Steps of 0.05 take a full fade 20 frames.
				fade_rate = Assets.Utility.Clamp(fade_rate + 0.05f, 0, 1);
			}
			else {
				fade_rate = Assets.Utility.Clamp(fade_rate - 0.05f, 0, 1);
			}
			Color color = pictgram.GetComponent<SpriteRenderer>().material.color;
			// Cosine easing: a fade of 0.25 gives alpha of about 0.146, and 0.5 gives 0.5.
			color.a = (1 - Mathf.Cos(fade_rate * Mathf.PI)) * 0.5f;
			pictgram.GetComponent<SpriteRenderer>().material.color = color;
			yield return null;
		}
	}

	void OnDestroy() {
		Destroy(pictgram);
	}
}

using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Ends the stage once the Avenger passes this object's x. It fades the "Dim" image to black, calls
/// Respawner.Discreation, waits for the "Text" UI to empty and then loads NextScene.
/// </summary>
public class SceneAscending : MonoBehaviour {
	GameObject avenger;
	bool darkend;
	
	[SerializeField,Tooltip("次のシーンの名前")]
	string _nextScene="sandbox";
	string NextScene
	{
		get {return _nextScene;}
	}
	
	void Start () 
	{
		avenger=GameObject.Find("Avenger");
	}
	
	void Update () {
		if(avenger.transform.position.x>this.transform.position.x && this.darkend==false)
		{
			// darkend is set inside the coroutine before its first yield, so the next Update does
			// not start a second run.
			StartCoroutine(AscendingCoroutine());
		}
	}
	
	IEnumerator AscendingCoroutine()
	{
		//暗くする
		this.darkend=true;
		var dim=GameObject.Find("Dim");
		for(int i=0;i<30;i++)
		{
			// alpha runs from 1/30 on the first frame to 30/30 on the thirtieth.
			dim.GetComponent<Image>().color=new Color(0,0,0,1.0f*(i+1)/30);
			yield return null;
		}
		
		//一体後処理
		var respawner=GameObject.Find("Respawner");
		respawner.GetComponent<Respawner>().Discreation();
		
		//セリフが終わるまで待ち
		var text=GameObject.Find("Text").GetComponent<Text>();
		while(text.text!=string.Empty){
			yield return null;
		}
		
		//体験版エンディングへの分岐
		barnchToTaikenbanEnding();
		
		//シーン遷移
		Application.LoadLevel(NextScene);
		this.darkend=false;
	}
	
	public void branching()
	{
		this._nextScene="stage5-5a";
	}
	
	void barnchToTaikenbanEnding()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so this branch needs -1 to have been
		// stored explicitly.
		if(PlayerPrefs.GetInt("clearedStage")==-1 && NextScene=="stage3-0")
		{
			this._nextScene="taikenbanEnding";
		}
	}
}

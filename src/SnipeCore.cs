using UnityEngine;
using Assets;

public class SnipeCore : MonoBehaviour {
	
	[SerializeField,Tooltip("撃ち終わった後のセリフ")]
	GameObject _endMessage;
	GameObject EndMessage{get{return _endMessage;}}
	
	[SerializeField,Tooltip("効果音")]
	AudioClip _se;
	AudioClip SE{get{return _se;}}
	
	[SerializeField,Tooltip("SE用オブジェクト")]
	protected GameObject _se_unit;
	protected GameObject SE_unit{get{return _se_unit;}}
	
	Chaser chaser;
	Gimmick gimmick;
	moving_AI lockOnEnemy;
	
	void Start () {
		gimmick=GetComponent<Gimmick>();
		chaser=GameObject.Find("Main Camera").GetComponent<Chaser>();
	}
	
	void Update () {
		if(gimmick.IsOperated){
			chaser.StartSnipe(this);
			gimmick.Accepted();
		}
	}
	
	public bool LockOn(Vector2 snipePos){
		var enemys=Utility.GetListObjectsOfType<moving_AI>();
		if(enemys.Count==0)
		{
			return false;
		}
		// Killed enemies get a huge distance so they lose to any live one; if all are killed, a
		// dead one wins the pick and is turned down below.
		var enemy=Utility.MinBy(enemys,u=>u.IsKilled?100000000.0f:((Vector2)u.transform.position - snipePos).magnitude);
		// Locks on only to a live enemy within 4.5 units of the scope point.
		if(!enemy.IsKilled && ((Vector2)enemy.transform.position - snipePos).magnitude < 4.5f)
		{
            lockOnEnemy = enemy;
            return true;
		}
		return false;
	}
	
	public Vector2 Stoke(){
		// Returns the lock-on target's position; LockOn must have succeeded first.
		return lockOnEnemy.transform.position;
	}
	
	public void Snipe()
	{
		lockOnEnemy.Liberated();
		lockOnEnemy.Killed();
		
		// The sound plays from its own object because this gimmick is destroyed right after.
		var se=Instantiate(SE_unit, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		se.GetComponent<AudioSource>().clip=SE;
		se.GetComponent<AudioSource>().Play();
		Destroy(gameObject);
		Instantiate(EndMessage,GameObject.Find("Avenger").transform.position,Quaternion.identity);
	}
}

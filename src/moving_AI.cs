/*
 * Drives a patrolling guard with three coroutines. One walks it back and forth and looks around,
 * one watches for the Avenger object and shoots it, and one plays death effects and then revives
 * or destroys the guard. The public kill methods only set IsKilled and killedState, and WaitKill
 * reacts to them. Both shooting and IsKilled pause the walking coroutines.
 */
using UnityEngine;
using System.Collections;

public class moving_AI : MonoBehaviour {

	/// <summary>
	/// Units moved per frame while walking.
	/// </summary>
	private const float MoveSpeed = 0.05f;
	/// <summary>
	/// Frame-to-frame x change needed before the animator is told the guard is moving, well below
	/// MoveSpeed.
	/// </summary>
	private const float ChangeDirectionInAnimeSpeed = 0.005f;

	[SerializeField]
	[Tooltip("往復歩行距離")]
	private float _walkDistance = 30;

	[SerializeField]
	[Tooltip("振り向く時間間隔")]
	private int _wanderingTime = 30;

	[Tooltip("見える水平距離")]
	[SerializeField]
	private float _visibilityWidth = 4;

	[Tooltip("見える垂直距離")]
	[SerializeField]
	private float _visibilityHeight = 2.5f;

	[SerializeField]
	[Tooltip("エフェクト集")]
	private GameObject[] _deadEffect;

	[SerializeField]
	[Tooltip("効果音")]
	private AudioClip _se;

	private float WalkDistance{
		get { return _walkDistance; }
	}

	private float WanderingTime{
		get { return _wanderingTime; }
	}
	private float VisibilityWidth{
		get { return _visibilityWidth; }
	}

	private float VisibilityHeight {
		get { return _visibilityHeight; }
	}

	private GameObject[] DeadEffect{
		get { return _deadEffect; }
	}
	private AudioClip SE{
		get { return _se; }
	}

	public Vector3 LookDirection{
		get; private set;
	}
	
	public bool IsKilled{
		get; private set;
	}

	private enum eKilledState{
		KnifeThrownFromLeft,
		KnifeThrownFromRight,
		KnifeAttackFromLeft,
		KnifeAttackFromRight,
		Gimmick
	}
	
	private Vector3 beforePosition;
	private bool shooting;
	/// <summary>
	/// Stays true until Liberated is called. It decides whether a finished death revives the guard
	/// or destroys it.
	/// </summary>
	private bool isImmortal;
	private eKilledState killedState;
	
	private Animator animator;
	private GameObject avenger;
	private GameObject gimmick_Light;


	// Use this for initialization
	void Start () {
		isImmortal = true;
		shooting = false;
		IsKilled = false;
		
		animator = GetComponent<Animator>();

		avenger = GameObject.Find("Avenger");
		gimmick_Light = GameObject.Find("Gimmick_Light");
		
		StartCoroutine(MoveAICoroutine());
		StartCoroutine(FindAvengerCoroutine());
		StartCoroutine(WaitKill());
	}

	/// <summary>
	/// A thrown knife kills only while the guard does not currently see the Avenger.
	/// </summary>
	public void ThrowKilled(bool fromLeft){
		if(!DoesFindAvenger()){
			IsKilled = true;
			if(fromLeft)	killedState = eKilledState.KnifeThrownFromLeft;
			else			killedState = eKilledState.KnifeThrownFromRight;
		}
	}

	public void KnifeKilled(bool fromLeft){
		IsKilled = true;
		killedState = fromLeft ? eKilledState.KnifeAttackFromLeft : eKilledState.KnifeAttackFromRight;
	}

	public void Killed(){
		IsKilled = true;
		killedState = eKilledState.Gimmick;
	}

	public void Liberated(){
		isImmortal = false;
	}

	/// <summary>
	/// Always false while the gimmick light's remainAutoPowerOnTime is positive. distanceWidth is
	/// positive only when the Avenger is ahead of the guard. For example, a guard at x 10 facing
	/// left and the Avenger at x 7 give (7 - 10) * -1 = 3, inside the default width of 4.
	/// </summary>
	private bool DoesFindAvenger(){
		if(gimmick_Light != null && gimmick_Light.GetComponent<Light>().remainAutoPowerOnTime > 0){
			return false;
		}
		
		var distanceWidth = (avenger.transform.position - transform.position).x * LookDirection.x;
		var distanceHeight = avenger.transform.position.y - transform.position.y;

		if(Assets.Utility.IsBetween(distanceWidth,  0, VisibilityWidth)
		   && Assets.Utility.IsBetween(distanceHeight, - VisibilityHeight, VisibilityHeight)){
			var aveScript = avenger.GetComponent<Avenger>();
			// A dead or hidden-attacking Avenger is never seen. Hiding on the side the guard faces
			// also hides it.
			if(!aveScript.IsDead && !aveScript.IsHiddenAttacking){
				if(LookDirection == Vector3.right){
					return aveScript.HidingState != Assets.Constants.eHideState.HideOnRight;
				}
				if(LookDirection == Vector3.left){
					return aveScript.HidingState != Assets.Constants.eHideState.HideOnLeft;
				}
				return false;
			}
		}
		return false;
	}

	private void UpdateAnimator(){
		// beforePosition was stored in Update, so dx covers the step a coroutine made this frame.
		var dx = transform.position.x - beforePosition.x;
		if(dx > ChangeDirectionInAnimeSpeed){
			animator.SetInteger("moveDirection", 1);
		}
		else if(dx < -ChangeDirectionInAnimeSpeed){
			animator.SetInteger("moveDirection", -1);
		}
		else {
			animator.SetInteger("moveDirection", 0);
		}
	
		// LookDirection is only ever left or right, so this is -1 or 1.
		animator.SetInteger("lookDirection", (int)LookDirection.x);
		animator.SetBool("shooting", shooting);
		animator.SetBool("isKilled", IsKilled);
	}
	
	void Update () {
		beforePosition = transform.position;
	}

	void LateUpdate() {
		UpdateAnimator();
	}

	// 索敵, 攻撃, AIを撃退する方法を管理する
	IEnumerator FindAvengerCoroutine(){
		while(true){
			while(!DoesFindAvenger() || IsKilled){
				yield return null;
			}
			
			shooting = true;
			yield return new WaitForSeconds(15.0f / Application.targetFrameRate);

			if(!IsKilled){
				GetComponent<AudioSource>().clip = SE;
				GetComponent<AudioSource>().Play();
				avenger.GetComponent<Avenger>().Shotten();
			}
			
			yield return new WaitForSeconds(15.0f / Application.targetFrameRate);
			shooting = false;
		}
	}
	
	/// <summary>
	/// DeadEffect needs at least eight entries. Index 0 is for knife attacks, 1 for thrown knives,
	/// 2 to 5 are chosen at random, and 7 is used only when the guard is not immortal.
	/// </summary>
	IEnumerator WaitKill(){
		while(true){
			while(!IsKilled){
				yield return null;
			}

			Quaternion quaternion;
			GameObject effect;
			switch(killedState){
			case eKilledState.KnifeAttackFromLeft:
				quaternion = Quaternion.identity;
				effect = DeadEffect[0];
				break;
			case eKilledState.KnifeAttackFromRight:
				quaternion = Quaternion.Euler(0, 180, 0);
				effect = DeadEffect[0];
				break;
			case eKilledState.KnifeThrownFromLeft:
				quaternion = Quaternion.identity;
				effect = DeadEffect[1];
				break;
			case eKilledState.KnifeThrownFromRight:
				quaternion = Quaternion.Euler(0, 180, 0);
				effect = DeadEffect[1];
				break;
			default:
				// A gimmick death gets no directional effect; eff1 stays null for it.
				quaternion = new Quaternion();
				effect = null;
				break;
			}
			var eff1 = (killedState == eKilledState.Gimmick) ? null :
				Instantiate(effect,
				            transform.position + Vector3.up * 0.5f,
				            quaternion) as GameObject;
			// Random.Range with ints excludes the maximum, so the index is 2 to 5.
			var eff2 = Instantiate(DeadEffect[2 + Random.Range(0,4)],
			                       transform.position + Vector3.up * 0.5f,
			                       Quaternion.identity) as GameObject;

			yield return new WaitForSeconds(60.0f / Application.targetFrameRate);

			var eff3 = (!isImmortal) ?
				Instantiate(DeadEffect[7],
				            transform.position + Vector3.up * 0.1f
			                   + LookDirection * 1.3f,
				            Quaternion.identity) as GameObject : null;

			yield return new WaitForSeconds(30.0f / Application.targetFrameRate);

			if(eff1 != null) Destroy(eff1);
			Destroy(eff2);

			if(eff3 != null) {
				yield return new WaitForSeconds(250.0f / Application.targetFrameRate);
				Destroy(eff3);
			}

			// An immortal guard stays dead while the Avenger is within 12 units along x, checked
			// every 120 frames' worth of time. It then stands up again.
			while(isImmortal
			   && (avenger.transform.position.x - transform.position.x < 12
			    && avenger.transform.position.x - transform.position.x > -12)){
				yield return new WaitForSeconds(120.0f / Application.targetFrameRate);
			}

			if(isImmortal){
				IsKilled = false;
			}
			else {
				Destroy(this.gameObject);
			}
			yield return null;
		}
	}

	// AIが往復歩行する
	IEnumerator MoveAICoroutine(){
		LookDirection = Vector3.left;
		Vector3 nextPoint = transform.position;
		Vector3 walkVector = WalkDistance * LookDirection;
		while(true){
			nextPoint += walkVector;
			walkVector = -walkVector;
			yield return StartCoroutine(MoveCoroutine(nextPoint));
			yield return StartCoroutine(WanderCoroutine());
		}
	}
	IEnumerator MoveCoroutine(Vector3 nextPoint){
		// Moves only along x, by at most MoveSpeed per frame, and stops within 0.003 of the
		// target. Each step waits until the guard is neither shooting nor killed.
		while((transform.position - nextPoint).magnitude > 0.003){
			var moveVector = (nextPoint - transform.position);
			LookDirection = (transform.position.x < nextPoint.x) ? Vector3.right : Vector3.left;
			transform.Translate(LookDirection * Mathf.Min(MoveSpeed, moveVector.magnitude));
			do{
				yield return null;
			} while(shooting || IsKilled);
		}
	}

	// AIがキョロキョロする
	IEnumerator WanderCoroutine(){
		// Turns three times, each after WanderingTime unpaused frames.
		for(int i = 0; i < 3; i++){
			for(int j = 0; j < WanderingTime; j++){
				do {
					yield return null;
				} while(shooting || IsKilled);
			}
				LookDirection = -LookDirection;
		}
	}
}

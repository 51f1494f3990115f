/*
 * Runs the player character from two coroutines started in Start. AvengerCoroutine reads one
 * InputController snapshot per iteration and performs at most one action, waiting on nested
 * attack, throw and gimmick coroutines so that no new input is taken until they end.
 * PhysicsCoroutine applies gravity and lands the body on the Ground layer every frame. Update
 * stores the position before movement, and LateUpdate compares against it to drive the Animator,
 * clamps x and forgets the gimmick reported through NearGimmick. A thrown knife is tracked only
 * through hasKnife, which stays false until the dropped knife is walked over; once IsDead is set,
 * the input loop ends while physics keeps running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Constants;

public class Avenger : MonoBehaviour
{
	private const float MoveSpeed = 0.1f;
	/// <summary>
	/// When set, Shotten kills only while Q is held; when cleared, every hit kills.
	/// </summary>
	[Tooltip("デバッグ機能：Qキーを押しているとき以外は死なない")]
	[SerializeField]
	private bool isDebug = true;

	/// <summary>
	/// Per-frame x change that counts as walking for the animator; one MoveSpeed step of 0.1
	/// exceeds it, so a walking frame reports a direction.
	/// </summary>
	private const float ChangeDirectionInAnimeSpeed = 0.05f;
	/// <summary>
	/// Assassinate and throw ranges are straight-line distances to the target; AllAttackHeightRange
	/// is the vertical band FindEnemy accepts above and below the avenger.
	/// </summary>
	private const float AssassinateRange = 10f;
	private const float ThrowRange = 30f;
	private const float AllAttackHeightRange = 3f;


	[Tooltip("ナイフが落ちている時の画像")]
	[SerializeField] private GameObject _knifePicture;
	private GameObject KnifePicture { get { return _knifePicture; } }

	#region SOUND

	[SerializeField, Tooltip("効果音")]
	private AudioClip[] _se;
	private AudioClip[] SE { get { return _se; } }

	#endregion

	public eHideState HidingState { get; private set; }
	private Vector3 lookDirection;

	private Vector3 beforePosition;
	public bool IsDead { get; private set; }
	private Vector3 velocityVector;
	private Gimmick nearestGimmick;

	[SerializeField]
	[Tooltip("ジャンプ力(ジャンプ初期速度)")]
	private float jumpVelocity = 0.6f;
	[Tooltip("重力加速度")]
	[SerializeField]
	private float gravitationalAcceleration = 0.03f;

	/// <summary>
	/// False from a throw until KnifeLand sees the avenger reach the dropped knife; attack and
	/// throw both require it.
	/// </summary>
	private bool hasKnife;

	private List<CoverBox> coverBoxes;

	private Animator animator;
	public bool IsAttacking { get; private set; }
	public bool IsHiddenAttacking { get; private set; }
	public bool IsThrowing { get; private set; }
	private InputController inputController;
	private float halfHeight;

	/// <summary>
	/// Gap under the collider's bottom edge: the cast starts at the centre lowered by halfHeight
	/// and hits only the Ground layer; with no ground below it reports the cast length 16384, so
	/// isJumping stays true and the landing snap never fires.
	/// </summary>
	private float distanceLand
	{
		get
		{
			Vector2 position = new Vector2(transform.position.x, transform.position.y - halfHeight);
			var hit = Physics2D.Raycast(
				position,
				Vector2.down,
				16384f,
				LayerMask.GetMask("Ground")
				);
			return hit.collider == null ? 16384f : hit.distance;
		}
	}

	/// <summary>
	/// Airborne when the gap is at least gravitationalAcceleration / 8 (0.00375 with the default
	/// 0.03) or any velocity remains; PhysicsCoroutine zeroes velocity on landing, so a grounded
	/// avenger reads false.
	/// </summary>
	private bool isJumping { get { return distanceLand >= gravitationalAcceleration / 8f || velocityVector != Vector3.zero; } }

	public void Respawn(Vector3 position)
	{
		transform.position = position;
	}

	/// <summary>
	/// Death is sticky once set; a grounded body has its velocity cleared, while an airborne one
	/// keeps falling until PhysicsCoroutine lands it.
	/// </summary>
	public void Shotten()
	{
		// An ignored hit leaves an earlier death as it is.
		var isIgnored = isDebug && !Input.GetKey(KeyCode.Q);
		IsDead = IsDead || !isIgnored;
		if (IsDead && !isJumping)
		{
			velocityVector = Vector3.zero;
		}
	}

	public void NearGimmick(Gimmick gimmick)
	{
		nearestGimmick = gimmick;
	}

	/// <summary>
	/// InputController checks this before toggling camera mode, so the toggle works only while
	/// grounded and not hiding.
	/// </summary>
	public bool AllowCameraMove()
	{
		return !isJumping && HidingState == eHideState.NotHide;
	}

	void Start()
	{
		HidingState = eHideState.NotHide;
		IsDead = false;
		IsAttacking = false;
		IsHiddenAttacking = false;
		IsThrowing = false;
		lookDirection = Vector3.right;
		velocityVector = Vector3.zero;
		hasKnife = true;
		animator = GetComponent<Animator>();
		inputController = GameObject.Find("InputController").GetComponent<InputController>();
		// Cover boxes are collected once here, so hiding only ever considers boxes that existed at
		// start.
		coverBoxes = Assets.Utility.GetListObjectsOfType<CoverBox>();
		halfHeight = GetComponent<BoxCollider2D>().size.y / 2;

		// The input loop stops on death; the physics loop never stops.
		StartCoroutine(AvengerCoroutine());
		StartCoroutine(PhysicsCoroutine());

	}

	private void UpdateAnimator()
	{
		// beforePosition was stored in Update, so this covers everything moved this frame: walking
		// right by 0.1 gives 0.1 > 0.05, so MoveDirection is 1.
		var differenceX = transform.position.x - beforePosition.x;
		int moveDirection = differenceX > ChangeDirectionInAnimeSpeed ? 1 :
			differenceX < -ChangeDirectionInAnimeSpeed ? -1 : 0;
		animator.SetInteger("MoveDirection", moveDirection);
		animator.SetInteger("HidingState", (int)HidingState);
		animator.SetBool("IsDead", IsDead);
		animator.SetBool("IsAttacking", IsAttacking);
		animator.SetBool("IsHiddenAttacking", IsHiddenAttacking);
		animator.SetBool("IsJumping", isJumping);
		animator.SetBool("IsThrowing", IsThrowing);
	}

	void Update()
	{
		beforePosition = transform.position;
	}

	void LateUpdate()
	{
		// Runs after the coroutines have moved the avenger this frame; clearing nearestGimmick
		// afterwards means Operate only sees a gimmick reported again through NearGimmick since
		// this point.
		UpdateAnimator();
		transform.position = new Vector3(
			transform.position.x.Clamp(-20f, float.MaxValue),
			transform.position.y,
			transform.position.z);

		nearestGimmick = null;
	}

	private moving_AI FindEnemy()
	{
		List<moving_AI> enemys = Assets.Utility.GetListObjectsOfType<moving_AI>();
		// Keeps living enemies on the facing side (x offset times the facing sign between 0 and
		// float.MaxValue) and within 3 units vertically; facing left with an enemy 5 units to the
		// left gives -5 × -1 = 5, which is accepted. The nearest one by horizontal distance wins,
		// or null if none qualify.
		List<moving_AI> killableEnemys = enemys.FindAll((moving_AI i) =>
		{
			float differenceX = (i.transform.position.x - transform.position.x) * lookDirection.x;
			float differenceY = i.transform.position.y - transform.position.y;
			return !i.IsKilled && differenceX.IsBetween(0f, float.MaxValue) &&
				differenceY.IsBetween(-AllAttackHeightRange, AllAttackHeightRange);
		});
		if (killableEnemys.Count == 0)
			return null;
		moving_AI nearestEnemy = killableEnemys.MinBy((moving_AI i) =>
			Mathf.Abs(i.transform.position.x - transform.position.x));
		return nearestEnemy;
	}

	IEnumerator AvengerCoroutine()
	{
		// Each iteration yields at least once, so one action is taken per frame at most.
		while (!IsDead)
		{
			var input = inputController.AvengerInput;
			//input
			if (input.Attack && hasKnife && !isJumping)//攻撃
			{
				// Waiting on the whole attack pauses movement and all other input until it ends.
				yield return StartCoroutine(KnifeAttackCoroutine());
			}
			else if (input.Jump && !isJumping)
			{
				// The jump starts at 0.6 upward and loses 0.03 per frame, so it rises for 20
				// frames, gaining 12 − 0.03 × 210 = 5.7 units.
				velocityVector = Vector3.up * jumpVelocity;
				GetComponent<AudioSource>().clip = SE[5];
				GetComponent<AudioSource>().Play();
				yield return null;

			}
			else if (input.Hide && coverBoxes.Count != 0)//隠れる
			{
				// Only the nearest box by squared distance is asked; if that one refuses, no other
				// box is tried.
				var nearestBox = coverBoxes.MinBy((CoverBox i) => (transform.position - i.transform.position).sqrMagnitude);
				CoverBox.HideInfomation info = nearestBox.GetHideInfomation(transform.position);
				if (info.Hidable)
				{
					transform.position = info.HidePosition;
					HidingState = info.HideState;
					// The avenger ends up facing away from the side of the box it hides on.
					lookDirection = HidingState == eHideState.HideOnLeft ? Vector3.right : Vector3.left;

				}
				// The hide lasts one frame: afterwards the state resets and z returns to 0, so
				// holding Hide re-enters cover on each iteration, and letting go leaves the
				// avenger at the hide position's x and y.
				yield return null;
				HidingState = eHideState.NotHide;
				transform.position = new Vector3(
					transform.position.x,
					transform.position.y,
					0f);
			}
			else if (input.Throw && hasKnife && !isJumping)//投擲
			{
				// The throw holds input for 46 frames, while the target lookup in
				// ThrowAttackActCoroutine runs alongside from the moment of the throw.
				yield return StartCoroutine(ThrowAttackCoroutine());
			}
			else
			{
				switch (input.MoveState)//移動
				{
					case InputController.AvengerInputState.eMoveState.Right:
						// Moves 0.1 per iteration (6 units per second at 60 frames) and turns to
						// face that way, even on iterations where Operate then runs.
						transform.Translate(MoveSpeed, 0f, 0f);
						lookDirection = Vector3.right;
						break;
					case InputController.AvengerInputState.eMoveState.Left:
						transform.Translate(-MoveSpeed, 0f, 0f);
						lookDirection = Vector3.left;
						break;
					case InputController.AvengerInputState.eMoveState.None:
						break;
				}
				// Operate needs the avenger grounded and a gimmick reported since the last
				// LateUpdate.
				if (input.Operate && !isJumping && nearestGimmick != null)//ギミックOn/Off
				{
					yield return StartCoroutine(GimmickOperateCoroutine());
				}
				else
				{
					yield return null;
				}
			}
		}
	}

	private IEnumerator KnifeAttackCoroutine()
	{
		IsAttacking = true;

		GetComponent<AudioSource>().clip = SE[4];
		GetComponent<AudioSource>().Play();

		// Waits 30 frames at the target rate, which is 0.5 s at the 60 set by Chaser.
		yield return new WaitForSeconds(30f / Application.targetFrameRate);
		yield return StartCoroutine(AssassinateActCoroutine());
		IsAttacking = false;
	}

	private IEnumerator AssassinateActCoroutine()
	{
		// The target is found after the wind-up. A stab lands only within 10 units and when the
		// enemy's LookDirection equals the avenger's, meaning the enemy faces away; otherwise the
		// swing ends with no effect.
		moving_AI killedEnemy = FindEnemy();
		if (killedEnemy == null)
			yield break;
		var distanceKilledEnemy = killedEnemy.transform.position - transform.position;
		if (!killedEnemy.IsKilled &&
			distanceKilledEnemy.magnitude < AssassinateRange &&
			killedEnemy.LookDirection == lookDirection)
		{
			IsHiddenAttacking = true;

			GetComponent<AudioSource>().clip = SE[0];
			GetComponent<AudioSource>().Play();

			yield return new WaitForSeconds(30f / Application.targetFrameRate);
			// Passes true when the avenger faces right.
			killedEnemy.KnifeKilled(lookDirection == Vector3.right);

			GetComponent<AudioSource>().clip = SE[1];
			GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(30f / Application.targetFrameRate);
			IsHiddenAttacking = false;
		}
	}

	private IEnumerator ThrowAttackCoroutine()
	{
		// Not awaited, so the hit check and knife drop run in parallel with the throw animation
		// below.
		StartCoroutine(ThrowAttackActCoroutine());
		IsThrowing = true;
		hasKnife = false;

		GetComponent<AudioSource>().clip = SE[3];
		GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(45f / Application.targetFrameRate);
		IsThrowing = false;
		yield return new WaitForSeconds(1f / Application.targetFrameRate);
	}

	private IEnumerator ThrowAttackActCoroutine()
	{
		moving_AI killedEnemy = FindEnemy();
		if (killedEnemy == null)
		{
			KnifeLand_NotHit();
			yield break;
		}
		var distanceKilledEnemy = killedEnemy.transform.position - transform.position;
		// Beyond 30 units the throw counts as a miss and the knife drops 12 units ahead instead.
		if (distanceKilledEnemy.magnitude < ThrowRange)
		{
			yield return new WaitForSeconds(30f / Application.targetFrameRate);

			GetComponent<AudioSource>().clip = SE[2];
			GetComponent<AudioSource>().Play();

			KnifeLand_Hit(killedEnemy);
			killedEnemy.ThrowKilled(lookDirection == Vector3.right);
		}
		else
		{
			KnifeLand_NotHit();
		}
	}

	private IEnumerator KnifeLand(Vector2 position, bool hit)
	{
		if (hit)
		{
			// A hit drops the knife at the enemy after 90 frames and a miss after 45; the knife
			// cannot be picked up before it appears.
			yield return new WaitForSeconds(90f / Application.targetFrameRate);
		}
		else
		{
			yield return new WaitForSeconds(45f / Application.targetFrameRate);
		}
		GameObject knifePicture = Instantiate(KnifePicture, position.makeVector3z(-3f), Quaternion.identity) as GameObject;
		while (true)
		{
			// Checked every frame in the XY plane only, so the knife is retaken by coming within
			// 0.5 units at any depth.
			if (((Vector2)transform.position - position).magnitude < 0.5f)
			{
				GetComponent<AudioSource>().clip = SE[6];
				GetComponent<AudioSource>().Play();
				hasKnife = true;
				Destroy(knifePicture);
				yield break;
			}
			yield return null;
		}

	}

	private void KnifeLand_Hit(moving_AI enemy)
	{
		StartCoroutine(KnifeLand((Vector2)enemy.transform.position, true));
	}

	private void KnifeLand_NotHit()
	{
		// Lands 12 units ahead, with x at least -18 and y at most 0: from x = -20 facing left, -32
		// becomes -18.
		Vector3 position = transform.position + lookDirection * 12f;	//ナイフが落下する位置
		//左右制限
		if (position.x < -18f)
		{
			position = new Vector3(-18f, position.y, position.z);
		}
		if (position.y > 0f)
		{
			position = new Vector3(position.x, 0f, position.z);
		}

		StartCoroutine(KnifeLand((Vector2)position, false));
	}

	private IEnumerator PhysicsCoroutine()//速度ベクトル変更
	{
		while (true)
		{
			// Gravity is added every frame, even when grounded; the landing check below
			// immediately cancels it.
			velocityVector += Vector3.down * gravitationalAcceleration;
			// If this frame's fall would pass below the ground, the avenger snaps down by the
			// exact gap and stops, so it never sinks through: a gap of 0.2 with velocity -0.3
			// gives -0.1, which snaps 0.2 down.
			if (distanceLand + velocityVector.y < 0f && velocityVector.y < 0f)
			{
				transform.Translate(Vector3.down * distanceLand);
				velocityVector = Vector3.zero;
			}

			transform.position += velocityVector;
			yield return null;
		}
	}

	private IEnumerator GimmickOperateCoroutine()
	{
		// Operates once; the caller's yield on this coroutine then returns control to the input
		// loop.
		nearestGimmick.Operated();
		yield break;
	}
}

/*
 * Turns raw keyboard state into per-role input for the avenger and the camera, based on one mode.
 * In chase mode the avenger gets real input and the camera follows it; in camera-move and snipe
 * modes the avenger receives an all-false snapshot and the arrows steer the camera. Y toggles
 * between chase and camera-move only when Avenger.AllowCameraMove agrees. Snipe mode is entered
 * and left only through StartSnipe, LockEnemy and EndSnipe, which Chaser calls in that order. Both
 * properties read Input on every access, so callers take one snapshot per frame.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
	public enum eInputMode
	{
		ChaseAvenger,
		CameraMoveMode,
		CameraSnipeMode,
	}
	public enum eChaserInputState
	{
		ChaseAvenger,

		CameraMoveModeMoveLeft,
		CameraMoveModeMoveRight,
		CameraMoveModeMoveUp,
		CameraMoveModeMoveDown,
		CameraMoveModeNoMove,

		CameraSnipe,
	}
	public enum eChaserSnipeState
	{
		BeforeLock,
		AfterLock,
	}

	eInputMode InputMode;
	eChaserSnipeState SnipeState;

	/// <summary>
	/// Chase mode never pans. Camera-move mode falls through to the arrow keys, and so does snipe
	/// mode before a lock. After a lock, snipe mode reports NoMove unless C is pressed.
	/// </summary>
	public eChaserInputState ChaserInput
	{
		get
		{
			switch (InputMode)
			{
				case eInputMode.ChaseAvenger:
					return eChaserInputState.ChaseAvenger;
				case eInputMode.CameraMoveMode:
					break;
				case eInputMode.CameraSnipeMode:
					// GetKeyDown makes this true only on the press frame, for every caller that
					// reads it during that frame.
					if (Input.GetKeyDown(KeyCode.C))
						return eChaserInputState.CameraSnipe;
					if (SnipeState != eChaserSnipeState.BeforeLock)
					{
						return eChaserInputState.CameraMoveModeNoMove;
					}
					break;
				default:
					return eChaserInputState.ChaseAvenger;
			}
			bool isLeft = Input.GetKey(KeyCode.LeftArrow);
			bool isRight = Input.GetKey(KeyCode.RightArrow);
			bool isUp = Input.GetKey(KeyCode.UpArrow);
			bool isDown = Input.GetKey(KeyCode.DownArrow);
			// Horizontal wins over vertical and an opposing pair cancels: Left+Right+Up gives Up,
			// and all four keys give NoMove.
			return (isLeft && !isRight) ? eChaserInputState.CameraMoveModeMoveLeft :
					(isRight && !isLeft) ? eChaserInputState.CameraMoveModeMoveRight :
					(isUp && !isDown) ? eChaserInputState.CameraMoveModeMoveUp :
					(isDown && !isUp) ? eChaserInputState.CameraMoveModeMoveDown :
					eChaserInputState.CameraMoveModeNoMove;
		}
	}


	public struct AvengerInputState
	{
		public enum eMoveState
		{
			Left,
			Right,
			None,
		}

		public readonly AvengerInputState.eMoveState MoveState;
		public readonly bool Hide;
		public readonly bool Jump;
		public readonly bool Attack;
		public readonly bool Throw;
		public readonly bool Operate;
		public AvengerInputState(eMoveState arrowState, bool hide, bool jump, bool attack, bool throwAttack, bool operate)
		{
			this.MoveState = arrowState;
			this.Hide = hide;
			this.Jump = jump;
			this.Attack = attack;
			this.Throw = throwAttack;
			this.Operate = operate;
		}
	}
	public AvengerInputState AvengerInput
	{
		get
		{
			bool isPushedLeft = Input.GetKey(KeyCode.LeftArrow);
			bool isPushedRight = Input.GetKey(KeyCode.RightArrow);
			var moveState = isPushedLeft && !isPushedRight ?
				AvengerInputState.eMoveState.Left :
				isPushedRight && !isPushedLeft ?
				AvengerInputState.eMoveState.Right :
				AvengerInputState.eMoveState.None;

			// Hide and jump act while held; attack, throw and operate fire only on the press
			// frame.
			bool isPushedHide = Input.GetKey(KeyCode.DownArrow);
			bool isPushedJump = Input.GetKey(KeyCode.UpArrow);
			bool isPushedAttack = Input.GetKeyDown(KeyCode.Z);
			bool isPushedThrow = Input.GetKeyDown(KeyCode.X);
			bool isPushedOperate = Input.GetKeyDown(KeyCode.C);

			switch (InputMode)
			{
				case eInputMode.ChaseAvenger:
					return new AvengerInputState(
						moveState,
						isPushedHide,
						isPushedJump,
						isPushedAttack,
						isPushedThrow,
						isPushedOperate);
				case eInputMode.CameraMoveMode:
				case eInputMode.CameraSnipeMode:
					// In camera modes the avenger stands still and ignores every action.
					return new AvengerInputState(AvengerInputState.eMoveState.None, false, false, false, false, false);
				default:
					return default(AvengerInputState);
			}
		}
	}

	private Avenger avenger;

	void Start()
	{
		InputMode = eInputMode.ChaseAvenger;
		avenger = GameObject.Find("Avenger").GetComponent<Avenger>();
	}

	void Update()
	{
		// Pressing Y in snipe mode changes nothing; snipes end only through EndSnipe.
		if (Input.GetKeyDown(KeyCode.Y) && avenger.AllowCameraMove())
		{
			switch (InputMode)
			{
				case eInputMode.CameraMoveMode:
					InputMode = eInputMode.ChaseAvenger;
					break;
				case eInputMode.CameraSnipeMode:
					break;
				case eInputMode.ChaseAvenger:
					InputMode = eInputMode.CameraMoveMode;
					break;
				default:
					break;
			}
		}

		// Destroys the persistent Respawner before loading the title, so the next stage's
		// Respawner becomes the live one.
		if (Input.GetKeyDown (KeyCode.F12) || Input.GetKeyDown(KeyCode.Escape)) 
		{
			GameObject respawner = GameObject.Find("Respawner");
			respawner.GetComponent<Respawner>().Discreation();
			Application.LoadLevel ("title");
		}
	}

	public void StartSnipe()
	{
		// A snipe can start only from chase mode; any other mode ignores the call.
		if (InputMode == eInputMode.ChaseAvenger)
		{
			InputMode = eInputMode.CameraSnipeMode;
			SnipeState = eChaserSnipeState.BeforeLock;
		}
		else
		{
			return;
		}
	}
	public void LockEnemy()
	{
		// Only the first lock changes state; later calls do nothing until EndSnipe resets it.
		if (SnipeState == eChaserSnipeState.BeforeLock)
		{
			SnipeState = eChaserSnipeState.AfterLock;
		}
		else
		{
			return;
		}
	}
	public void EndSnipe()
	{
		if (InputMode == eInputMode.CameraSnipeMode)
		{
			InputMode = eInputMode.ChaseAvenger;
			SnipeState = eChaserSnipeState.BeforeLock;
		}
		else
		{
			return;
		}
	}


}

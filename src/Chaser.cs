/*
 * Moves the camera every frame according to InputController.ChaserInput: it follows the avenger,
 * pans with the arrow keys, or, during a snipe begun by StartSnipe, tracks a spawned scope object.
 * Every path ends in clamp, which keeps x between -10 and 8 past the goal and y between 3 and 6.
 * Start also fixes the frame rate at 60 with vsync off, which the frame-count waits in the other
 * scripts divide by.
 */
using UnityEngine;
using System.Collections;

public class Chaser : MonoBehaviour
{

	private const float CameraMoveSpeed = 0.2f;
	private const float MinimumCameraPositionX = -10f;
	private float MaximumCameraPositionX = 600f;
	private float MinimumCameraPositionY = 3f;
	private const float MaximumCameraPositionY = 6f;


	[SerializeField, Tooltip("スコープ画像オブジェクト")]
	private GameObject _snipeScope;
	private GameObject SnipeScope { get { return _snipeScope; } }

	private InputController inputController;
	private GameObject avenger;

	void Start()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 60;

		inputController = GameObject.Find("InputController").GetComponent<InputController>();



		avenger = GameObject.Find("Avenger");
		// The scene needs an object named goal; the right bound lies 8 units past it.
		MaximumCameraPositionX = GameObject.Find("goal").transform.position.x + 8f;

	}

	void Update()
	{
		switch (inputController.ChaserInput)
		{
			case InputController.eChaserInputState.CameraMoveModeMoveLeft:
				transform.Translate(-CameraMoveSpeed, 0f, 0f);
				break;
			case InputController.eChaserInputState.CameraMoveModeMoveRight:
				transform.Translate(CameraMoveSpeed, 0f, 0f);
				break;
			case InputController.eChaserInputState.CameraMoveModeMoveUp:
				transform.Translate(0f, CameraMoveSpeed, 0f);
				break;
			case InputController.eChaserInputState.CameraMoveModeMoveDown:
				transform.Translate(0f, -CameraMoveSpeed, 0f);
				break;
			case InputController.eChaserInputState.CameraMoveModeNoMove:
				break;
			case InputController.eChaserInputState.ChaseAvenger:
                // Jumps straight to the avenger with no smoothing, keeping its own z.
                transform.position = new Vector3(
                    avenger.transform.position.x.Clamp(MinimumCameraPositionX, MaximumCameraPositionX),
                    avenger.transform.position.y.Clamp(MinimumCameraPositionY, MaximumCameraPositionY),
                    transform.position.z);
				break;
			case InputController.eChaserInputState.CameraSnipe:
				break;
			default:
				break;
		}
		clamp();
	}

	private void clamp()
	{
		transform.position = new Vector3(
			transform.position.x.Clamp(MinimumCameraPositionX, MaximumCameraPositionX),
			transform.position.y.Clamp(MinimumCameraPositionY, MaximumCameraPositionY),
			transform.position.z
			);
	}

	/// <summary>
	/// Switches input to snipe mode and then moves the camera to the scope object every frame until
	/// C is pressed. If LockOn accepts the scope position, the lock is reported and the scope is
	/// eased onto the target for 21 frames before firing. Input is returned to chase mode either
	/// way.
	/// </summary>
	private IEnumerator SnipeScopeCoroutine(SnipeCore snipeGimmick)
	{
		inputController.StartSnipe();
		GameObject snipeScope = Instantiate(SnipeScope, transform.position + new Vector3(0f, 0f, 1f), Quaternion.identity) as GameObject;
		while (inputController.ChaserInput != InputController.eChaserInputState.CameraSnipe)
		{
			transform.position = snipeScope.transform.position + new Vector3(0f, 0f, -1f);
			clamp();
			yield return null;
		}

		if (snipeGimmick.LockOn(snipeScope.transform.position))
		{
			inputController.LockEnemy();
			Vector3 vel = Vector3.zero;
			// The SmoothDamp time is (i − 6) clamped to 4..10, over 60: 10/60 s while i ≥ 16,
			// falling to 4/60 s from i = 10 down to 0, so the scope settles faster near the end.
			for (int i = 20; i >= 0; i--)
			{
				yield return null;
				snipeScope.transform.position = Vector3.SmoothDamp(snipeScope.transform.position,
					(snipeGimmick.Stoke() + Vector2.up * 0.5f).makeVector3z(transform.position.z), ref vel, (i - 6).Clamp(4, 10) / 60f);

				transform.position = snipeScope.transform.position + new Vector3(0f, 0f, -1f);
				clamp();
			}
			snipeGimmick.Snipe();
			// Holds the view on the target for 90 frames before handing control back.
			yield return new WaitForSeconds(90f / Application.targetFrameRate);
		}
		else
		{
			yield return null;
		}
		inputController.EndSnipe();

		Destroy(snipeScope);
		MinimumCameraPositionY = 3f;
	}

	public void StartSnipe(SnipeCore snipeGimmick)
	{
		StartCoroutine(SnipeScopeCoroutine(snipeGimmick));
	}
}

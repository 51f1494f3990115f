using UnityEngine;

/// <summary>
/// Moves this object by 0.2 units per frame in the direction chosen by the chaser input, then
/// clamps it to the stage bounds. The other input states leave it still.
/// </summary>
public class scope_mover : MonoBehaviour {

	private const float CameraMoveSpeed = 0.2f;
	private const float MinimumCameraPositionX = -20.0f;
	/// <summary>
	/// The default is overwritten in Start with the "goal" object's x plus 18. With the goal at
	/// 100, the object can go no further right than 118.
	/// </summary>
	private float MaximumCameraPositionX =610.0f;
	private float MinimumCameraPositionY =-1.0f;
	private const float MaximumCameraPositionY = 10.0f;

	InputController inputController;
	
	void Start () {
		inputController=GameObject.Find("InputController").GetComponent<InputController>();
		MaximumCameraPositionX=GameObject.Find("goal").transform.position.x+18.0f;
    }


	void Update () {
		switch (inputController.ChaserInput) 
		{
			case InputController.eChaserInputState.CameraMoveModeMoveLeft:
			// Translate moves along the object's own axes. Movement is per frame, so it runs
			// faster at higher frame rates: 12 units per second at 60 fps.
			this.transform.Translate(-CameraMoveSpeed, 0, 0);
			break;
		case InputController.eChaserInputState.CameraMoveModeMoveRight:
			this.transform.Translate(CameraMoveSpeed, 0, 0);
			break;
		case InputController.eChaserInputState.CameraMoveModeMoveUp:
			this.transform.Translate(0, CameraMoveSpeed, 0);
			break;
		case InputController.eChaserInputState.CameraMoveModeMoveDown:
			this.transform.Translate(0, -CameraMoveSpeed, 0);
			break;
		case InputController.eChaserInputState.CameraMoveModeNoMove:
			break;
		case InputController.eChaserInputState.ChaseAvenger:
			break;
		case InputController.eChaserInputState.CameraSnipe:
			break;
		default:
			break;
		}
		// Clamping every frame, after any move, keeps x within -20 to the goal limit and y within
		// -1 to 10.
		clamp();
	}
	
	void clamp(){
		this.transform.position=new Vector3(
				Assets.Utility.Clamp(this.transform.position.x,MinimumCameraPositionX,MaximumCameraPositionX),
				Assets.Utility.Clamp(this.transform.position.y,MinimumCameraPositionY,MaximumCameraPositionY),
				this.transform.position.z
				); 
    }
}

/*
 * Tells the Avenger whether it can hide behind this box and where to stand. GetHideInfomation
 * measures the full 3D distance. Within MaxHideDistance, it places the Avenger at the box edge
 * nearest to it, keeping the Avenger's y and adding 0.5 to the box's z. Further away, it returns
 * NotHide.
 */
using UnityEngine;
using Assets;
using Assets.Constants;

public class CoverBox : MonoBehaviour {
	
	[SerializeField,Tooltip("箱の中央から端までの距離(隠れる位置にかかわる)")]
	float _boxSize=0.66f;
	float BoxSize{get{return _boxSize;}}
	
	[SerializeField,Tooltip("隠れるコマンドの使える最大距離")]
	float _maxHideDistance=1.8f;
	float MaxHideDistance{get{return _maxHideDistance;}}
	
	/// <summary>
	/// 隠れるのに必要な情報
	/// </summary>
	public struct HideInfomation
	{
		/// <summary>
		/// 隠れる位置
		/// </summary>
		public readonly Vector3 HidePosition;
		
		/// <summary>
		/// 箱に対する隠れる位置
		/// </summary>
		public readonly eHideState HideState;
		
		/// <summary>
		/// 隠れられるか
		/// </summary>
		/// <value><c>true</c> if hidable; otherwise, <c>false</c>.</value>
		public bool Hidable{get{return HideState!=eHideState.NotHide;}}
		
		/// <summary>
		/// The struct is immutable. Hidable is derived from HideState, so a NotHide result ignores
		/// the position.
		/// </summary>
		public HideInfomation(Vector3 pos,eHideState state)
		{
			this.HidePosition=pos;
			this.HideState=state;
		}
	}
	
	
	/// <summary>
	/// Avengerの現在位置を取得して、その隠れる情報を参照します。
	/// </summary>
	/// <returns>The hide infomation.</returns>
	/// <param name="avengerPosition">Avengerの現在位置</param>
	public HideInfomation GetHideInfomation(Vector3 avengerPosition){
		
		if((avengerPosition - transform.position).magnitude < MaxHideDistance)
		{
			// An Avenger at exactly the box's x counts as being on the right. With the box at x=5
			// and the Avenger at 4.2, the hide spot is x=4.34 on the left.
			if(avengerPosition.x < transform.position.x)
				return new HideInfomation(new Vector3(transform.position.x - BoxSize,avengerPosition.y,transform.position.z + 0.5f),eHideState.HideOnLeft);
			else
				return new HideInfomation(new Vector3(transform.position.x + BoxSize,avengerPosition.y,transform.position.z + 0.5f),eHideState.HideOnRight);
		}
		else
		{
			// This is a zero vector, paired with NotHide.
			return new HideInfomation(new Vector3(){},eHideState.NotHide);
		}
	}
	
}

namespace Assets.Constants
{
	/// <summary>
	/// 箱に対してどちら側に隠れているか
	/// </summary>
	public enum eHideState
	{
		NotHide,
		HideOnLeft,
		HideOnRight,
	}
}

using UnityEngine;
using Assets;

/// <summary>
/// Base class for hazards that hit walkers and the Avenger inside an axis-aligned box centred on
/// the object. xRange and yRange are full widths, and the two flags decide which targets count.
/// Subclasses overriding Start must call base.Start so that avenger is assigned before kill runs.
/// </summary>
public abstract class KillSomeone : MonoBehaviour {
	
	GameObject avenger;
	
	[SerializeField,Tooltip("攻撃範囲(x全幅)")]
	protected float xRange;
	[SerializeField,Tooltip("攻撃範囲(y全幅)")]
	protected float yRange;
	[SerializeField,Tooltip("Avengerに攻撃するか")]
	protected bool doesKillAvenger;
	[SerializeField,Tooltip("Walkerに攻撃するか")]
	protected bool doesKillWalker;
	
	protected virtual void Start(){
		avenger=GameObject.Find("Avenger");
	}

    protected virtual bool isInAttackRange(Transform  human_transform)
    {
        // With the hazard at x=5 and xRange 2, a target counts when its x lies between 4 and 6.
        var x=transform.position.x;
        var y=transform.position.y;
        return Utility.IsBetween(human_transform.position.x,x - xRange/2.0f,x + xRange/2.0f) 
            && Utility.IsBetween(human_transform.position.y,y - yRange/2.0f,y + yRange/2.0f);
    }

    protected virtual bool isInAttackRangeAvenger(Transform t){
        return doesKillAvenger && isInAttackRange(t);
    }

    protected virtual bool isInAttackRangeWalker(Transform t){
        return doesKillWalker && isInAttackRange(t);
    }
	
	/// <summary>
	/// 自分の攻撃範囲内にWalkerが存在するか調べます。
	/// </summary>
	protected bool isKillableWalker()
    {
        // Walkers that are already killed are excluded, so this is only true when a live walker is
        // in range.
        return Utility.GetListObjectsOfType<moving_AI>().FindAll(u => isInAttackRangeWalker(u.transform) && !u.IsKilled).Count>0;
    }

    /// <summary>
    /// Walkerを殺す
    /// </summary>
    protected void kill()
    {
        // Unlike the check above, this calls Killed on every walker in range, whether already
        // killed or not. The Avenger is tested separately, so it can be hit even when no walker
        // is.
        Utility.GetListObjectsOfType<moving_AI>().FindAll(u=>isInAttackRangeWalker(u.transform)).ForEach(u=>u.Killed());
        if (isInAttackRangeAvenger(avenger.transform))
        {
            avenger.GetComponent<Avenger>().Shotten();
        }
    }
}

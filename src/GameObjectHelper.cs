/*
 * Forwards Unity's enable, disable and destroy messages to three public Action fields that other
 * code assigns. An unassigned field is skipped. A callback assigned after the object is already
 * enabled first fires on the next enable.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲームオブジェクトの有効化と無効化を通知する。
/// </summary>
public class GameObjectHelper : MonoBehaviour
{
	/// <summary>
	/// ゲームオブジェクトが有効になる時に呼ばれるデリゲート
	/// </summary>
	public Action ActiveCallback;
	/// <summary>
	/// ゲームオブジェクトが無効になる時に呼ばれるデリゲート
	/// </summary>
	public Action DisableCallback;
    /// <summary>
    /// ゲームオブジェクトが破棄される時に呼ばれるデリゲート
    /// </summary>
    public Action DestoryCallback;

	public void OnEnable()
	{
		if (ActiveCallback != null)
		{
			ActiveCallback();
		}
	}

	public void OnDisable()
	{
		if (DisableCallback != null)
		{
			DisableCallback();
		}
	}

    public void OnDestroy()
    {
        if (DestoryCallback != null)
        {
            DestoryCallback();
        }
    }
	
}

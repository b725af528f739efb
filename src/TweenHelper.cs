using UnityEngine;

/// <summary>
/// iTweenを楽に呼べるユーティリティクラス
/// </summary>
public class TweenHelper
{

	/// <summary>
	/// 指定したゲームオブジェクトをiTweenで移動させます
	/// </summary>
	/// <param name="target">対象のゲームオブジェクト</param>
	/// <param name="to">目標位置</param>
	/// <param name="time">所要時間（秒）</param>
	/// <param name="onComplete">移動完了時に呼ばれるメソッド名</param>
	/// <param name="onCompleteTarget">onCompleteで指定したメソッドが定義されているクラスがアタッチされているゲームオブジェクト。隠すと呼ばれない</param>
	/// <param name="isLocal">絶対座標か相対座標か</param>
	/// <param name="delay">遅延時間</param>
	public static void MoveTo(GameObject target, Vector3 to, float time, string onComplete = null,
			GameObject onCompleteTarget = null, bool isLocal = true, float delay = 0f)
	{
		var dictionary = new System.Collections.Hashtable();
		dictionary.Add ("time", time);
		dictionary.Add ("x", to.x);
		dictionary.Add ("y", to.y);
		dictionary.Add ("z", to.z);
		// true tweens localPosition, false the world position.
		dictionary.Add ("isLocal", isLocal);
		dictionary.Add ("delay", delay);
		if (onComplete != null) {
			// Method name sent to onCompleteTarget, or to the moved object itself when none is
			// given.
			dictionary.Add ("oncomplete", onComplete);
		}
		if (onCompleteTarget != null) {
			dictionary.Add ("oncompletetarget", onCompleteTarget);
		}
		// No easeType is passed, so iTween's default easing applies, unlike RotateTo.
		iTween.MoveTo (target, dictionary);
	}

    /// <summary>
    /// 指定したゲームオブジェクトをiTweenで回転させます
    /// </summary>
    /// <param name="target">対象のゲームオブジェクト</param>
    /// <param name="to">目標回転値</param>
    /// <param name="time">所要時間（秒）</param>
    /// <param name="isLocal">絶対座標か相対座標か</param>
    /// <param name="easeType">イージング(デフォルトはeaseInOutQuart)</param>
    /// <param name="delay">遅延時間</param>
	public static void RotateTo(GameObject target, Vector3 to, float time, bool isLocal = true, iTween.EaseType easeType = iTween.EaseType.easeInOutQuart, float delay = 0f)
    {
        // Euler angles in degrees; time and delay are in seconds.
        iTween.RotateTo(target, iTween.Hash("time", time, "easeType", easeType, "x", to.x, "y", to.y, "z", to.z, "isLocal", isLocal, "delay", delay));
    }
}

/*
 * Defines a component whose Start method performs no work.
 */
using UnityEngine;

public class FirebaseCloudMessageManager : MonoBehaviour {

	public void Start () {
    }
}

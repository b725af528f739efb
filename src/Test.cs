/*
 * Opens the webview information panel with a fixed test URL when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        com.norriria.gameworks.webview.SimpleWebview.TestWebviewInformation();
    }

    private void Update()
    {

    }

}

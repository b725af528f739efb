/*
 * Receives interstitial ad events: Show hands display off to GameAdManager, and the OnLoad,
 * OnFailToLoad, OnCancel and OnClose handlers log the event and update the loaded flag. OnLoad
 * also activates this GameObject, and cancel or close call Load again.
 */
using UnityEngine;

public class AdStirInterstitialManager : MonoBehaviour
{

    bool loaded = false;

    public void Start()
    {
        
    }

    public void Load()
    {
    }

    public void Show()
    {
        GameAdManager.Instance.ShowInterstitial();
    }

    public void OnLoad(int spot)
    {
        Debug.Log("Loaded.");
        loaded = true;
        this.gameObject.SetActive(true);
    }

    public void OnFailToLoad(int spot)
    {
        Debug.Log("Failed to load.");
        loaded = false;
    }

    public void OnCancel(int spot)
    {
        Debug.Log("Canceled.");
        loaded = false;
       
        Load();
    }

    public void OnClose(int spot)
    {
        Debug.Log("Interstitial Closed.");
        loaded = false;
       
        Load();
    }
}

/*
 * Drives a rewarded video and reports its progress through one caller-supplied callback. Show
 * stores the callback, reports STARTED, then asks GameAdManager to play the video; the success
 * path reports SUCCESS then CLOSE, and the failure path reports FAILED. Every handler checks the
 * stored callback for null, so when none was given the events are only logged.
 */
using UnityEngine;
using System;

public class AdStirMovieRewardManager : MonoBehaviour
{

    bool loaded = false;
    bool paused = false;
    bool initialized = false;
	/// <summary>
	/// Set by each Show call, replacing any earlier callback, so later handlers report to whichever
	/// callback the most recent Show stored.
	/// </summary>
	System.Action<ResponseStatus> callBack = null;

	public enum  ResponseStatus:int
	{
		SUCCESS = 0,
		FAILED = 1,
		CANCEL = 2,
		CLOSE = 3,
		LOADED = 4,
		STARTED = 5,
	}

    public void Start()
    {
       

    }

    public void Load()
    {
    }

	public void Show(System.Action<ResponseStatus> tcallback = null)
    {
		callBack = tcallback;
        OnStart(4);

        GameAdManager.Instance.ShowVideo(() =>
        {
            OnComplete(4);
            OnClose(4);
        },
        ()=> {
            OnFailToLoad(4);
        }
        );
       
    }

    public void OnLoad(int spot)
    {
        Debug.Log("Loaded.");
        
        if (callBack != null) callBack(ResponseStatus.LOADED);
    }

    public void OnStart(int spot)
    {
        Debug.Log("Started.");
        if (callBack != null) callBack(ResponseStatus.STARTED);
    }

    public void OnFailToLoad(int spot)
    {
        Debug.Log("Failed to load.");
        loaded = false;
		if (callBack != null) callBack(ResponseStatus.FAILED);
    }

    public void OnComplete(int spot)
    {
        Debug.Log("Rewarded");
        loaded = false;
		if (callBack != null)  callBack(ResponseStatus.SUCCESS);
    }

    public void OnCancel(int spot)
    {
        Debug.Log("Canceld.");
        loaded = false;
		if (callBack != null) callBack(ResponseStatus.CANCEL);
    }

    public void OnClose(int spot)
    {
        Debug.Log("Closed.");

        Load();
		if (callBack != null) callBack(ResponseStatus.CLOSE);
    }
}

/*
 * Hides its own window through UIManager once more than three seconds of game time have passed
 * since Start, and does nothing before that.
 */
using UnityEngine;
using DG.Tweening;

public class UINetworkPage : MonoBehaviour {

    float startTime;

    void OnEnable()
    {
    }

    void Update()
    {
        if (Time.time - startTime > 3)
        {
            Debug.LogError("abc");
            UIManager.HideWindow(UIManager.UINetworkPage);
        }
    }

	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}
    void OnDisable()
    {
        
    }
    public void ClickEvent()
    {

    }

	void OnDestroy () {
	    
	}
}

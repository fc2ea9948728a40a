/*
 * Fades the camera with iTween. Start adds the fade overlay and fades from 0.5. While the
 * component is enabled, DetectSample.EndGameEvent fades back to 0.5 after a 2 second delay.
 */
using UnityEngine;
using System;

public class CameraFadeIn : MonoBehaviour {
	void Start() {
		fadeIn();
	}
	
	public void OnEnable()
    {
        DetectSample.EndGameEvent += EndGameEvent;
    }

    public void OnDisable()
    {
        DetectSample.EndGameEvent -= EndGameEvent;
    }

	void OnLevelReached(object sender, LevelReachedEventArgs e)
	{
		Debug.Log(string.Format("Level {0} reached.", e.Number));
	}		
	
	void fadeIn() {
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(iTween.Hash("amount", 0.5));
	}

    void EndGameEvent(object sender, EventArgs args)
    {
        fadeOut();
    }
	
	public void fadeOut() {
		iTween.CameraFadeTo(iTween.Hash("amount", 0.5, "delay", 2));
	}
}

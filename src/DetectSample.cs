using System;
using UnityEngine;

/// <summary>
/// Watches "Player" with the view cone of "FieldOfView" and raises EndGameEvent once, the first time
/// the player is in view.
/// </summary>
public class DetectSample : MonoBehaviour
{
    public static event EventHandler EndGameEvent;

    private FieldOfView fieldOfView;
    private GameObject player;
    private bool detected;

    void Awake()
    {
        fieldOfView = GameObject.Find("FieldOfView").GetComponent<FieldOfView>();
        player = GameObject.Find("Player");
    }

    void FixedUpdate()
    {
        if (detected || !fieldOfView.IsPositionInFieldOfView(player.transform.position))
            return;

        detected = true;
        if (EndGameEvent != null)
            EndGameEvent(this, EventArgs.Empty);
    }
}

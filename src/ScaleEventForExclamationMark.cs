/*
 * Keeps an exclamation mark facing the main camera and plays a pop-up scale on request. Each
 * FixedUpdate aims the object at the camera, then tilts it -90 degrees about world x. ScaleAction
 * collapses the scale to (10,0,0), stops any running tween, and grows y and z to their targets
 * with an elastic ease. It then sets isScaleActionStop, so further calls do nothing until
 * InitScale is called from outside.
 */
using System.Collections;
using UnityEngine;

public class ScaleEventForExclamationMark : MonoBehaviour
{
    private void Awake()
    {
        iTween.Init(gameObject);
    }

    public bool isScaleActionStop;
    public float targetScaleY;
    public float targetScaleZ;

    private void FixedUpdate()
    {
        transform.LookAt(Camera.main.transform);
        transform.Rotate(Vector3.right, -90f, Space.World);
    }

    public float time = 1.0f;
    public float scaleSpeed = 3.0f;

    public void ScaleAction()
    {
        if (isScaleActionStop) return;

        InitScale();

        iTween.Stop(gameObject);

        Hashtable ScaleActionStartTable = new Hashtable();
        ScaleActionStartTable.Add("y", targetScaleY);
        ScaleActionStartTable.Add("z", targetScaleZ);
        ScaleActionStartTable.Add("time", time);
        ScaleActionStartTable.Add("speed", scaleSpeed);
        ScaleActionStartTable.Add("easetype", "easeoutelastic");

        iTween.ScaleTo(gameObject, ScaleActionStartTable);

        isScaleActionStop = true;
    }

    public void InitScale()
    {
        isScaleActionStop = false;
        transform.localScale = new Vector3(10, 0, 0);
    }
}

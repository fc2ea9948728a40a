/*
 * Slides a UI element in from just off its placed spot. Awake records the placed position and
 * shifts the element by twice its rect height, upward when animationInUp is set and downward
 * otherwise. For example, a height of 50 gives an offset of 100. One second after Start, iTween
 * moves it back. animationOut sends it to the same offset spot again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AnimationUp : MonoBehaviour
{
    float objectHeight;
    Vector3 startPosition;
    public bool animationInUp;

    void Awake()
    {
        startPosition = gameObject.transform.position;
        objectHeight = gameObject.GetComponent<RectTransform>().rect.height * 2f;

        Vector3 moveVector = startPosition;
        moveVector.y += animationInUp == true ? objectHeight : -objectHeight;

        transform.position = moveVector;
    }

    void Start()
    {

        StartCoroutine(animationStart());
    }

    IEnumerator animationStart()
    {
        yield return new WaitForSeconds(1f);
        animationIn();
    }

    public void animationIn(float time = 0.6f)
    {
      
        iTween.MoveTo(gameObject, startPosition, time);
    }

    public void animationOut(float time = 0.6f)
    {

        Vector3 moveVector = startPosition;
        moveVector.y += animationInUp == true ? objectHeight : -objectHeight;
        iTween.MoveTo(gameObject, moveVector, time);
    }

}

using UnityEngine;
using UnityEngine.UI;

public class ButtonAnimation : MonoBehaviour
{
    /// <summary>
    /// Each button keeps its own height, so it slides out to where its Awake hid it.
    /// </summary>
    float buttonHeight;
    Vector3 startPosition;
    public bool animationInLeft;

    void Awake()
    {
        startPosition = gameObject.transform.position;
        buttonHeight = gameObject.GetComponent<RectTransform>().rect.height;

        Vector3 moveVector = startPosition;
        // Shifts horizontally by the button height: left when animationInLeft is set, otherwise
        // right.
        moveVector.x += animationInLeft == true ? -buttonHeight : buttonHeight;

        transform.position = moveVector;
    }

    

    public void animationIn(float time = 0.6f)
    {
        iTween.MoveTo(gameObject, startPosition, time);
    }

    public void animationOut(float time = 0.6f)
    {
        Vector3 moveVector = startPosition;
        moveVector.x += animationInLeft == true ? -buttonHeight : buttonHeight;
        iTween.MoveTo(gameObject, moveVector, time);
    }

}

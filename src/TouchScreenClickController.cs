/*
 * On each press, converts the pointer's screen position into the canvas's local space, moves this
 * object to that point in world space and fires the TapClick animator trigger.
 */
using UnityEngine;

public class TouchScreenClickController : MonoBehaviour {
    [SerializeField] private Canvas myCanvas;

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown (0)) {
            Vector2 touchPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out touchPoint);
            transform.position = myCanvas.transform.TransformPoint (touchPoint);
            gameObject.GetComponent<Animator>().SetTrigger("TapClick");
        }
    }
}

/*
 * Shared pointer state for the menu screens. Each screen calls ButtonPick with mode 0 in Update
 * and mode 1 in LateUpdate, then reads the static button and butt fields and clears them after
 * acting. Because the state is static, it is shared by every caller and across scenes.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
    /// <summary>
    /// Click marks a press in progress. butt is the release flag that callers test together with
    /// the collider name in button.
    /// </summary>
    public static int Click, butt;
    public static string button = null;
    public static float x, y, x1, y1;
    /// <summary>
    /// Awake sets this to false, so the mouse path runs unless something sets it afterwards.
    /// </summary>
    public static bool TouchPad;

    private void Awake()
    {
        TouchPad = false;
    }

    /// <summary>
    /// A press sets Click to 1. The first frame without a press after that sets butt to 1, so
    /// buttons fire on release. The next idle frame clears button and butt. With a mouse, any mode
    /// other than 0 only refreshes x and y.
    /// </summary>
    public static void ButtonPick(Camera GUICam, int mode)
    {
        if (TouchPad)
        {
            if (mode == 0)
            {
                // With no touches this loop does not run and nothing resets, so a release is seen
                // only in a frame where a touch reports Ended or Canceled. When there are several
                // touches, each one updates the same fields in turn.
                foreach (Touch touch in Input.touches)
                {
                    if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                    {
                        RaycastHit hit;
                        Ray ray = GUICam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, -100));
                        Physics.Raycast(ray, out hit);
                        if (hit.collider != null)
                        {
                            x = hit.point.x;
                            y = hit.point.y;
                            // button holds the hit collider's GameObject name, which screens
                            // compare with names such as play_bt.
                            button = hit.collider.name;
                            if (Click == 0)
                            {
                                Click = 1;
                            }
                        }
                    }
                    else if (Click == 1)
                    {
                        butt = 1;
                        Click = 0;
                    }
                    else
                    {
                        button = null;
                        butt = 0;
                    }
                }
            }
            else
            {

            }
        }
        else
        {
            if (mode == 0)
            {
                // A miss while the button is held leaves button and Click unchanged, so the last
                // name hit stays until release.
                if (Input.GetMouseButton(0))
                {
                    RaycastHit hit;
                    Ray ray = GUICam.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                    Physics.Raycast(ray, out hit);
                    if (hit.collider != null)
                    {
                        x = hit.point.x;
                        y = hit.point.y;
                        // x1 and y1 are the hit collider's own position, while x and y are the hit
                        // point on it.
                        x1 = hit.collider.transform.position.x;
                        y1 = hit.collider.transform.position.y;
                        button = hit.collider.name;
                        if (Click == 0)
                        {
                            Click = 1;
                        }
                    }
                }
                else if (Click == 1)
                {
                    butt = 1;
                    Click = 0;
                }
                else
                {
                    button = null;
                    butt = 0;
                }
            }
            else
            {
                RaycastHit hit;
                Ray ray = GUICam.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));
                Physics.Raycast(ray, out hit);
                x = hit.point.x;
                y = hit.point.y;
            }
        }
    }

}

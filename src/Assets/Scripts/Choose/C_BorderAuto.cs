/*
 * Moves the object in Awake to an edge, a corner or the centre line of the main camera's view,
 * picked by my_position, keeping its z. Columns use the screen's right edge converted to world x,
 * or its negation for the left. Rows use the world y of screen row 0, which is the bottom edge, or
 * its negation for the top. Middle rows keep the object's current y.
 */
using UnityEngine;

public class C_BorderAuto : MonoBehaviour {
    public TextAnchor my_position;

    void Awake() {
        switch(my_position) {
            case TextAnchor.UpperLeft:
                // Negating the right and bottom edges matches the left and top edges only when the
                // view is centred on world 0.
                transform.position = new Vector3(-Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, -Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).y, transform.position.z);
            break;
            case TextAnchor.UpperCenter:
                transform.position = new Vector3(0, -Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).y, transform.position.z);
            break;
            case TextAnchor.UpperRight:
                transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, -Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).y, transform.position.z);
            break;
            case TextAnchor.MiddleLeft:
                // Unlike the other left cases, this one converts the screen's left edge directly.
                transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Vector3.zero).x, transform.position.y, transform.position.z);
            break;
            case TextAnchor.MiddleCenter:
                // Centre column is fixed at world x 0, not at the camera's x.
                transform.position = new Vector3(0, transform.position.y, transform.position.z);
            break;
            case TextAnchor.MiddleRight:
                transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, transform.position.y, transform.position.z);
            break;
            case TextAnchor.LowerLeft:
                transform.position = new Vector3(-Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).y, transform.position.z);
            break;
            case TextAnchor.LowerCenter:
                transform.position = new Vector3(0, Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).y, transform.position.z);
            break;
            case TextAnchor.LowerRight:
                transform.position = new Vector3(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, Camera.main.ScreenToWorldPoint(new Vector3(Screen.height, 0, 0)).y, transform.position.z);
            break;
            default:
                // Any other anchor places the object at the world origin, z included.
                transform.position = Vector3.zero;
            break;
        }
    }
}

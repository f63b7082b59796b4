/*
 * Pins this object to the middle of the UI camera's left or right edge at startup, 100 units in
 * front of the camera.
 */
using UnityEngine ;

[System.Serializable]
public class Camarafit : MonoBehaviour
{
    public Camera UIcamera;
    public bool right;
    public void Start ()
    {
        if (right)
            transform.position = UIcamera.ScreenToWorldPoint(new Vector3(UIcamera.pixelWidth, UIcamera.pixelHeight * 0.5f, 100));
        else
            transform.position = UIcamera.ScreenToWorldPoint(new Vector3(0, UIcamera.pixelHeight * 0.5f, 100));
    }
    public void Update ()
    {
    }
}

/*
 * An empty component with no fields or methods; adding it to an object does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ShowFps : MonoBehaviour
{
}

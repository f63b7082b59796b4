using UnityEngine;

/// <summary>The lobby's chat window. LanControl holds one and calls nothing on it.</summary>
[System.Serializable]
public class Chat : MonoBehaviour
{
}

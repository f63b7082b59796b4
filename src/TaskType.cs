/// <summary>
/// Enumerates task kinds, kills and Collect, plus an Empty member, serializable.
/// </summary>
[System.Serializable]
public enum TaskType {

    kills,
    Collect,
    Empty
}

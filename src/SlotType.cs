/// <summary>
/// Enumerates equipment slot kinds plus an Empty member, serializable for Unity.
/// </summary>
[System.Serializable]
public enum SlotType {
    Hand,
    Chest,
    Wrist,
    Helmet,
    Expendable,
    Empty
}

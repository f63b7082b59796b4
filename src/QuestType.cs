/// <summary>
/// Enumerates four quest categories, serializable so Unity can persist chosen values.
/// </summary>
[System.Serializable]
public enum QuestType {

    monster,
    boss,
    Collect,
    Dialogue,
	
	
}

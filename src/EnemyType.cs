/// <summary>
/// Enumerates four enemy categories, serializable so Unity can store chosen values.
/// </summary>
[System.Serializable]
public enum EnemyType {
    Xiaobing,
    Pet,
    Boss,
    BigBoss
}

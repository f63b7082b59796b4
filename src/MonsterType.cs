/// <summary>
/// Lists monster kinds plus an Empty member, serializable for Unity storage.
/// </summary>
[System.Serializable]
public enum MonsterType {
    ZombieA,
    ZombieB,
    BossA,
    BossB,
    BossC,
    Empty
}

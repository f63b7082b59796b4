/// <summary>
/// Enumerates four weapon kinds plus an Empty member, serializable for Unity.
/// </summary>
[System.Serializable]
public enum WeaponType {

    jiandun,
    shuangdao,
    dajian,
    hammer,
    Empty
}

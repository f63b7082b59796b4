/// <summary>
/// Enumerates pickup kinds, from health and money through potions and items.
/// </summary>
[System.Serializable]
public enum PickupType {

    Health,
    Money,
    MinorHealthPotion,
    HealthPotion,
    RagePotion,
    ManaPotion,
    BloodStone,
    TransferRoll,
    equit
}

/// <summary>
/// Kinds of falling item; Program builds one prefab per value.
/// </summary>
public enum BrickItemType
{
    Coin,
    Expand,
    Collapse,
    Life,
    Rocket,
    X3,
    BulletFire,
    ProtectedShield
}

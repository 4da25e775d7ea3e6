/// <summary>
/// A weapon's lock flag (Weapon.locked) and the state of the lock toggle in the detail view; a
/// locked weapon can't be sold or fed to another.
/// </summary>
public enum LOCK_STATE
{
    UNLOCK = 0,     // 未锁定
    LOCK = 1,       // 锁定
}

namespace Welnolor.Stars
{
    /// <summary>
    /// A ship with several turrets, each with its own weapon.
    /// </summary>
    public interface IMutiWeapon
    {
        ShipTurret[] GetTurrets();

        void SetTWeapon(int index, ItemType weapon);
    }
}

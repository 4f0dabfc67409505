namespace Welnolor.Stars
{
    /// <summary>
    /// An item with a reload or cooldown; Spaceship.ReloadItem feeds it frame time until
    /// GetReloading turns false.
    /// </summary>
    public interface IReloadable
    {
        bool GetReloading();

        void OnReload(float amount);
    }
}

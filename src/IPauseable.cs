namespace Welnolor.Stars
{
    /// <summary>
    /// Registered with PauseManager; OnPause stops the object's routines and OnContinue restarts
    /// them.
    /// </summary>
    public interface IPauseable
    {
        void OnPause();

        void OnContinue();
    }
}

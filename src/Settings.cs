/*
 * Static volume values, loaded from PlayerPrefs and applied to the mixer by StaticLoader.
 */
namespace Welnolor.Stars
{
    public class Settings
    {
        public static float volume_music;
        public static float volume_effect;

    }
}

/*
 * Gives a namespace-scoped PlayerPrefs with the same static call names as UnityEngine.PlayerPrefs,
 * but each getter requires a default. Ints and floats pass straight through, and bools are kept as
 * the ints 1 and 0 under the same key.
 */
namespace UitlPlayerPrefabs
{
    /// <summary>
    /// UnityEngine.PlayerPrefs with defaults, and bools stored as 1 or 0.
    /// </summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            UnityEngine.PlayerPrefs.SetFloat(key, value);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            // Only a stored 1 reads as true, so a key holding 2 gives false; a missing key returns
            // the default, turned into 1 or 0 and back.
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}

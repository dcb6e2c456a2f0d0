/*
 * Looks up Unity quality levels by name and applies them, with -1 passed from the lookup to the
 * setter to mean the name was not found.
 */
using UnityEngine;

namespace Briveria.Platform
{
    public static class QualitySettingsUtils
    {
        public static int GetQualityLevelByName(string name)
        {
            var names = QualitySettings.names;

            // Exact, case-sensitive match where the first matching index wins; for example, names
            // {Low, High} and "High" give 1.
            for (var i = 0; i < names.Length; i++)
            {
                if (names[i] == name)
                    return i;
            }

            Debug.LogError("Did not find quality level with name " + name);
            return -1;
        }

        public static bool SetQualityLevelByName(string name)
        {
            var level = GetQualityLevelByName(name);

            if(level == -1)
                return false;

            QualitySettings.SetQualityLevel(level);
            return true;
        }
    }
}

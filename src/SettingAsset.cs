using UnityEngine;

namespace TORVILOR
{
    /// <summary>
    /// The game's settings: the language of its texts, sounds and pictures, by default the phone's.
    /// </summary>
    public class SettingAsset
    {
        public SystemLanguage Language = Application.systemLanguage;
    }
}

namespace TORVILOR
{
    /// <summary>
    /// Reads the game's settings; the game ships none of its own, so they are the defaults.
    /// </summary>
    public class SettingReader : IScriptableObjectReader<SettingReader, SettingAsset>
    {
        protected override SettingAsset Read()
        {
            return new SettingAsset();
        }
    }
}

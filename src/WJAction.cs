/// <summary>
/// The actions that WJUtils.CallAction_Void asks the phone's native side to run.
/// </summary>
public enum WJAction
{
    /// <summary>
    /// The Android back key on the home page: the native side handles it (the app is not left by
    /// the game).
    /// </summary>
    DisableAndroidBack
}

namespace TORVILOR
{
    /// <summary>
    /// Reads a settings asset once, through its reader TReader, and hands the same asset to every
    /// caller after that.
    /// </summary>
    public abstract class IScriptableObjectReader<TReader, TAsset>
        where TReader : IScriptableObjectReader<TReader, TAsset>, new()
        where TAsset : class
    {
        private static TAsset msAsset;

        public static TAsset ScriptableObject
        {
            get
            {
                if (msAsset == null)
                {
                    msAsset = new TReader().Read();
                }
                return msAsset;
            }
        }

        protected abstract TAsset Read();
    }
}

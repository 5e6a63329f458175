namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video capture mode.
    /// </summary>
    public enum VideoCaptureMode
    {
        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// File
        /// </summary>
        File = 0,

        /// <summary>
        /// Stream
        /// </summary>
        Stream = 1
    }
}

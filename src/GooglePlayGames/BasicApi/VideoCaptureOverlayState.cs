 namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video capture overlay state.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Shown
        /// </summary>
        Shown = 1,

        /// <summary>
        /// Started
        /// </summary>
        Started = 2,

        /// <summary>
        /// Stopped
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// Dismissed
        /// </summary>
        Dismissed = 4
    }
}

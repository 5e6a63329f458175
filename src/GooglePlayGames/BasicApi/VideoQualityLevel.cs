namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video quality level.
    /// </summary>
    public enum VideoQualityLevel
    {
        // ReSharper disable once InconsistentNaming
        /// <summary>
        /// Unknown video quality level.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// SD video quality.
        /// </summary>
        SD = 0,

        /// <summary>
        /// HD video quality.
        /// </summary>
        HD = 1,

        /// <summary>
        /// XHD video quality.
        /// </summary>
        XHD = 2,

        /// <summary>
        /// FullHD video quality.
        /// </summary>
        FullHD = 3
    }
}

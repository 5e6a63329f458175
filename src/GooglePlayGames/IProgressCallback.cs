// Defines an internal callback used to indicate an event progressed.

namespace GooglePlayGames
{
    using System;

    /// <summary>
    /// Deletegate used to indicate that an event has progressed.
    /// </summary>
    /// <param name="id">The identifier for the event.</param>
    /// <param name="progress">The amount of the event that has been completed.</param>
    /// <param name="callback">The optional callback to invoke on failure.</param>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

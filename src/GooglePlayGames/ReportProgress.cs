/*
 * Callback shape for reporting a double progress value for an id, with a bool delivered to the
 * supplied callback.
 */
using System;

namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}

/*
 * Two service contracts: IOGAnalytics covers a logging switch, session start, custom dimensions,
 * events, one-time events and screens, and IOGDatastore covers typed models with saving to,
 * reading from and deleting on disk, plus a gameDb accessor.
 */
using UnityEngine;
using System.Collections.Generic;

#region IOGAnalytics define

public interface IOGAnalytics
{
    void EnableLogging(bool enableLogging = true);
    void InitLocalytics(string localyticsIOSAppKey);
    void SetCustomDimension(int dimension, string value);
    void StartSession();
    void TagEvent(string eventName, Dictionary<string, string> customAttributes = null,
    bool includeBasicAttributes = true);
    /// <summary>
    /// Takes an optional unique value alongside the event name; Seat calls this form with a
    /// stringified highscore interval.
    /// </summary>
    void TagEventOnlyOnce(string eventName, string eventUniqueValue = null,
    Dictionary<string, string> extraAttributes = null, bool includeBasicAttributes = true);
    void TagScreen(string screenName);
}

#endregion

#region IOGDatastore define

public interface IOGDatastore
{
    GameDb gameDb
    {
        get;
    }

    /// <summary>
    /// Returns object rather than T, so callers must cast the result.
    /// </summary>
    object GetModel<T>() where T : class, new();
    void SaveAllModelsToDisk(bool useCoroutine = true);

    void DeleteModelFromDisk<T>()
        where T : class;

    void DeleteAllModelsFromDisk();

    string ReadModelFromDiskAsXmlString<T>() where T : class;

    string ReadAllModelsFromDiskAsXmlString();

    void EnableLogging(bool enableLogging);
}

#endregion

/*
 * Tracks app usage in a persisted AnalyticsDb model and tags analytics events carrying player,
 * usage and game attributes. Awake loads the model from the datastore singleton and updates day
 * counters. Callers then run InitLocalytics, an optional SetCustomDimension and StartSession, in
 * that order. Update adds active time while the app is not paused and tags a time event when the
 * intervaled minute count passes the last tagged value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OGAnalytics : Singleton<OGAnalytics>, IOGAnalytics {
    public AnalyticsDb db { get; private set; }
    private bool isAppPaused;
    private bool enableLogging;
    private bool isLocalyticsEnabled;
    private bool isFlurryEnabled;
    private bool localyticsStartedSession;
    private int lastUpdatedAppActive;
    private const string OnlyOnceSuffix = " (once)";
    private const string EventAppTime = "Minutes Spent";

    private void Awake() {
        this.db = Singleton<OGDatastore>.Instance.GetModel<AnalyticsDb>() as AnalyticsDb;

        // Only dates are compared, so this counts whole UTC calendar days: first active at 23:59
        // yesterday gives 1 today. A first-active date later than today gives a negative value,
        // which is clamped to zero.
        TimeSpan timeSpanSinceFirstActive = DateTime.UtcNow.Date - this.db.dateTimeFirstActive.Date;
        this.db.usageAttributes.daysSinceFirstActive = timeSpanSinceFirstActive.Days;
        if (this.db.usageAttributes.daysSinceFirstActive < 0) this.db.usageAttributes.daysSinceFirstActive = 0;

        // Counts each UTC day once: the first Awake on a new day increments daysActive and stores
        // today, so later launches that day skip this.
        if (DateTime.UtcNow.Date > this.db.dateTimeLastActive.Date) {
            this.db.usageAttributes.daysActive++;
            this.db.dateTimeLastActive = DateTime.UtcNow.Date;
        }

        // Seeding the baseline with the loaded value keeps Update from tagging at once for minutes
        // accumulated in earlier runs.
        this.lastUpdatedAppActive = this.db.usageAttributes.minutesSpentIntervaled();
    }

    public void EnableLogging(bool enableLogging = true) {
        this.enableLogging = enableLogging;
    }
    public void InitLocalytics(string localyticsIOSAppKey) {
        if (this.enableLogging) Debug.Log("OGAnalytics.InitLocalytics() :: localyticsIOSAppKey = " + localyticsIOSAppKey);

        this.isLocalyticsEnabled = true;
    }
    /// <summary>
    /// Checks and records in one step. Ids are stored wrapped in angle brackets with a trailing
    /// comma, e.g. "&lt;Rated Us_3&gt;,", so "Rated Us_3" cannot match inside "&lt;Rated
    /// Us_33&gt;". The first call returns true, and any later call with the same id returns false.
    /// </summary>
    private bool IsUniqueEventId(string uniqueEventId) {
        if (!this.db.uniqueEventIds.Contains("<" + uniqueEventId + ">")) {
            this.db.uniqueEventIds += "<" + uniqueEventId + ">,";
            return true;
        }

        return false;
    }
    private void OnApplicationPause(bool pauseStatus) {
        this.isAppPaused = pauseStatus;
    }
    /// <summary>
    /// Only enforces call order: with the Localytics flag set, a call after StartSession logs an
    /// error and returns.
    /// </summary>
    public void SetCustomDimension(int dimension, string value) {
        if(this.isLocalyticsEnabled) {
            if(this.localyticsStartedSession) {
                Debug.LogError("Failed to SetCustomDimension. SetCustomDimension must be called after init and before startSession!");
                return;
            }
        }
    }
    public void StartSession() {
        if (this.enableLogging) Debug.Log("OGAnalytics.StartSession()");

        if (this.isLocalyticsEnabled) {
            this.localyticsStartedSession = true;
        }
    }
    /// <summary>
    /// Logs and returns at once when neither provider flag is set. Otherwise it merges the player,
    /// usage and game objects, converted to string dictionaries, unless they are excluded.
    /// customAttributes is then merged on top.
    /// </summary>
    public void TagEvent(string eventName, Dictionary<string,string> customAttributes = null, bool includeBasicAttributes = true) {
        if(!this.isLocalyticsEnabled && !this.isFlurryEnabled) {
            Debug.LogError("Init either Localytics or Flurry first before using.");
            return;
        }

        if(this.isLocalyticsEnabled) {
            Dictionary<string, string> eventAttributeDict = new Dictionary<string, string>();

            if(includeBasicAttributes) {
                eventAttributeDict = OGUtil.MergeDictionaries<Dictionary<string,string>,string,string>(
                    OGUtil.ConvertObjectToDictionary(this.db.playerAttributes),
                    new IDictionary<string,string>[] {
                        OGUtil.ConvertObjectToDictionary(this.db.usageAttributes),
                        OGUtil.ConvertObjectToDictionary(this.db.gameAttributes),
                    }
                );
            }

            if(customAttributes != null) {
                eventAttributeDict = OGUtil.MergeDictionaries<Dictionary<string, string>, string, string>(
                    eventAttributeDict,
                    new IDictionary<string, string>[] {
                        customAttributes
                    }
                );
            }

            // The count includes every basic attribute, so a few custom attributes can push the
            // total past the limit. This only logs.
            if(eventAttributeDict.Count > 50) {
                Debug.LogError("Total Attributes > 50! For Localytics, an Event cannot contain more than 50 Attributes, otherwise event will NOT be sent.");
            }
        }

        if(Debug.isDebugBuild) {
            Dictionary<string, string> eventAttributeDict = new Dictionary<string, string>();

            // For debugging purpose
            if (includeBasicAttributes) {
                eventAttributeDict = OGUtil.MergeDictionaries<Dictionary<string, string>, string, string>(
                    OGUtil.ConvertObjectToDictionary(this.db.playerAttributes),
                    new IDictionary<string, string>[] {
                        OGUtil.ConvertObjectToDictionary(this.db.usageAttributes),
                        OGUtil.ConvertObjectToDictionary(this.db.gameAttributes),
                    }
                );
            }

            if(customAttributes != null) {
                eventAttributeDict = OGUtil.MergeDictionaries<Dictionary<string,string>,string,string>(
                    eventAttributeDict,
                    new IDictionary<string,string>[]{
                        customAttributes
                    }
                );
            }

            if (this.enableLogging) Debug.LogFormat("OGAnalytics.TagEvent() :: event=[ {0} ], customAttributes=\n{1}\n", eventName, OGUtil.ConvertDictionaryToString(eventAttributeDict, false));
        }
    }
    /// <summary>
    /// The provider check runs before IsUniqueEventId, so no id is used up before init. A null
    /// unique value concatenates as empty, so "Result Shared" with no value gives the id "Result
    /// Shared_" and is tagged only once.
    /// </summary>
    public void TagEventOnlyOnce(string eventName, string eventUniqueValue = null, Dictionary<string,string> extraAttributes = null, bool includeBasicAttributes = true) {
        if(!this.isLocalyticsEnabled && !this.isFlurryEnabled) {
            Debug.LogError("Init either Localytics or Flurry first before using.");
            return;
        }

        string eventId = eventName + "_" + eventUniqueValue;

        if (this.IsUniqueEventId(eventId)) {
            this.TagEvent(eventName + OGAnalytics.OnlyOnceSuffix, extraAttributes, includeBasicAttributes);
        } else {
            if (this.enableLogging) Debug.LogFormat("OGAnalytics.TagEventOnlyOnce() :: Tag not performed - Event has been tagged before: event=[ {0} ], eventId=[ {1} ]", eventName, eventId);
        }
    }
    public void TagScreen(string screenName) {
    }
    private void Update() {
        if (!this.isAppPaused) {
            // Unscaled delta time counts real seconds even when Time.timeScale changes. The minute
            // count is floored, so 125.4 seconds gives 2.
            this.db.secondsAppActive += Time.unscaledDeltaTime;
            this.db.usageAttributes.minutesSpent = Mathf.FloorToInt(this.db.secondsAppActive / 60f);
            this.db.customDimension.minutesSpent = this.db.usageAttributes.minutesSpent;

            // The baseline moves only when a provider flag is set, so minutes passed before init
            // still trigger one tag once a provider is enabled.
            if (this.db.usageAttributes.minutesSpentIntervaled() > this.lastUpdatedAppActive) {
                if (this.isLocalyticsEnabled || this.isFlurryEnabled) {
                    this.TagEvent(OGAnalytics.EventAppTime, null, true);
                    this.lastUpdatedAppActive = this.db.usageAttributes.minutesSpentIntervaled();
                }
            }
        }
    }
}

/*
 * Static holders for the shared game and analytics databases; Seat writes OG.analyticsDb fields
 * directly.
 */
using UnityEngine;

public static class OG
{
    public static GameDb db;
    public static AnalyticsDb analyticsDb;
}

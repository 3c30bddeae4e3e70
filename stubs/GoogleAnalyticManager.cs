// Stand-in for the analytics service behind GoogleAnalyticManager: sends nothing, logs each event.
using UnityEngine;

public class GoogleAnalyticManager
{
    public static readonly GoogleAnalyticManager Instance = new GoogleAnalyticManager();

    public void ReportEvent(string category, string action) => Debug.Log($"Analytics: {category} / {action}");
}

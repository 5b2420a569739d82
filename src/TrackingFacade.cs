using UnityEngine;

/// <summary>
/// Analytics: each metric and progress step is logged (no analytics service is rebuilt here).
/// </summary>
public class TrackingFacade : MonoBehaviour
{
	private void Awake()
	{
		Facades<TrackingFacade>.Instance = this;
	}

	public void LogMetric(string metricName, string category, bool timed)
	{
		Debug.Log("Metric " + category + "/" + metricName + (timed ? " (timed)" : ""));
	}

	public void LogProgress(string step)
	{
		Debug.Log("Progress " + step);
	}
}

/*
 * Offers one shared instance, built when the type loads, with an init method and LogEvent
 * overloads that take an event name plus optionally one named int, long, double or string value.
 */
using UnityEngine;

public class AnalyticsEvents
{
	public static AnalyticsEvents Instance = new AnalyticsEvents();

    private AnalyticsEvents()
    {
    }

    public void init()
    {
    }

    public void LogEvent(string name)
    {

    }
    public void LogEvent(string name, string parameterName, int parameterValue)
    {
    }
    public void LogEvent(string name, string parameterName, long parameterValue)
    {
    }
    public void LogEvent(string name, string parameterName, double parameterValue)
    {
    }
    public void LogEvent(string name, string parameterName, string parameterValue)
    {
    }
}

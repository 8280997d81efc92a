/*
 * Declares enums for log verbosity, user gender, event recording results and app build type, each
 * with explicit integer values.
 */
using ChartboostSDK.MiniJSON;
using UnityEngine;
using ChartboostSDK;








namespace Analytics
{
    public enum LogLevel{None = 0,CriticalOnly = 1,Debug = 2,All = 3}
	public enum UserGender{None = 0,Male = 1,Female = 2}

    public enum EventRecordStatus{Failed = 0,Recorded = 1,UniqueCountExceeded = 2,ParamsCountExceeded = 3,LogCountExceeded = 4,LoggingDelayed = 5}
}

/// <summary>
/// AppType sits outside the Analytics namespace, so it needs no using directive.
/// </summary>
public enum AppType {
		GooglePlay_iOsFree = 0, 
		Amazon_iOsFull = 1
}

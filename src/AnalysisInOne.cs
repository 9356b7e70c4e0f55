using UnityEngine;
using System;
using System.Collections.Generic;

public class AnalysisInOne : MonoBehaviour 
{


	public static event Action<string,List<Parameter>> OnLogEvent;

    public class Parameter
    {
        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }
    };

	/// <summary>
	/// Logs the event.
	/// </summary>
	/// <param name="theEventName">Event name.</param>
	/// <param name="theParameters">要传递的参数列表, 最多十个.</param>
	public static void LogEvent( string theEventName ,List<Parameter> theParameters )
	{
		#if UNITY_ANDROID
		#elif UNITY_WP8
		#else
		print("LogEvent EventName:"+theEventName+", Has"+theParameters.Count+" parameters;");
		#endif
	}


	public static void LogEvent(string theEventName)
	{
		#if UNITY_ANDROID
		#elif UNITY_WP8
		#else
		print("LogEvent EventName:"+theEventName+", Has"+0+" parameters;");
		#endif
	}

    public static void LogEvent(string theEventName, Parameter thePara)
    {
		#if UNITY_ANDROID
		#elif UNITY_WP8
		#else
        print("LogEvent EventName:" + theEventName + ", Has" + 1 + " parameters;");
		#endif
    }

    public static void LogEvent(string theEventName, Parameter theParaA,Parameter theParaB)
    {
		#if UNITY_ANDROID
		#elif UNITY_WP8
		#else
		print("LogEvent EventName:" + theEventName + ", Has" + 2 + " parameters;");
		#endif
    }

    public static void LogEvent(string theEventName, Parameter[] theParaArray)
    {
		#if UNITY_ANDROID
		#elif UNITY_WP8
		#else
		print ("LogEvent EventName:" + theEventName + ", Has" + theParaArray.Length + " parameters;");
		#endif
    }

    private static void LogEvent(string theEventName,string theParaName,string theParaValue)
    {
	#if UNITY_ANDROID
	#elif UNITY_WP8
	#else
        print("LogEvent EventName:" + theEventName + ", Has a parameter;");
	#endif
    }
    
    
}

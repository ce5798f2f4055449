/*
 * Each time it is enabled, sends a custom analytics event called eventName with the seconds since
 * startup.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class analytics : MonoBehaviour {
	public string eventName;
	void OnEnable(){
		Analytics.CustomEvent (eventName, new Dictionary<string, object>
		{
			{ "TimeFromStart", Time.time },
		});
	}
}

// Stand-ins for the app's outside services: PushNotificationsUtilities (the push-notification
// service's user groups) and GoogleScript (the analytics page views). They record and log what they
// are given and reach no service. Stand-ins written from the app's callers, not the services' code.
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationsUtilities
{
	static PushNotificationsUtilities instance;

	public static PushNotificationsUtilities Instance
	{
		get
		{
			if (instance == null)
				instance = new PushNotificationsUtilities();
			return instance;
		}
	}

	/// <summary>Every (group, kind) pair given, in order.</summary>
	public readonly List<KeyValuePair<string, string>> Assignments = new List<KeyValuePair<string, string>>();

	/// <summary>Puts the user in a group of the push service.</summary>
	public void AssignUserToGroup(string group, string kind)
	{
		Assignments.Add(new KeyValuePair<string, string>(group, kind));
		Debug.Log("Push: user assigned to group \"" + group + "\" (" + kind + ")");
	}
}

public class GoogleScript : MonoBehaviour
{
	/// <summary>Every page view logged, in order.</summary>
	public readonly List<string> PageViews = new List<string>();

	/// <summary>Logs a page view to the analytics service.</summary>
	public void logPageView(string page)
	{
		PageViews.Add(page);
		Debug.Log("Analytics: page view " + page);
	}
}

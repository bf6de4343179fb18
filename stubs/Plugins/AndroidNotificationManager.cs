// Stand-in for the Android plug-in pack's AndroidNotificationManager: keeps the ids of scheduled local notifications; cancelling forgets one.
using System;
using System.Collections.Generic;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager> {
	public List<int> notifications = new List<int>();

	public void CancelLocalNotification(int id, bool clearFromPrefs) {
		notifications.Remove(id);
		Console.WriteLine("Notification " + id + " cancelled");
	}
}

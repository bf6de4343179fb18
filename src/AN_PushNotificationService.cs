/// <summary>
/// Selects which push notification service is used, numbered from 0.
/// </summary>
public enum AN_PushNotificationService
{
	Google  = 0,
	OneSignal,
	Parse
}

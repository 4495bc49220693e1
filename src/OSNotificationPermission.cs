/// <summary>
/// Three notification permission states: not yet determined, denied, and authorized.
/// </summary>
public enum OSNotificationPermission {
	NotDetermined,
	Denied,
	Authorized
}

/// <summary>
/// Purchase product kind: consumable at 0, then non-consumable and subscription.
/// </summary>
public enum AN_InAppType
{
	Consumable   = 0,
	NonConsumable,
	Subscription
}

/// <summary>
/// A plain data holder for one in-app purchase record's order, product, state and token fields.
/// </summary>
public class Purchase {

	public string orderId;
	public string packageName;
	public string productId;
	public long purchaseTime;
	public int purchaseState;
	public string developerPayload;
	public string purchaseToken;
}

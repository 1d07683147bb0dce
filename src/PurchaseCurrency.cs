/// <summary>
/// Weapon price types, as in the server's cash_god field: 1 is cash, 2 is gold. CashCurrency is
/// the gold type.
/// </summary>
public static class PurchaseCurrency
{
	public const int CashCurrency = 2;
}

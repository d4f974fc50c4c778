/// <summary>
/// Currencies a purchase can be spent in: TAKA or VELROLOR_POINTS.
/// </summary>
public enum CurrencySpendState {
	TAKA, VELROLOR_POINTS
}

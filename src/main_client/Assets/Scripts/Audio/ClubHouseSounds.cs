/// <summary>
/// Names of the club house sound effects, from player swaps to negotiation results.
/// </summary>
public enum ClubHouseSounds {
	PlayerSwap,
	playerBuy,
	PlayerSell,
	NegotiateSuccess,
	NegotiateFailure
}

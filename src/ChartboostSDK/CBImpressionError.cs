/*
 * Names the reasons an ad impression can fail.
 */
namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		/// <summary>
		/// Values run 0 to 6, then jump to 8, so 7 has no name.
		/// </summary>
		Internal, InternetUnavailable, TooManyConnections, WrongOrientation, FirstSessionInterstitialsDisabled, NetworkFailure, NoAdFound, ImpressionAlreadyVisible = 8, NoHostActivity, UserCancellation
	}
}

using ChartboostSDK;

/// <summary>
/// Tells the delegate that AdSDKHelper set when a Chartboost rewarded video has been watched.
/// </summary>
public class ChartboostEventListener
{
    public System.Action<bool> CompleteRewardedVideoDelegate;

    public ChartboostEventListener()
    {
        Chartboost.didCompleteRewardedVideo += (location, reward) =>
        {
            if (CompleteRewardedVideoDelegate != null)
                CompleteRewardedVideoDelegate(true);
        };
    }
}

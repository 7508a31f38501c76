// Stand-in for the ConsoliAds ad network SDK: no ad is shown; it prints which interstitial would show.
public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex) => System.Console.WriteLine("interstitial " + sceneIndex);
}

/*
 * Counts advertisingBox calls, loading an interstitial one call before the call that shows it and
 * resets the count.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class Advertising : MonoBehaviour
{
	private void Start()
	{
		this.interstitial = new InterstitialAd(this.appId);
	}

	public void advertisingBox()
	{
		if (this.ads == this.numberToAdvertising)
		{
			if (this.interstitial.IsLoaded())
			{
				this.interstitial.Show();
			}
			this.ads = 0;
		}
		else
		{
			// With numberToAdvertising 3, the third call loads the ad, and the fourth shows it if
			// loaded and resets ads to 0.
			if (this.ads == this.numberToAdvertising - 1)
			{
				AdRequest request = new AdRequest.Builder().Build();
				this.interstitial.LoadAd(request);
			}
			this.ads++;
		}
	}

	public string gameId;

	private InterstitialAd interstitial;

	private int ads;

	public int numberToAdvertising = 3;

	private string appId = "YOUR_AD_UNIT_ID";
}

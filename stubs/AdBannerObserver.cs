// Stand-in for the AdMob banner plugin: no ad service is reached. It logs the values that it is
// given and serves no ad.
using UnityEngine;

public static class AdBannerObserver
{
	public static void Initialize( string publisherId, string testDevice, float refresh )
	{
		Debug.Log( "ad banner: publisher " + publisherId + ", test device '" + testDevice + "', refresh " + refresh + " s; no ad served" );
	}
}

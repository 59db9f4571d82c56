/*
 * On start, hands the inspector-set ID, test device and refresh rate to
 * AdBannerObserver.Initialize.
 */
using System;
using UnityEngine;

[Serializable]
public class AdmobBanner : MonoBehaviour
{
    public string publisherId = "YOUR_ADMOB_AD_UNIT_ID";
    public float refreshRate = 30f;
    public string testDevice = string.Empty;

    /// <summary>
    /// Unity calls Start once, just before this enabled component's first frame update.
    /// </summary>
    void Start()
    {
        AdBannerObserver.Initialize(this.publisherId, this.testDevice, this.refreshRate);
    }
}

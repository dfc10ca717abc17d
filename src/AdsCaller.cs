using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows one interstitial ad each time showInterstitial is set (on a win, a loss or a pause).
/// </summary>
public class AdsCaller : MonoBehaviour {

    public static bool showInterstitial;

    void Update () {
        // Update still runs at a time scale of 0, so a paused game gets its ad too.
        if (showInterstitial)
        {
            showInterstitial = false;
            Advertisement.Show();
        }
    }
}

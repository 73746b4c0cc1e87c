using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows an ad from the menu buttons and the back key.
/// </summary>
public class AdManager : MonoBehaviour
{
    public static void showAdMob()
    {
        if (Advertisement.isReady())
        {
            Advertisement.Show();
        }
    }
}

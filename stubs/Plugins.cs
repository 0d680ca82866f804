// Stand-ins for the third-party plug-ins and services the game calls and that are not in this
// project: the character controller's input, the touch joystick, the ad service, the
// cross-promotion icon and the quit popup. Only the members the game calls; nothing is shown
// beyond a child object, and the ad service shows no ad: each call logs one line.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonInput : MonoBehaviour
    {
        public float X, Y;
        public bool sprint;

        public void SprintInputup()
        {
            sprint = false;
        }
    }
}

public class ETCJoystick : MonoBehaviour
{
    public float axisX, axisY;

    // Puts the stick back to rest.
    public void MYJOY_FUN()
    {
        axisX = axisY = 0;
    }
}

// The banner is the first child.
public class AdsInappManager : MonoBehaviour
{
    public void showInterstitialAd() => Debug.Log("Ads: interstitial");
    public void showRateUs() => Debug.Log("Ads: rate us");
    public void showMoreApps() => Debug.Log("Ads: more apps");
    public void ShowPrivacyPolicy() => Debug.Log("Ads: privacy policy");

    public void showBannerAd()
    {
        Debug.Log("Ads: banner shown");
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void hideBannerAd()
    {
        Debug.Log("Ads: banner hidden");
        transform.GetChild(0).gameObject.SetActive(false);
    }
}

// The icon is the first child.
public class CrossPromotion : MonoBehaviour
{
    public void showCPIcon() => transform.GetChild(0).gameObject.SetActive(true);
    public void hideCPIcon() => transform.GetChild(0).gameObject.SetActive(false);
}

// The popup is the first child.
public class PopUpManager : MonoBehaviour
{
    public void displayApplicationQuitPopup() => transform.GetChild(0).gameObject.SetActive(true);
}

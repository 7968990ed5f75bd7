using System.Collections;
using UnityEngine;
using AppodealAds.Unity.Api;

/// <summary>
/// Game manager on the main camera: score, turbo and demo state, music volume and bought upgrades.
/// </summary>
public class IManager : MonoBehaviour
{
    public int score;
    public bool bonusMode;
    public bool demoMode;
    public int _volMusic = 1; // 0 - music off, 1 - on
    // Bought upgrades; nothing in these scripts buys them.
    public bool sku_upgrade_dog;
    public bool sku_upgrade_red_heel;
    public bool sku_upgrade_brain;
    public bool sku_upgrade_gnome;
    public bool sku_upgrade_sign;
    public bool sku_upgrade_octopus;
    [SerializeField]
    private GameObject _truck;
    [SerializeField]
    private GameObject _flash;

    /// <summary>
    /// The bonus truck's last step: ends the turbo.
    /// </summary>
    public void StopTurbo()
    {
        bonusMode = false;
        _truck.SetActive(false);
        GameObject.FindWithTag("TurboBar").GetComponent<Animator>().SetTrigger("TurboOff");
    }

    public void ShowAdsInterstitial()
    {
        Appodeal.show(Appodeal.INTERSTITIAL);
    }

    IEnumerator FlashScreen()
    {
        _flash.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        _flash.SetActive(false);
    }
}

/*
 * Shows the _ads object four seconds after Start through a coroutine. ExitAds cancels a reveal
 * that is still pending and hides the object, and OpenAds opens a store link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdsSWar : MonoBehaviour
{
    public GameObject _ads;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("ShowAds");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ExitAds()
    {
        StopCoroutine("ShowAds");
        _ads.SetActive(false);
    }

    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(4f);
        _ads.SetActive(true);
    }

    public void OpenAds()
    {
        Application.OpenURL("market://details?id=com.example.promo");
    }
}
